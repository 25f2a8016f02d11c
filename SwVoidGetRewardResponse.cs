/// <summary>
/// ReadData decodes a reward reply into SwVoidGetRewardResponseData, and ProcessLogic hands it to
/// SwVoidOnlineProcess.SwVoidGetRewardResponse.
/// </summary>
class SwVoidGetRewardResponse : Response
{
    private SwVoidGetRewardResponseData mData;

    public SwVoidGetRewardResponse()
        : base() {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidGetRewardResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidGetRewardResponse(mData);
	}
}
