/*
 * Stand-in for Unity's MeshRenderer: a Renderer of a mesh; draws nothing.
 */
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
