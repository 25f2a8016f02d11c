/// <summary>
/// Three aim modes; NONE is first, so it is the default value.
/// </summary>
public enum EAimType
{
    NONE,
    ANGLE,
    LOOK_AT
}
