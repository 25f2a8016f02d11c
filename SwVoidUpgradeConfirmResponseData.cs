/// <summary>
/// Parses an upgrade-confirm reply: a result code, then the full void record only on success;
/// otherwise swVoid stays null.
/// </summary>
public class SwVoidUpgradeConfirmResponseData : SwVoidBaseResponseData
{
	public int					result;
	public SwVoidResponseData	swVoid;

	public SwVoidUpgradeConfirmResponseData()
	{
	}

	public override void ReadData( BytesBuffer bb)
	{
		result = bb.ReadInt();
		if (result == SwErrorCode.SUCCESS)
		{
			swVoid = new SwVoidResponseData();
			swVoid.ReadData(bb);
		}
	}
}
