/*
 * ReadData decodes a resolve reply into SwVoidResolveResponseData, and ProcessLogic hands it to
 * SwVoidOnlineProcess.SwVoidResolveResponse.
 */
using UnityEngine;

class SwVoidResolveResponse : Response
{
    private SwVoidResolveResponseData mData;

    public SwVoidResolveResponse() : base () {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidResolveResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidResolveResponse(mData);
	}
}
