/*
 * Stand-in for Unity's LocationInfo: the game only names the type in a list that it never fills.
 */
namespace UnityEngine
{
    public struct LocationInfo
    {
    }
}
