/*
 * Stand-in for the kit's GoalKeeper: the keeper's body. Nothing is drawn, so the shirt and the pose
 * have nothing to change; the dive is GoalKeeperHorizontalFly's.
 */
using UnityEngine;

public class GoalKeeper : MonoBehaviour
{
    public static GoalKeeper Share;

    private void Awake()
    {
        Share = this;
    }

    public void SetUniform(int teamId)
    {
    }

    public void Reset()
    {
    }
}
