/*
 * Holds six public, non-readonly static string ids for goal-scorer achievements with suffixes 1 to
 * 100; the values equal those in GPAchievementIds.
 */
using UnityEngine;

public class GCAchievementIds
{
    public static string GOALSCORER_1   = "ACHIEVEMENT_ID_GOALSCORER_1";
    public static string GOALSCORER_5   = "ACHIEVEMENT_ID_GOALSCORER_5";
    public static string GOALSCORER_10  = "ACHIEVEMENT_ID_GOALSCORER_10";
    public static string GOALSCORER_20  = "ACHIEVEMENT_ID_GOALSCORER_20";
    public static string GOALSCORER_50  = "ACHIEVEMENT_ID_GOALSCORER_50";
    public static string GOALSCORER_100 = "ACHIEVEMENT_ID_GOALSCORER_100";
}
