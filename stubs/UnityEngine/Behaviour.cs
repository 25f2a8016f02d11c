// Stand-in for UnityEngine.Behaviour (Unity 4): a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool en = true;

        public bool enabled
        {
            get { return en; }
            set
            {
                if (en == value) return;
                en = value;
                if (this is MonoBehaviour) ((MonoBehaviour)this).Sync();
            }
        }
    }
}
