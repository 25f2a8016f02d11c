// Stand-in for UnityEngine.AndroidJavaObject (Unity 4): no Java here; each call is logged and answers the type's default (a Java object answers a stand-in object), but for the device's id, made once per install under persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string name;

        public AndroidJavaObject(string className, params object[] args)
        {
            name = className;
            Debug.Log("AndroidJavaObject " + name + "(" + string.Join(", ", args) + ")");
        }

        AndroidJavaObject(string javaName) { name = javaName; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Answer<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("AndroidJavaObject " + name + "." + fieldName);
            return Answer<T>(fieldName);
        }

        static T Answer<T>(string member)
        {
            if (member == "GetAndroidId") return (T)(object)DeviceId();
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default(T);
        }

        static string DeviceId()
        {
            string file = Path.Combine(Application.persistentDataPath, "device.id");
            if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
            return File.ReadAllText(file);
        }
    }
}
