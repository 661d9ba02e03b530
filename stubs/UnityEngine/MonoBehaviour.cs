/*
 * Stand-in for Unity's MonoBehaviour: the base of the game's scripts. The engine finds their
 * message methods (Awake, OnEnable, Start, Update, FixedUpdate, OnDestroy) by name, private ones
 * and those of base classes included, and runs their coroutines once a frame.
 */
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private bool _isAwake;
        private bool _isStarted;

        internal bool IsAwake
        {
            get { return _isAwake; }
            set { _isAwake = value; }
        }

        internal bool IsStarted
        {
            get { return _isStarted; }
            set { _isStarted = value; }
        }

        /// <summary>
        /// Runs the routine up to its first yield now, then once a frame. As in Unity, an inactive
        /// object cannot start one: an error is logged and null returned.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", name));
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            EngineHost.AddCoroutine(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        /// <summary>Starts the routine returned by this object's parameterless IEnumerator method of that name, private ones included.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = MessageSender.FindMethod(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError(string.Format("Coroutine '{0}' couldn't be started!", methodName));
                return null;
            }
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        /// <summary>Stops the coroutine; harmless on one that has already finished.</summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }
    }
}
