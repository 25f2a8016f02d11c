/// <summary>
/// Holds per-piece colour settings for four armour slots: a toggle, a slider byte, a Vector4 colour
/// and a mode byte. Each array has the total count plus one slots, read from Global when the
/// instance is built; for a total of 5, indices 0 to 5 are valid.
/// </summary>
public class CustomizeColorData
{
	//Change Color Param per part
	public bool[] headChangeColorToggle   = new bool[Global.TOTAL_ARMOR_HEAD_NUM + 1];
	public bool[] bodyChangeColorToggle   = new bool[Global.TOTAL_ARMOR_BODY_NUM + 1];
	/// <summary>
	/// All four hand arrays take their length from TOTAL_ARMOR_ARM_NUM, so one index addresses the
	/// same piece in each of them.
	/// </summary>
	public bool[] handChangeColorToggle   = new bool[Global.TOTAL_ARMOR_ARM_NUM  + 1];
	public bool[] footChangeColorToggle   = new bool[Global.TOTAL_ARMOR_FOOT_NUM + 1];

	public byte[] headChangeColorSlideValue   = new byte[Global.TOTAL_ARMOR_HEAD_NUM + 1];
	public byte[] bodyChangeColorSlideValue   = new byte[Global.TOTAL_ARMOR_BODY_NUM + 1];
	public byte[] handChangeColorSlideValue   = new byte[Global.TOTAL_ARMOR_ARM_NUM  + 1];
	public byte[] footChangeColorSlideValue   = new byte[Global.TOTAL_ARMOR_FOOT_NUM + 1];

	/// <summary>
	/// Colours start as zero in all four components, toggles start false and bytes start at 0 until
	/// they are set.
	/// </summary>
	public UnityEngine.Vector4[] customHeadColor   = new UnityEngine.Vector4[Global.TOTAL_ARMOR_HEAD_NUM + 1];
	public UnityEngine.Vector4[] customBodyColor   = new UnityEngine.Vector4[Global.TOTAL_ARMOR_BODY_NUM + 1];
	public UnityEngine.Vector4[] customHandColor   = new UnityEngine.Vector4[Global.TOTAL_ARMOR_ARM_NUM  + 1];
	public UnityEngine.Vector4[] customFootColor   = new UnityEngine.Vector4[Global.TOTAL_ARMOR_FOOT_NUM + 1];

	public byte[] headChangeColorMode     = new byte[Global.TOTAL_ARMOR_HEAD_NUM + 1];
	public byte[] bodyChangeColorMode     = new byte[Global.TOTAL_ARMOR_BODY_NUM + 1];
	public byte[] handChangeColorMode     = new byte[Global.TOTAL_ARMOR_ARM_NUM  + 1];
	public byte[] footChangeColorMode     = new byte[Global.TOTAL_ARMOR_FOOT_NUM + 1];
}
