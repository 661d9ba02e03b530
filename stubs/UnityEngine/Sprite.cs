/*
 * Stand-in for Unity's Sprite: a blank image asset.
 */
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
