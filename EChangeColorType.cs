/// <summary>
/// Color change modes; NONE is zero and so the default for unset fields.
/// </summary>
public enum EChangeColorType {
    NONE,
    CONSTANT_COLOR,
    GOLDEN,
    WHITE,
    BLACK,
    APPLE_GREEN,
    CYSTAL_PINK,
    RED_CHANGE,
    PURPLE_CHANGE,
    BLUE_CHANGE,
    GREEN_CHANGE
}
