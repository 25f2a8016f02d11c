/// <summary>
/// ReadData unpacks a server-check reply into SwVoidCheckServerResponseData, and ProcessLogic
/// forwards it to SwVoidOnlineProcess, so ReadData must run first.
/// </summary>
public class SwVoidCheckServerResponse : Response
{
    private SwVoidCheckServerResponseData mData;

    public SwVoidCheckServerResponse() : base () {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidCheckServerResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidCheckServerResponse(mData);
	}
}
