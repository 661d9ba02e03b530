/*
 * Stand-in for Unity's Time: simulated time. Each frame of EngineHost moves the unscaled clocks
 * by the frame step and the scaled clock by the step times timeScale; inside FixedUpdate,
 * deltaTime is fixedDeltaTime as in Unity.
 */
namespace UnityEngine
{
    public class Time
    {
        private static double _time;
        private static double _realtimeSinceStartup;
        private static float _deltaTime;
        private static float _unscaledDeltaTime;
        private static float _timeScale = 1f;
        private static float _fixedDeltaTime = 0.02f;
        private static bool _inFixedStep;

        public static float deltaTime
        {
            get { return _inFixedStep ? _fixedDeltaTime : _deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return _unscaledDeltaTime; }
        }

        public static float time
        {
            get { return (float)_time; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)_realtimeSinceStartup; }
        }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        public static float fixedDeltaTime
        {
            get { return _fixedDeltaTime; }
            set { _fixedDeltaTime = value; }
        }

        /// <summary>The scaled clock at full precision, for the waits.</summary>
        internal static double ExactTime
        {
            get { return _time; }
        }

        internal static bool InFixedStep
        {
            get { return _inFixedStep; }
            set { _inFixedStep = value; }
        }

        internal static void Advance(float step)
        {
            _unscaledDeltaTime = step;
            _deltaTime = step * _timeScale;
            _realtimeSinceStartup += step;
            _time += _deltaTime;
        }
    }
}
