// Stand-in for NVIDIA's Tegra system-caps plug-in (nvsyscaps): no Tegra GPU is found here.
public class nvsyscaps
{
	public enum Nv_TegraGpuFamily
	{
		Nv_GpuFamily_Unknown,
		Nv_GpuFamily_Tegra2,
		Nv_GpuFamily_Tegra3
	}

	public static Nv_TegraGpuFamily GpuFamily = Nv_TegraGpuFamily.Nv_GpuFamily_Unknown;
}
