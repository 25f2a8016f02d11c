/// <summary>
/// Kinds with GC_Unknow at -1 and GC_None at 0, followed by two named kinds.
/// </summary>
public enum GCType
{
	GC_Unknow = -1,
	GC_None,
	GC_Shield,
	GC_FireTV
}
