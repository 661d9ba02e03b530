/*
 * Forwards screen names to GoogleAnalyticsV4 when an instance exists, and builds a name for the
 * current cup stage.
 */
using UnityEngine;


public static class GoogleAnalyticsBridge
{
    public static void LogScreen(string screenName)
    {
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogScreen(screenName);
    }

    public static void LogCupStage()
    {
        if (GoogleAnalyticsV4.instance == null)
            return;

        // Stage 0 logs the group stage. Otherwise the divisor is 2^(3 - stage), so stage 1 logs
        // "PlayOff 1/4" and stage 3 logs "PlayOff 1/1".
        if (Cup.Instance.CurrentPlayOffStage == 0)
            GoogleAnalyticsV4.instance.LogScreen("Group Stage");
        else
            GoogleAnalyticsV4.instance.LogScreen("PlayOff 1/" + Mathf.Pow(2, 3 - Cup.Instance.CurrentPlayOffStage));
    }
}
