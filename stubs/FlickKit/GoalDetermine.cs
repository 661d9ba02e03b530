/*
 * Stand-in for the kit's GoalDetermine: follows the ball's flight (about a second of game time) and
 * then reports the shot through EventFinishShoot. A shot outside the goal misses, a low shot into the
 * wall's side is blocked when there is a wall, and the keeper may save it; anything else is a goal.
 * reset drops a flight still in the air.
 */
using System;
using UnityEngine;

public class GoalDetermine : MonoBehaviour
{
    private const float FlightTime = 1f;

    public static GoalDetermine share;

    private int _shotNumber;

    public static event Action<bool, Area> EventFinishShoot;

    private void Awake()
    {
        share = this;
    }

    public void reset()
    {
        _shotNumber++;
    }

    internal void Follow(float x, float y)
    {
        int shotNumber = _shotNumber;
        gameObject.runAfter(() =>
        {
            if (shotNumber == _shotNumber)
            {
                Finish(x, y);
            }
        }, FlightTime);
    }

    private void Finish(float x, float y)
    {
        Area area = Judge(x, y);
        Debug.Log(string.Format("Shot at {0:0.00} across, {1:0.00} high: {2}", x, y, area));
        if (EventFinishShoot != null)
        {
            EventFinishShoot(area == Area.Goal, area);
        }
    }

    private static Area Judge(float x, float y)
    {
        if (Mathf.Abs(x) > 1f || y < 0f || y > 1f)
        {
            return Area.Out;
        }

        if (Wall.Share.Blocks(x, y))
        {
            return Area.Wall;
        }

        if (GoalKeeperHorizontalFly.share.Saves(x))
        {
            return Area.Keeper;
        }

        return Area.Goal;
    }
}
