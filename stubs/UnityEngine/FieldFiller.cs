/*
 * Stand-in for the scene data Unity's loader would put into a new component's serialized fields
 * (public, or marked SerializeField; base classes included). Each such field left null gets:
 * - a string: the empty string, as Unity's loader gives;
 * - an array or a list: an empty one (an array an initializer sized keeps its size, and its null
 *   elements of a serializable plain class are filled);
 * - a [Serializable] plain class: a new instance, its own fields filled the same way;
 * - a field whose name ends in "Prefab": a blank template (EngineHost.CreatePrefab) carrying the
 *   field's component type, kept out of the scene;
 * - a GameObject: a new child object named after the field; a Transform: that child's transform;
 * - another component type: a component of that type on the object or a parent, else a new child
 *   object named after the field carrying one;
 * - another engine object (Sprite, Texture, Material...): a blank instance.
 * Fields of an interface or abstract type are left null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class FieldFiller
    {
        /// <summary>Unity serializes plain classes nested this deep at most.</summary>
        internal const int MaxDepth = 10;

        private const BindingFlags DeclaredInstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();
        private static readonly Dictionary<Type, GameObject> _templatesBeingMade = new Dictionary<Type, GameObject>();

        internal static void Fill(Component component)
        {
            FillFields(component, component.gameObject, 0);
        }

        /// <summary>The serialized fields of the type and its bases (base fields first), up to the engine's own base classes.</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (!_fields.TryGetValue(type, out fields))
            {
                fields = new List<FieldInfo>();
                List<Type> chain = new List<Type>();
                for (Type current = type; current != null && !IsEngineBase(current); current = current.BaseType)
                {
                    chain.Insert(0, current);
                }
                foreach (Type declaring in chain)
                {
                    foreach (FieldInfo field in declaring.GetFields(DeclaredInstanceFields))
                    {
                        if (!field.IsInitOnly && !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                        {
                            fields.Add(field);
                        }
                    }
                }
                _fields[type] = fields;
            }
            return fields;
        }

        /// <summary>A class Unity serializes inline: [Serializable], concrete, not an engine object, not a system type.</summary>
        internal static bool IsPlainSerializable(Type type)
        {
            return type.IsClass
                && !type.IsAbstract
                && !typeof(Object).IsAssignableFrom(type)
                && !typeof(Delegate).IsAssignableFrom(type)
                && type.IsDefined(typeof(SerializableAttribute), false)
                && !(type.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal);
        }

        internal static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>A new instance through its parameterless constructor, or an empty one if it has none.</summary>
        internal static object NewInstance(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return FormatterServices.GetUninitializedObject(type);
        }

        private static bool IsEngineBase(Type type)
        {
            return type == typeof(object) || type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour);
        }

        private static void FillFields(object target, GameObject owner, int depth)
        {
            foreach (FieldInfo field in SerializedFields(target.GetType()))
            {
                object value = field.GetValue(target);
                if (value == null)
                {
                    object blank = Blank(field.Name, field.FieldType, owner, depth);
                    if (blank != null)
                    {
                        field.SetValue(target, blank);
                    }
                }
                else if (field.FieldType.IsArray && IsPlainSerializable(field.FieldType.GetElementType()) && depth < MaxDepth)
                {
                    Array array = (Array)value;
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array.GetValue(i) == null)
                        {
                            array.SetValue(NewPlain(array.GetType().GetElementType(), owner, depth + 1), i);
                        }
                    }
                }
            }
        }

        private static object Blank(string fieldName, Type type, GameObject owner, int depth)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (IsList(type))
            {
                return Activator.CreateInstance(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return BlankObject(fieldName, type, owner);
            }
            if (IsPlainSerializable(type) && depth < MaxDepth)
            {
                return NewPlain(type, owner, depth + 1);
            }
            return null;
        }

        private static object NewPlain(Type type, GameObject owner, int depth)
        {
            object instance = NewInstance(type);
            FillFields(instance, owner, depth);
            return instance;
        }

        private static Object BlankObject(string fieldName, Type type, GameObject owner)
        {
            bool isComponent = typeof(Component).IsAssignableFrom(type);
            if (fieldName.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase))
            {
                if (type == typeof(GameObject))
                {
                    return EngineHost.CreatePrefab(fieldName);
                }
                if (isComponent)
                {
                    return BlankTemplate(type);
                }
            }
            if (type == typeof(GameObject))
            {
                return NewChild(fieldName, owner, false);
            }
            if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                return NewChild(fieldName, owner, type == typeof(RectTransform)).transform;
            }
            if (isComponent)
            {
                Component found = FindOnObjectOrParents(owner, type);
                if (found != null || type.IsAbstract)
                {
                    return found;
                }
                return NewChild(fieldName, owner, false).AddComponent(type);
            }
            if (type.IsAbstract)
            {
                return null;
            }
            Object asset = (Object)NewInstance(type);
            asset.name = fieldName;
            return asset;
        }

        /// <summary>A template carrying the component; a template of a type being made already is reused, so that a type that refers to its own prefab ends.</summary>
        private static Component BlankTemplate(Type type)
        {
            if (type.IsAbstract)
            {
                return null;
            }
            GameObject template;
            if (_templatesBeingMade.TryGetValue(type, out template))
            {
                return template.GetComponent(type);
            }
            template = EngineHost.CreatePrefab(type.Name);
            _templatesBeingMade[type] = template;
            try
            {
                return template.AddComponent(type);
            }
            finally
            {
                _templatesBeingMade.Remove(type);
            }
        }

        private static GameObject NewChild(string name, GameObject owner, bool withRectTransform)
        {
            GameObject child = new GameObject(name, false, withRectTransform);
            child.transform.SetParent(owner.transform, false);
            return child;
        }

        private static Component FindOnObjectOrParents(GameObject owner, Type type)
        {
            for (Transform current = owner.transform; current != null; current = current.ParentTransform)
            {
                Component found = current.gameObject.GetComponent(type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
