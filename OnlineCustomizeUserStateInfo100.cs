/// <summary>
/// Fills swVoidData: if the first int is zero, one int is read and discarded; otherwise
/// SwVoidResponseData parses the buffer itself.
/// </summary>
public class OnlineCustomizeUserStateInfo100
{
	OnlineCustomizeData mData;
	public OnlineCustomizeUserStateInfo100(OnlineCustomizeData data)
	{
		mData = data;
	}
	
	public void ReadData(BytesBuffer bb)
	{
		mData.swVoidData = new SwVoidResponseData();
			
		int is_legacy = bb.ReadIntNoOffset();
		if (is_legacy == 0) {
			bb.ReadInt();
		} else {
			mData.swVoidData.ReadData(bb);
		}
	}
}
