/*
 * Picks a graphics tier from the device and maps it to a Unity quality level, a global shader LOD
 * cap and the bloom and color-correction switches. Init sets the tier and switches; SetCapbility
 * applies a new tier and then clears both switches below Mid.
 */
using UnityEngine;

public class GraphicQuality {
	public DeviceCaps.Capbility mCapbility;
	public bool mSwitchBloom;
	public bool mSwitchColorCorrection;
	
	public GraphicQuality() {
	}
	
	public void Init() {
		mCapbility = DeviceCaps.GetCapbility();
		mSwitchBloom = (mCapbility == DeviceCaps.Capbility.High);
		mSwitchColorCorrection = mSwitchBloom;
	}
	
	public void Check() {
	}
	
	public void SetCapbility( DeviceCaps.Capbility cap ) {
		mCapbility = cap;
		ApplayQuality();
		
		if( (int)mCapbility < (int)DeviceCaps.Capbility.Mid ) {
			mSwitchBloom = false;
			mSwitchColorCorrection = false;
		}
	}

	public void ApplayQuality()
	{
		// Two quality levels are used: index 0 for tiers below Mid and 1 for Mid and above, so
		// High also gets 1.
		int index = (int)mCapbility < (int)DeviceCaps.Capbility.Mid ? 0 : 1;

		if (QualitySettings.GetQualityLevel() != index)
		{
			QualitySettings.SetQualityLevel(index);
		}
		
		if( mCapbility == DeviceCaps.Capbility.Low ) {
			Shader.globalMaximumLOD = 200;
		} else {
			Shader.globalMaximumLOD = 1000;
		}
	}
}
