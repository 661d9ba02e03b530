/*
 * Stand-in for Unity's Instantiate. A GameObject (or the object of a component) is cloned
 * with its children and components into the scene; each component's serialized fields are copied
 * (arrays, lists and serializable plain classes deeply), and references to objects inside the
 * original hierarchy are pointed at their copies in the clone. Fields Unity does not serialize
 * keep what the new component's constructor gave them. Then null fields are filled as for a new
 * component, and the clone's active behaviours get Awake and OnEnable. Any other engine object
 * (a material, a sprite...) is copied field by field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Clone builds the whole copied hierarchy through CloneHierarchy first, recording each
    /// original object, transform and component against its copy in one shared map. Only then does
    /// it copy serialized fields, so a reference to any object of the original hierarchy can be
    /// pointed at its copy, wherever that object sits. Parenting, field filling and waking come
    /// last.
    /// </summary>
    internal static class ObjectCloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject sourceObject = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                sourceObject = sourceComponent.gameObject;
            }
            if (sourceObject == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = CloneHierarchy(sourceObject, copies, true);
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(copies))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, copies);
                }
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            foreach (GameObject gameObject in clone.transform.Hierarchy())
            {
                foreach (Component component in new List<Component>(gameObject.Components))
                {
                    if (!(component is Transform))
                    {
                        FieldFiller.Fill(component);
                    }
                }
            }
            MessageSender.WakeNew(clone);
            return copies[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> copies, bool isRoot)
        {
            Transform sourceTransform = source.transform;
            GameObject copy = new GameObject(isRoot ? source.name + "(Clone)" : source.name, false, sourceTransform is RectTransform);
            copy.SetActive(source.activeSelf);
            // Only local position, rotation and scale are carried over. Any other RectTransform
            // values stay as a new RectTransform sets them, unlike Unity, which also copies a
            // RectTransform's anchors, pivot and size.
            copy.transform.localPosition = sourceTransform.localPosition;
            copy.transform.localRotation = sourceTransform.localRotation;
            copy.transform.localScale = sourceTransform.localScale;
            copies[source] = copy;
            copies[sourceTransform] = copy.transform;
            foreach (Component component in source.Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                componentCopy.Attach(copy);
                copy.Components.Add(componentCopy);
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null)
                {
                    ((Behaviour)componentCopy).enabled = behaviour.enabled;
                }
                copies[component] = componentCopy;
            }
            foreach (Transform child in sourceTransform)
            {
                CloneHierarchy(child.gameObject, copies, false).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo field in FieldFiller.SerializedFields(source.GetType()))
            {
                if (IsCopied(field.FieldType))
                {
                    field.SetValue(target, CopyValue(field.GetValue(source), copies, 0));
                }
            }
        }

        /// <summary>Whether Unity serializes a field of this type, so that a clone gets a copy of its value.</summary>
        private static bool IsCopied(Type type)
        {
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || FieldFiller.IsPlainSerializable(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsCopied(type.GetElementType());
            }
            return FieldFiller.IsList(type) && IsCopied(type.GetGenericArguments()[0]);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Object engineObject = value as Object;
            if (engineObject != null)
            {
                Object copy;
                return copies.TryGetValue(engineObject, out copy) ? copy : engineObject;
            }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    array.SetValue(CopyValue(source.GetValue(i), copies, depth), i);
                }
                return array;
            }
            if (FieldFiller.IsList(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, copies, depth));
                }
                return list;
            }
            if (depth >= FieldFiller.MaxDepth || !FieldFiller.IsPlainSerializable(type))
            {
                return null;
            }
            object instance = FieldFiller.NewInstance(type);
            foreach (FieldInfo field in FieldFiller.SerializedFields(type))
            {
                if (IsCopied(field.FieldType))
                {
                    field.SetValue(instance, CopyValue(field.GetValue(value), copies, depth + 1));
                }
            }
            return instance;
        }
    }
}
