/*
 * Stand-in for the kit's SlowMotion: the slowed-down view of a close shot, which is never shown, so
 * game time always runs at its normal speed.
 */
using UnityEngine;

public class SlowMotion : MonoBehaviour
{
    public static SlowMotion share;

    private void Awake()
    {
        share = this;
    }

    public void reset()
    {
    }
}
