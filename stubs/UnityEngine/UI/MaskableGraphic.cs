/*
 * Stand-in for Unity's MaskableGraphic: the base of Image and Text.
 */
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
