using UnityEngine;
/// <summary>
/// Represents the names of the data files
/// </summary>
public static class DataFileNames
{
    /// <summary>
    /// The name of the file that stores the data about the cup tournament
    /// </summary>
    public const string CupDataFileName = "/Cup_save.binary";
    /// <summary>
    /// The name of the file that stores the data about the league tournament
    /// </summary>
    public const string LeageDataFileName = "/Leage_save.binary";
    /// <summary>
    /// The name of the file that stores the data about the player's achievements
    /// </summary>
    public const string AchievementsDataFileName = "/achievements.binary";
    /// <summary>
    /// The name of the file that stores the data about the player's statistics
    /// </summary>
    public const string PlayerStatisticsDataFileName = "/stats.binary";
    /// <summary>
    /// The name of the file that stores data about all available teams
    /// </summary>
    public const string AllTeamsListFileName = "All_Teams";


    /// <summary>
    /// The name of the folder which stores all the data of the game
    /// </summary>
    public static readonly string MainGameFolderName = Application.persistentDataPath + "/Freekick2017/";
}
