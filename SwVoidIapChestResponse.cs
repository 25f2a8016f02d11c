/// <summary>
/// ReadData decodes an IAP chest reply into SwVoidIapChestResponseData, and ProcessLogic passes it
/// to SwVoidOnlineProcess.SwVoidShowChestReward.
/// </summary>
public class SwVoidIapChestResponse : Response
{
    private SwVoidIapChestResponseData mData;

    public SwVoidIapChestResponse() : base () {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidIapChestResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.SwVoidShowChestReward(mData);
	}
}
