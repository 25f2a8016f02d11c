/*
 * Color settings of an avatar part. The copy constructor duplicates each field, and the color
 * defaults to opaque white.
 */
using UnityEngine;

public class AvatarColorData
{
	public byte mMode;
	public byte mSliderValue;
	public Color32 mColor = new Color32(255, 255, 255, 255);
	public byte mCurrentEquipID;

	public AvatarColorData()
	{
	}

	public AvatarColorData(AvatarColorData data)
	{
		mMode = data.mMode;
		mSliderValue = data.mSliderValue;
		mColor = data.mColor;
		mCurrentEquipID = data.mCurrentEquipID;
	}
}
