/*
 * Picks a capability tier for the device. Every non-Android platform gets High. On Android the
 * plugin's CheckDevice code decides, with code 1 refined by GPU family, and any unrecognized code
 * falls back to General.
 */
using UnityEngine;

public class DeviceCaps{
	public enum Capbility{
		/// <summary>
		/// Aliases share values: the low tiers are 0, General and Normal 1, Middle and Mid 2, High
		/// 3.
		/// </summary>
		Low = 0,
		VeryLow = Low, Limited = Low,
		General, Normal = General,
		Middle,	
		Mid = Middle,
		High
	}
	public static Capbility GetCapbility()
	{
        if (Application.platform != RuntimePlatform.Android)
        {
            return Capbility.High;
        }
		//Top level decision from the plugin
		switch(AndroidPluginScript.CheckDevice())
		{
			case 0:
				return Capbility.General;
			case 1:
				if(nvsyscaps.GpuFamily >= nvsyscaps.Nv_TegraGpuFamily.Nv_GpuFamily_Tegra3)
				{
						return Capbility.High;
				}
				else if(nvsyscaps.GpuFamily == nvsyscaps.Nv_TegraGpuFamily.Nv_GpuFamily_Tegra2)
				{
						return Capbility.Middle;
				}
				return Capbility.General;
			case 2:
				return Capbility.Low;
		}
		
		return Capbility.General;
	}
}
