/*
 * ReadData decodes an upgrade reply into SwVoidUpgradeResponseData, and ProcessLogic hands it to
 * SwVoidOnlineProcess.SwVoidUpgradeResponse.
 */
using UnityEngine;

class SwVoidUpgradeResponse : Response
{
    private SwVoidUpgradeResponseData mData;

    public SwVoidUpgradeResponse()
        : base() {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidUpgradeResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidUpgradeResponse(mData);
	}
}
