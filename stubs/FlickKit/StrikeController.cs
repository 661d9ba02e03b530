/*
 * Stand-in for the kit's StrikeController: whether the user may kick now, and the events of the
 * user's kick, raised by Shoot.Swipe.
 */
using System;
using UnityEngine;

public class StrikeController : MonoBehaviour
{
    private static bool _strikeIsAllowed;

    public static event Action StrikeStartedEvent;
    public static event Action OnSwipeFinished;

    public static bool StrikeIsAllowed
    {
        get { return _strikeIsAllowed; }
        set { _strikeIsAllowed = value; }
    }

    internal static void RaiseStrikeStarted()
    {
        if (StrikeStartedEvent != null)
        {
            StrikeStartedEvent();
        }
    }

    internal static void RaiseSwipeFinished()
    {
        if (OnSwipeFinished != null)
        {
            OnSwipeFinished();
        }
    }
}
