/*
 * Stand-in for Unity's SkinnedMeshRenderer: a Renderer of an animated mesh; draws nothing.
 */
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
