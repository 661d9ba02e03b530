/*
 * Stand-in for Unity's Texture: a blank image asset.
 */
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
