/*
 * Stand-in for the kit's Shoot: the ball's free-kick spot and the kick. Swipe is the user's input:
 * x is where the shot is aimed across the goal (-1 one post, 0 the middle, 1 the other post) and y
 * its height (0 the ground, 1 the bar); a shot outside those bounds misses. A swipe counts only while
 * StrikeController.StrikeIsAllowed, and once a turn. It raises the swipe, strike and shot events as
 * the real kick does, and GoalDetermine then judges the ball's flight.
 */
using System;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public static Shoot share;

    public GameObject _ball;

    private float _ballPositionX;
    private float _ballPositionZ;
    private bool _isShot;

    public static event Action EventShoot;

    public float BallPositionX
    {
        get { return _ballPositionX; }
        set { _ballPositionX = value; }
    }

    public float BallPositionZ
    {
        get { return _ballPositionZ; }
        set { _ballPositionZ = value; }
    }

    private void Awake()
    {
        share = this;
    }

    public void reset(float x, float z)
    {
        _ballPositionX = x;
        _ballPositionZ = z;
        _ball.transform.position = new Vector3(x, _ball.transform.position.y, z);
        _isShot = false;
    }

    public void Swipe(float x, float y)
    {
        if (!StrikeController.StrikeIsAllowed || _isShot)
        {
            return;
        }

        SwipeVisualizer.RaiseSwipeStarted();
        StrikeController.RaiseStrikeStarted();
        Kick(x, y);
        StrikeController.RaiseSwipeFinished();
    }

    internal void Kick(float x, float y)
    {
        _isShot = true;
        if (EventShoot != null)
        {
            EventShoot();
        }

        GoalDetermine.share.Follow(x, y);
    }
}
