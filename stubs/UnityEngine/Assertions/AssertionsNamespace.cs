/*
 * Stand-in for Unity's UnityEngine.Assertions namespace: the game imports it but asserts nothing,
 * so this type only keeps the namespace present.
 */
namespace UnityEngine.Assertions
{
    internal static class AssertionsNamespace
    {
    }
}
