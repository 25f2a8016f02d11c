// Stand-in for UnityEngine.SystemLanguage (Unity 4): the language of the user's system.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42
    }
}
