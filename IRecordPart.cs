/// <summary>
/// A record part that saves its data to a BytesBuffer and loads it back from one.
/// </summary>
public interface IRecordPart
{
	void SaveData(BytesBuffer bb);

	void LoadData(BytesBuffer bb);
}
