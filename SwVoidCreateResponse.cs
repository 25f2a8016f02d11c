/// <summary>
/// ReadData decodes a create reply into SwVoidCreateResponseData, and ProcessLogic hands it to
/// SwVoidOnlineProcess.SwVoidCreateResponse.
/// </summary>
class SwVoidCreateResponse : Response
{
    private SwVoidCreateResponseData mData;

    public SwVoidCreateResponse()
        : base() {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidCreateResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidCreateResponse(mData);
	}
}
