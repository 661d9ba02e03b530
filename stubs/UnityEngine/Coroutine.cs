/*
 * Stand-in for Unity's Coroutine: the handle of a running routine, and its stepping. A yielded
 * IEnumerator (a CustomYieldInstruction such as WWW included) runs nested until it ends; null or
 * any other value waits for the next frame; WaitForSeconds waits on the scaled clock;
 * WaitForFixedUpdate and WaitForEndOfFrame wait for those points of the frame. An exception ends
 * the coroutine and is logged, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
        private object _waitingFor;
        private double _resumeTime;
        private bool _isStopped;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routines.Push(routine);
        }

        internal MonoBehaviour Owner
        {
            get { return _owner; }
        }

        internal bool IsFinished
        {
            get { return _isStopped || _owner.IsDestroyed; }
        }

        internal bool IsWaitingForFrame
        {
            get
            {
                if (_waitingFor is WaitForSeconds)
                {
                    return Time.ExactTime >= _resumeTime - 1E-06;
                }
                return !(_waitingFor is WaitForFixedUpdate) && !(_waitingFor is WaitForEndOfFrame);
            }
        }

        internal bool IsWaitingForFixedUpdate
        {
            get { return _waitingFor is WaitForFixedUpdate; }
        }

        internal bool IsWaitingForEndOfFrame
        {
            get { return _waitingFor is WaitForEndOfFrame; }
        }

        internal void Stop()
        {
            _isStopped = true;
        }

        /// <summary>Runs the routine until it waits again or ends.</summary>
        internal void Resume()
        {
            while (!_isStopped)
            {
                IEnumerator routine = _routines.Peek();
                bool hasMore;
                try
                {
                    hasMore = routine.MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogError(exception);
                    _isStopped = true;
                    return;
                }
                if (!hasMore)
                {
                    _routines.Pop();
                    _isStopped = _isStopped || _routines.Count == 0;
                    // The waiting routine goes on in the next frame, as in Unity, even when what
                    // it waited for (a WWW that is already done) ended at once.
                    _waitingFor = null;
                    return;
                }
                IEnumerator nested = routine.Current as IEnumerator;
                if (nested != null)
                {
                    _routines.Push(nested);
                    continue;
                }
                _waitingFor = routine.Current;
                WaitForSeconds seconds = _waitingFor as WaitForSeconds;
                if (seconds != null)
                {
                    _resumeTime = Time.ExactTime + seconds.Seconds;
                }
                return;
            }
        }
    }
}
