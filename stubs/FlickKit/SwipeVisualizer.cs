/*
 * Stand-in for the kit's SwipeVisualizer: the trail of the user's swipe; only its start event is
 * kept, raised by Shoot.Swipe.
 */
using System;
using UnityEngine;

public class SwipeVisualizer : MonoBehaviour
{
    public static event Action OnSwipeStarted;

    internal static void RaiseSwipeStarted()
    {
        if (OnSwipeStarted != null)
        {
            OnSwipeStarted();
        }
    }
}
