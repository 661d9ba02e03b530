/*
 * Stand-in for Unity's HideInInspector attribute: hides a field in the inspector; the field is
 * still serialized.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
