/*
 * Stand-in for Unity's Texture2D: a blank 2D image asset.
 */
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
    }
}
