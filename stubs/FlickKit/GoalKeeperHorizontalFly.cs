/*
 * Stand-in for the kit's GoalKeeperHorizontalFly: the keeper's dive. When the computer controls the
 * keeper (IsAIControl, the user's turn) it saves with a chance that grows with its level and with how
 * near the middle the shot goes. When the user controls it (the opponent's turn) Dive is the user's
 * input: the keeper dives once to x (-1..1 across the goal, as in Shoot.Swipe) and saves shots within
 * reach of it; a keeper that did not dive stays in the middle.
 */
using UnityEngine;

public class GoalKeeperHorizontalFly : MonoBehaviour
{
    private const float Reach = 0.35f;

    public static GoalKeeperHorizontalFly share;

    private bool _isAIControl;
    private bool _hasDived;
    private float _diveX;

    public bool IsAIControl
    {
        get { return _isAIControl; }
        set { _isAIControl = value; }
    }

    private void Awake()
    {
        share = this;
    }

    public void reset()
    {
        _hasDived = false;
        _diveX = 0f;
    }

    public void Dive(float x)
    {
        if (_isAIControl || _hasDived)
        {
            return;
        }

        _hasDived = true;
        _diveX = x;
    }

    internal bool Saves(float x)
    {
        if (!_isAIControl)
        {
            return Mathf.Abs(x - _diveX) < Reach;
        }

        GoalKeeperLevel level = GoalKeeperLevel.share;
        float chance = (float)level.Level / level.getMaxLevel() * (1f - Mathf.Abs(x));
        return Random.Range(0f, 1f) < chance;
    }
}
