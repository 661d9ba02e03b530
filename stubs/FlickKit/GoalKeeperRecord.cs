/*
 * Stand-in for the kit's GoalKeeperRecord: the replay of the keeper's moves, which has nothing to
 * show when nothing is drawn.
 */
using UnityEngine;

public class GoalKeeperRecord : MonoBehaviour
{
    public static GoalKeeperRecord share;

    private void Awake()
    {
        share = this;
    }

    public void Replay()
    {
    }

    public void StopReplay()
    {
    }
}
