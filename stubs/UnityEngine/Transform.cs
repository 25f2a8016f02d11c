// Stand-in for UnityEngine.Transform (Unity 4): parents, children and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();
        Vector3 lp = Vector3.zero, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal Transform() { }

        public Transform parent { get { return par; } set { SetParent(value, true); } }

        internal void SetParent(Transform p, bool keepWorld)
        {
            if ((object)p == par) return;
            for (Transform t = p; (object)t != null; t = t.par) if (t == this) return;
            Vector3 wp = position, sc = lossy;
            Quaternion wr = rotation;
            if ((object)par != null) par.kids.Remove(this);
            par = p;
            if ((object)p != null) p.kids.Add(this);
            if (keepWorld)
            {
                position = wp;
                rotation = wr;
                ls = (object)p == null ? sc : Div(sc, p.lossy);
            }
            EngineLoop.SyncTree(go);
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; (object)t != null; t = t.par) if (t == p) return true;
            return false;
        }

        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index)
        {
            while (go.placeholder && index >= kids.Count) new GameObject(go.nm + kids.Count) { placeholder = true }.transform.SetParent(this, false);
            return kids[index];
        }
        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
        public Transform root { get { Transform t = this; while ((object)t.par != null) t = t.par; return t; } }
        public Transform FindChild(string name) { return Find(name); }

        public Transform Find(string name)
        {
            Transform cur = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform k in cur.kids) if (k.go.nm == part) { next = k; break; }
                // Where a path part has no matching child, a placeholder parent gains a new
                // placeholder child of that name and the walk goes on; Unity's Find returns null
                // here.
                if (next == null)
                {
                    if (!cur.go.placeholder) return null;
                    GameObject g = new GameObject(part);
                    g.placeholder = true;
                    next = g.transform;
                    next.SetParent(cur, false);
                }
                cur = next;
            }
            return cur;
        }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        internal Vector3 lossy { get { return (object)par == null ? ls : Mul(par.lossy, ls); } }

        public Vector3 position
        {
            get { return (object)par == null ? lp : par.TransformPoint(lp); }
            set { lp = (object)par == null ? value : par.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)par == null ? lr : par.rotation * lr; }
            set { lr = (object)par == null ? value : Inv(par.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Inv(rotation) * direction; }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 v = lp + lr * Mul(ls, position);
            return (object)par == null ? v : par.TransformPoint(v);
        }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 v = (object)par == null ? position : par.InverseTransformPoint(position);
            return Div(Inv(lr) * (v - lp), ls);
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Translate(float x, float y, float z, Transform relativeTo)
        {
            Vector3 v = new Vector3(x, y, z);
            position += relativeTo != null ? relativeTo.TransformDirection(v) : v;
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo) { Turn(Quaternion.Euler(eulerAngles), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo) { Turn(Quaternion.AngleAxis(angle, axis), relativeTo); }

        void Turn(Quaternion q, Space relativeTo)
        {
            if (relativeTo == Space.Self) lr = lr * q;
            else rotation = q * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        static Quaternion Inv(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z); }
    }
}
