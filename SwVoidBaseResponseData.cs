/// <summary>
/// Base for void response parsers; ReadData does nothing until a subclass overrides it.
/// </summary>
public class SwVoidBaseResponseData
{
	public SwVoidBaseResponseData()
	{
	}

	public virtual void ReadData( BytesBuffer bb)
	{
	}

}
