/*
 * Stand-in for Unity's YieldInstruction: the base of the values a coroutine yields to wait.
 */
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
