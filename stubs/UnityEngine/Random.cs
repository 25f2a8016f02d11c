// Stand-in for UnityEngine.Random (Unity 4): one shared generator; int Range excludes max, float Range includes it.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static float value { get { return (float)rng.NextDouble(); } }

        public static Vector3 onUnitSphere
        {
            get
            {
                Vector3 v;
                float m;
                do
                {
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    m = v.sqrMagnitude;
                } while (m > 1f || m < 1E-06f);
                return v / Mathf.Sqrt(m);
            }
        }

        /// <summary>
        /// value is below 1 here, so max never comes back; Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) { return min + value * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float RandomRange(float min, float max) { return Range(min, max); }
    }
}
