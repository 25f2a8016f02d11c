// Stand-in for UnityEngine.SystemInfo (Unity 4): device facts, plain values.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
    }
}
