/*
 * Module contract: loaded from a binary reader and later freed through Free.
 */
using System.IO;

public interface IModule
{
	void Load(BinaryReader br);

	void Free();
}
