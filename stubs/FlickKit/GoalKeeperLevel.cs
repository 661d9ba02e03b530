/*
 * Stand-in for the kit's GoalKeeperLevel: the computer-controlled keeper's level, 0 to getMaxLevel.
 * share is made on first use when no scene object has set it, because MatchDifficulty reads it in a
 * static field.
 */
using UnityEngine;

public class GoalKeeperLevel : MonoBehaviour
{
    private const int MaxLevel = 20;

    private static GoalKeeperLevel _share;

    private int _level;

    public static GoalKeeperLevel share
    {
        get
        {
            if (_share == null)
            {
                _share = new GameObject("GoalKeeperLevel").AddComponent<GoalKeeperLevel>();
            }

            return _share;
        }
    }

    internal int Level
    {
        get { return _level; }
    }

    private void Awake()
    {
        _share = this;
    }

    public void setLevel(int level)
    {
        _level = level;
    }

    public int getMaxLevel()
    {
        return MaxLevel;
    }
}
