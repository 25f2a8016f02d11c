// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity 4): the renderer of a skinned mesh and its bone list.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
    }
}
