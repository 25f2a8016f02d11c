/// <summary>
/// ReadData decodes a random drop reply into SwVoidGetRandomDropResponseData, and ProcessLogic
/// hands it to SwVoidOnlineProcess.SwVoidGetRandomDropResponse.
/// </summary>
class SwVoidGetRandomDropResponse : Response
{
    private SwVoidGetRandomDropResponseData mData;

    public SwVoidGetRandomDropResponse()
        : base() {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidGetRandomDropResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidGetRandomDropResponse(mData);
	}
}
