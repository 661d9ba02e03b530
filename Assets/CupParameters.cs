/// <summary>
/// Cup-wide settings: team level cap, teams per match and per group, points for a win or draw,
/// play-off stage count, and save keys for the last match's result and scores.
/// </summary>
public static class CupParameters
{
    public static readonly int MaxTeamLevel = 3;
    public static readonly int TeamsInMatchCount = 2;
    public static readonly int TeamsInGroup = 4;
    public static readonly int WinPoints = 3;
    public static readonly int DrawPoints = 1;
    public static readonly int PlayOffStages = 4;

    public static readonly string LastMatchResultSaveKey = "lastMatchResult";
    public static readonly string LastMatchHomeScoreSaveKey = "lastMatchHomeScore";
    public static readonly string LastMatchGuestScoreSaveKey = "lastMatchGuestScore";
}
