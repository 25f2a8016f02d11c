// Stand-in for UnityEngine.Renderer (Unity 4): materials (instanced per renderer on first access), shadow flags and placement; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[] { new Material(Shader.Find("Diffuse")) };
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;

        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
        public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { sharedMaterial = value; } }
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++)
                    if (mats[i] != null && mats[i].owner != this) { mats[i] = new Material(mats[i]); mats[i].owner = this; }
                return (Material[])mats.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Transform t = transform;
                Vector3 o = t.TransformPoint(Vector3.zero), x = t.TransformPoint(Vector3.right) - o, y = t.TransformPoint(Vector3.up) - o, z = t.TransformPoint(Vector3.forward) - o;
                Matrix4x4 m = Matrix4x4.identity;
                for (int r = 0; r < 3; r++) { m[r, 0] = x[r]; m[r, 1] = y[r]; m[r, 2] = z[r]; m[r, 3] = o[r]; }
                return m;
            }
        }
    }
}
