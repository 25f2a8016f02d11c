// Stand-in for UnityEngine.Matrix4x4 (Unity 4): 4x4 float matrix, column-major indices.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct Matrix4x4
    {
        [InlineArray(16)]
        struct Cells { float e; }

        /// <summary>
        /// Private here; Unity exposes these cells as public fields m00 to m33.
        /// </summary>
        Cells m;

        public float this[int row, int column]
        {
            get { return m[row + column * 4]; }
            set { m[row + column * 4] = value; }
        }

        public static Matrix4x4 identity
        {
            get { Matrix4x4 r = new Matrix4x4(); r.m[0] = r.m[5] = r.m[10] = r.m[15] = 1f; return r; }
        }

        public static Matrix4x4 Scale(Vector3 v)
        {
            Matrix4x4 r = identity;
            r.m[0] = v.x; r.m[5] = v.y; r.m[10] = v.z;
            return r;
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 r = identity;
            for (int c = 0; c < 3; c++)
            {
                Vector3 axis = Vector3.zero;
                axis[c] = s[c];
                axis = q * axis;
                for (int k = 0; k < 3; k++) r[k, c] = axis[k];
            }
            r.m[12] = pos.x; r.m[13] = pos.y; r.m[14] = pos.z;
            return r;
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            Matrix4x4 o = new Matrix4x4();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    o[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
            return o;
        }

        public Matrix4x4 inverse
        {
            get
            {
                Matrix4x4 a = this, o = identity;
                for (int col = 0; col < 4; col++)
                {
                    int p = col;
                    for (int r = col + 1; r < 4; r++) if (System.Math.Abs(a[r, col]) > System.Math.Abs(a[p, col])) p = r;
                    if (a[p, col] == 0f) return new Matrix4x4();
                    for (int k = 0; k < 4; k++)
                    {
                        float t = a[col, k]; a[col, k] = a[p, k]; a[p, k] = t;
                        t = o[col, k]; o[col, k] = o[p, k]; o[p, k] = t;
                    }
                    float d = a[col, col];
                    for (int k = 0; k < 4; k++) { a[col, k] /= d; o[col, k] /= d; }
                    for (int r = 0; r < 4; r++)
                    {
                        if (r == col) continue;
                        float f = a[r, col];
                        for (int k = 0; k < 4; k++) { a[r, k] -= f * a[col, k]; o[r, k] -= f * o[col, k]; }
                    }
                }
                return o;
            }
        }
    }
}
