/*
 * Turns a tournament's difficulty settings and a team's difficulty into random integer levels for
 * the AI goalkeeper, shot curve and shot strength. All three share CalculateFactor and differ only
 * in the ceiling each random term can reach.
 */
using UnityEngine;

public static class MatchDifficulty
{
    private static int _numberOfMultipliers = 4;
    /// <summary>
    /// Read once, on first use of the class, so the goalkeeper level source must already be
    /// available then.
    /// </summary>
    private static int _maxGoalKeeperLevel = GoalKeeperLevel.share.getMaxLevel();
    private static int _maxTeamLevel = Team.MaxLevel;

    private static int AiGoalKeeperLevelFactorMaxValue
    {
        get
        {
            // Integer division by 3 × 4 = 12 while Team.MaxLevel is 3: a maximum level of 30 gives
            // 2, and any maximum below 12 gives 0.
            return _maxGoalKeeperLevel/(_maxTeamLevel*_numberOfMultipliers);
        }
    }
    
    private static int AiCurveLevelFactorMaxValue
    {
        get
        {
            return MatchLogic.Instance.MaxAICurveLevel/(_maxTeamLevel*_numberOfMultipliers);
        }
    }

    private static int AiShotLevelFactorMaxValue
    {
        get
        {
            return MatchLogic.Instance.MaxAIShotLevel/(_maxTeamLevel*_numberOfMultipliers);
        }
    }

    public static int GetGoalkeeperAIDifficultyLevel(int teamDifficulty, float teamDifficultyFactor, float halfLevelMaximum)
    {
        return CalculateFactor(AiGoalKeeperLevelFactorMaxValue, teamDifficulty, teamDifficultyFactor, halfLevelMaximum);
    }

    public static int GetAIShotCurveDifficultyLevel(int teamDifficulty, float teamDifficultyFactor, float halfLevelMaximum)
    {
        return CalculateFactor(AiCurveLevelFactorMaxValue, teamDifficulty, teamDifficultyFactor, halfLevelMaximum);
    }

    public static int GetAIShotDifficultyLevel(int teamDifficulty, float teamDifficultyFactor, float halfLevelMaximum)
    {
        return CalculateFactor(AiShotLevelFactorMaxValue, teamDifficulty, teamDifficultyFactor, halfLevelMaximum);
    }

    /// <summary>
    /// Result is factorSeed × (4 + four random draws in 0..factorMaxValue), truncated; a
    /// teamDifficulty of zero or less uses halfLevelMaximum as the seed. Example: teamDifficulty 2,
    /// factor 2.5 (not randomized), factorMaxValue 2 give seed 0.8 and a result from 3 to 9.
    /// </summary>
    private static int CalculateFactor(int factorMaxValue, int teamDifficulty, float teamDifficultyFactor, float halfLevelMaximum)
    {
        float teamDifficultyFactorValue = teamDifficultyFactor < 2.5f ? RandomizeValue(teamDifficultyFactor, 1f) : teamDifficultyFactor; // исключаем грубый и несправедливый забег по попадалкам
        float halfLevelMaximumValue = halfLevelMaximum > 0.4f ? RandomizeValue(halfLevelMaximum, -0.40f) : halfLevelMaximum; // исключаем забег по попадалкам
        
        float factorSeed = teamDifficulty > 0 ? teamDifficulty/teamDifficultyFactorValue : halfLevelMaximumValue;
    
        float result = _numberOfMultipliers*factorSeed
            + factorSeed*UnityEngine.Random.Range(0f, factorMaxValue)
            + factorSeed*UnityEngine.Random.Range(0f, factorMaxValue)
            + factorSeed*UnityEngine.Random.Range(0f, factorMaxValue)
            + factorSeed*UnityEngine.Random.Range(0f, factorMaxValue);
    
        return (int) result;
    }

    static float RandomizeValue(float value, float delta)
    {
        // The int overload excludes the upper bound, so roll is 1, 2 or 3 and the delta applies
        // one time in three.
        int roll = UnityEngine.Random.Range(1, 4);
        if (roll == 2)
        {
            value = value + delta;
        }

        return value;
    }
}
