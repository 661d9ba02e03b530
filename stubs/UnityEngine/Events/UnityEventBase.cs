/*
 * Stand-in for Unity's UnityEventBase: the listener list shared by the events. Invoking walks a
 * snapshot, so a listener may add or remove listeners (RemoveAllListeners included) while it runs.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _listeners = new List<Delegate>();

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        protected void AddDelegate(Delegate call)
        {
            _listeners.Add(call);
        }

        protected Delegate[] Snapshot()
        {
            return _listeners.ToArray();
        }
    }
}
