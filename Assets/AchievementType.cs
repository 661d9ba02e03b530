/*
 * What an achievement counts. The values are read as numbers from the achievement id lists.
 */
public enum AchievementType
{
    Score,
    MatchVictories,
    TournamentVictories
}
