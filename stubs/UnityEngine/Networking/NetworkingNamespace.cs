/*
 * Stand-in for Unity's UnityEngine.Networking namespace: the game imports it but uses nothing from
 * it, so this type only keeps the namespace present.
 */
namespace UnityEngine.Networking
{
    internal static class NetworkingNamespace
    {
    }
}
