/// <summary>
/// Writes an operation into a BytesBuffer that the caller passes in.
/// </summary>
public interface IOperating
{
	void WriteToBuffer(BytesBuffer buffer);
}
