/*
 * Stand-in for Unity's WaitForSeconds: a coroutine that yields it resumes once that much scaled
 * time has passed.
 */
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        private readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }

        internal float Seconds
        {
            get { return _seconds; }
        }
    }
}
