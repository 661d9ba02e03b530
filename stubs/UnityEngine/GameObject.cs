/*
 * Stand-in for Unity's GameObject: a name, an active flag, a transform and a list of components.
 * Adding a component to an active scene object calls its Awake, then OnEnable; activating an
 * object does the same for the components that became active, and deactivating one stops the
 * coroutines of the components that became inactive. A template (see EngineHost.CreatePrefab)
 * sits outside the scene: its components get no messages until a clone of it is made.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private readonly bool _isTemplate;
        private string _name;
        private bool _activeSelf = true;
        private bool _keptOnLoad;

        public GameObject()
            : this("New Game Object", false, false)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, false, false)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool isTemplate, bool withRectTransform)
        {
            _name = name;
            _isTemplate = isTemplate;
            Transform transform = withRectTransform ? new RectTransform() : new Transform();
            transform.Attach(this);
            _components.Add(transform);
            EngineHost.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>True when this object and its parents are active and the object is in the scene (not a template).</summary>
        public bool activeInHierarchy
        {
            get
            {
                for (Transform current = transform; current != null; current = current.ParentTransform)
                {
                    GameObject owner = current.gameObject;
                    if (!owner._activeSelf || owner._isTemplate)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal List<Component> Components
        {
            get { return _components; }
        }

        internal bool KeptOnLoad
        {
            get { return _keptOnLoad; }
            set { _keptOnLoad = value; }
        }

        /// <summary>True when the root of this object's hierarchy is a template, outside the scene.</summary>
        internal bool IsTemplate
        {
            get { return transform.RootTransform.gameObject._isTemplate; }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            List<KeyValuePair<GameObject, bool>> before = transform.ActiveStates();
            _activeSelf = value;
            MessageSender.ApplyActiveChanges(before);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the required components first (a UI component or a Canvas gets a RectTransform),
        /// fills the new component's serialized fields, then sends Awake and OnEnable if this
        /// object is active in the scene.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return transform;
            }
            if (componentType == typeof(RectTransform))
            {
                return UseRectTransform();
            }
            foreach (RequireComponent requirement in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(requirement.RequiredComponent) == null)
                {
                    AddComponent(requirement.RequiredComponent);
                }
            }
            if (typeof(UIBehaviour).IsAssignableFrom(componentType) || componentType == typeof(Canvas))
            {
                UseRectTransform();
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.Attach(this);
            _components.Add(component);
            FieldFiller.Fill(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                MessageSender.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in _components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        internal override string GetName()
        {
            return _name;
        }

        internal override void SetName(string value)
        {
            _name = value;
        }

        internal void RemoveComponent(Component component)
        {
            _components.Remove(component);
        }

        /// <summary>Swaps the plain Transform for a RectTransform that takes over its place and values.</summary>
        private RectTransform UseRectTransform()
        {
            RectTransform rectTransform = transform as RectTransform;
            if (rectTransform == null)
            {
                rectTransform = new RectTransform();
                rectTransform.Attach(this);
                transform.HandOver(rectTransform);
                _components[0] = rectTransform;
            }
            return rectTransform;
        }
    }
}
