/*
 * Why a rewarded ad is watched: to restart the match or for free coins. TIMER_RESET is the older
 * name of MatchRestart and stands for the same value.
 */
public enum WatchAdReason
{
    MatchRestart,
    FreeCoins,
    TIMER_RESET = MatchRestart
}
