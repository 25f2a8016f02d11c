// Stand-in for UnityEngine.MeshRenderer (Unity 4): the renderer of a static mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
