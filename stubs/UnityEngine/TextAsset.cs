// Stand-in for UnityEngine.TextAsset (Unity 4): a text or binary file loaded from Resources.
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];

        public byte[] bytes { get { return data; } }
        public string text { get { using (StreamReader r = new StreamReader(new MemoryStream(data))) return r.ReadToEnd(); } }
    }
}
