/// <summary>
/// ReadData decodes an add-slot reply into a SwVoidAddSlotResponseData object, and ProcessLogic
/// passes that object to SwVoidOnlineProcess.
/// </summary>
public class SwVoidAddSlotResponse : Response
{
    private SwVoidAddSlotResponseData mData;

    public SwVoidAddSlotResponse() : base () {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidAddSlotResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidAddSlotResponse(mData);
	}
}
