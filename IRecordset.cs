/*
 * Save record contract: whole-record buffers or separate global, mission and equip buffers, stream
 * save and load, user state reset, and RecordData access.
 */
using System.IO;

public interface IRecordset
{
	BytesBuffer SaveBytesBuffer();

	void LoadBytesBuffer(BytesBuffer bb);

	void SaveGlobalBuffer(BytesBuffer bb);

	void SaveMissionBuffer(BytesBuffer bb);

	void SaveEquipBuffer(BytesBuffer bb);

	void SaveData(BinaryWriter bw);

	void LoadData(BinaryReader br);

	void ResetUserState();

	RecordData GetRecordData();
}
