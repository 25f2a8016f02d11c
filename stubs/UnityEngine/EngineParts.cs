// Stand-in helper with no Unity counterpart: the loop only runs scripts, so this hidden script advances Animation and NavMeshAgent each frame and lists the live components of a type.
using System.Collections.Generic;
namespace UnityEngine
{
    internal sealed class EngineParts : MonoBehaviour
    {
        static EngineParts driver;

        internal static void Ensure()
        {
            if ((object)driver != null && !driver.destroyed && EngineLoop.scripts.Contains(driver)) return;
            GameObject g = new GameObject("EngineParts");
            EngineLoop.objects.Remove(g);
            driver = g.AddComponent<EngineParts>();
        }

        internal static List<T> All<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject g in EngineLoop.objects)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.comps) if (c is T && !c.destroyed) list.Add((T)c);
            return list;
        }

        void Update()
        {
            foreach (Animation a in All<Animation>()) if (a.enabled) a.Tick(Time.deltaTime);
            foreach (NavMeshAgent n in All<NavMeshAgent>()) n.Tick(Time.deltaTime);
        }
    }
}
