/*
 * Stand-in for Unity's WaitForEndOfFrame: a coroutine that yields it resumes at the end of the frame.
 */
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
