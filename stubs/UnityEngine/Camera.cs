// Stand-in for UnityEngine.Camera (Unity 4): a perspective camera's settings and its world/viewport/screen mapping; nothing is rendered.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public float depth;
        public RenderTexture targetTexture;
        internal Shader replacementShader;

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in EngineParts.All<Camera>()) if (c.enabled) list.Add(c);
                list.Sort((a, b) => a.depth.CompareTo(b.depth));
                return list.ToArray();
            }
        }
        public static Camera main { get { foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c; return null; } }
        public static Camera mainCamera { get { return main; } }
        /// <summary>
        /// Gives main here, where in Unity it is the camera now rendering.
        /// </summary>
        public static Camera current { get { return main; } }

        /// <summary>
        /// Read-only here, where Unity lets it be set.
        /// </summary>
        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        float HalfHeight(float z) { return z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = transform.InverseTransformDirection(position - transform.position);
            float h = HalfHeight(l.z);
            return new Vector3(0.5f + l.x / (2f * h * aspect), 0.5f + l.y / (2f * h), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 l = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.TransformDirection(l);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                float f = 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f), n = nearClipPlane, r = farClipPlane;
                Matrix4x4 m = new Matrix4x4();
                m[0, 0] = f / aspect; m[1, 1] = f;
                m[2, 2] = -(r + n) / (r - n); m[2, 3] = -2f * r * n / (r - n); m[3, 2] = -1f;
                return m;
            }
        }
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Transform t = transform;
                Vector3 p = t.position, x = t.right, y = t.up, z = -t.forward;
                Matrix4x4 m = Matrix4x4.identity;
                for (int c = 0; c < 3; c++) { m[0, c] = x[c]; m[1, c] = y[c]; m[2, c] = z[c]; }
                m[0, 3] = -Vector3.Dot(x, p); m[1, 3] = -Vector3.Dot(y, p); m[2, 3] = -Vector3.Dot(z, p);
                return m;
            }
        }

        /// <summary>
        /// Only stores the shader and ignores replacementTag, where Unity renders with it and picks
        /// subshaders by that tag.
        /// </summary>
        public void SetReplacementShader(Shader shader, string replacementTag) { replacementShader = shader; }
        public void ResetReplacementShader() { replacementShader = null; }
    }
}
