/*
 * Stand-in for Unity's AnimationCurve: the game only holds one in a serialized field.
 */
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
    }
}
