/*
 * Stand-in for Unity's message dispatch: finds a script's message methods by name
 * (parameterless instance methods of any access, base classes included) and calls them. As in
 * Unity, an exception thrown by a message is logged and the engine goes on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class MessageSender
    {
        private const BindingFlags DeclaredInstanceMethods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!_methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                _methods[type] = byName;
            }
            MethodInfo method;
            if (!byName.TryGetValue(name, out method))
            {
                for (Type current = type; current != null && current != typeof(MonoBehaviour) && method == null; current = current.BaseType)
                {
                    method = current.GetMethod(name, DeclaredInstanceMethods, null, Type.EmptyTypes, null);
                }
                byName[name] = method;
            }
            return method;
        }

        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(exception.InnerException);
            }
        }

        /// <summary>Awake (once), then OnEnable if the behaviour is still enabled and active.</summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.IsAwake)
            {
                behaviour.IsAwake = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>Wakes the behaviours of this hierarchy's active objects that have not been woken yet (a fresh clone).</summary>
        internal static void WakeNew(GameObject root)
        {
            foreach (GameObject gameObject in root.transform.Hierarchy())
            {
                foreach (Component component in new List<Component>(gameObject.Components))
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && !behaviour.IsAwake && gameObject.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                }
            }
        }

        /// <summary>
        /// After an activation change: objects that became active wake their behaviours (Awake if it
        /// never ran, then OnEnable); objects that became inactive lose their coroutines.
        /// </summary>
        internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (KeyValuePair<GameObject, bool> state in before)
            {
                GameObject gameObject = state.Key;
                bool isActive = gameObject.activeInHierarchy;
                if (isActive && !state.Value)
                {
                    foreach (Component component in new List<Component>(gameObject.Components))
                    {
                        MonoBehaviour behaviour = component as MonoBehaviour;
                        if (behaviour != null && gameObject.activeInHierarchy)
                        {
                            Wake(behaviour);
                        }
                    }
                }
                else if (!isActive && state.Value)
                {
                    EngineHost.StopCoroutinesOf(gameObject);
                }
            }
        }
    }
}
