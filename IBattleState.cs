/*
 * Battle state contract: initialise it, save or load it through streams or byte buffers, and copy
 * it from another state.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

public interface IBattleState
{
	void Init();

	void Save(BinaryWriter bw);

	void Load(BinaryReader br);

	void WriteToBuffer(BytesBuffer buffer);

	void ReadFromBuffer(BytesBuffer buffer);

	void SetState(IBattleState state);
}
