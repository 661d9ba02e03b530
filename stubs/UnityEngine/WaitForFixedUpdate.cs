/*
 * Stand-in for Unity's WaitForFixedUpdate: a coroutine that yields it resumes after the next FixedUpdate.
 */
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
