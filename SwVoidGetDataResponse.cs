/// <summary>
/// ReadData decodes a get-data reply into SwVoidGetDataResponseData, and ProcessLogic hands it to
/// SwVoidOnlineProcess.SwVoidGetDataResponse.
/// </summary>
class SwVoidGetDataResponse : Response
{
    private SwVoidGetDataResponseData mData;

    public SwVoidGetDataResponse() : base () {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidGetDataResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidGetDataResponse(mData);
	}
}
