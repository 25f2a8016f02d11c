// Stand-in for UnityEngine.Shader (Unity 4): shaders by name (one instance per name) and the global LOD limit.
using System.Collections.Generic;
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static int globalMaximumLOD = int.MaxValue;

        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }
}
