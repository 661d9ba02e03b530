/*
 * Stand-in for Unity's PropertyAttribute: the base of the inspector-drawing attributes.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}
