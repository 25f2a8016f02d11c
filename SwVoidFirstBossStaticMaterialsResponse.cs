/// <summary>
/// ReadData decodes the first boss static materials reply into
/// SwVoidGetFirstBossStaticMaterialsResponseData, and ProcessLogic forwards it to
/// SwVoidOnlineProcess.GetFirstBossStaticMaterialsResponse, whose name differs from this class's.
/// </summary>
public class SwVoidFirstBossStaticMaterialsResponse : Response
{
    private SwVoidGetFirstBossStaticMaterialsResponseData mData;

    public SwVoidFirstBossStaticMaterialsResponse() : base () {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        mData = new SwVoidGetFirstBossStaticMaterialsResponseData();
        mData.ReadData(buffer);
	}

    public override void ProcessLogic() 
	{
        SwVoidOnlineProcess.GetFirstBossStaticMaterialsResponse(mData);
	}
}
