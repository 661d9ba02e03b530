/*
 * Stand-in for Unity's UnityEngine.Object: the base of every engine object. A destroyed object
 * compares equal to null and converts to false ("fake null"); destruction is deferred to the end
 * of the frame. Also the static lookups (live scene objects only), Instantiate and
 * DontDestroyOnLoad.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        private bool _destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal bool IsDestroyed
        {
            get { return _destroyed; }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xIsNull = ReferenceEquals(x, null) || x._destroyed;
            bool yIsNull = ReferenceEquals(y, null) || y._destroyed;
            if (xIsNull || yIsNull)
            {
                return xIsNull && yIsNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists._destroyed;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", name, GetType().FullName);
        }

        /// <summary>Destroys the object at the end of the frame; OnDestroy runs then.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                EngineHost.ScheduleDestroy(obj);
            }
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        /// <summary>Keeps a root object (or the object of a component) through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject;
            Component component = target as Component;
            if (component != null)
            {
                gameObject = component.gameObject;
            }
            if (gameObject != null)
            {
                gameObject.KeptOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in EngineHost.LiveObjects())
            {
                foreach (Component component in gameObject.Components)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in EngineHost.LiveObjects())
            {
                foreach (Component component in gameObject.Components)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                    }
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] typed = new T[found.Length];
            Array.Copy(found, typed, found.Length);
            return typed;
        }

        /// <summary>
        /// Clones a GameObject (or the object of a component) with its children and components into
        /// the scene and returns the clone's counterpart of the original; other objects are copied.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)ObjectCloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)ObjectCloner.Clone(original, parent);
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value;
        }

        internal void MarkDestroyed()
        {
            _destroyed = true;
        }

        /// <summary>A field-by-field copy of a plain asset (a material, a sprite...), alive and unnamed.</summary>
        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy._destroyed = false;
            return copy;
        }
    }
}
