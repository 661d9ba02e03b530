/*
 * Stand-in for Unity's UnityAction: a listener with no argument.
 */
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
