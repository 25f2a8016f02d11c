/// <summary>
/// ReadData decodes an upgrade-confirm reply into SwVoidUpgradeConfirmResponseData, and
/// ProcessLogic hands it to SwVoidOnlineProcess.SwVoidUpgradeConfirmResopnse.
/// </summary>
class SwVoidUpgradeConfirmResponse : Response
{
    private SwVoidUpgradeConfirmResponseData mData;

    public SwVoidUpgradeConfirmResponse()
        : base() {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidUpgradeConfirmResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidUpgradeConfirmResopnse(mData);
	}
}
