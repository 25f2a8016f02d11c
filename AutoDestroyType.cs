/// <summary>
/// How AutoDestroyScript ends an object: destroy it, or deactivate it.
/// </summary>
public enum AutoDestroyType
{
	DESTROY,
	UNABLE
}
