// Stand-in for UnityEngine.Component (Unity 4): a part of a GameObject, with shortcuts to the object's other parts.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

        public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
        public Collider collider { get { return go.GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
        public Animation animation { get { return go.GetComponent<Animation>(); } }
        public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
        public Camera camera { get { return go.GetComponent<Camera>(); } }
        public Light light { get { return go.GetComponent<Light>(); } }
        public ParticleEmitter particleEmitter { get { return go.GetComponent<ParticleEmitter>(); } }
    }
}
