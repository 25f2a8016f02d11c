// Stand-in for UnityEngine.AndroidJavaClass (Unity 4): a Java class by name; calls are logged like AndroidJavaObject's.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
