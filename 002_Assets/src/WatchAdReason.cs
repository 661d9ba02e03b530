/*
 * Why a rewarded ad is watched: to restart the match, for free coins, or to reset the timer.
 */
public enum WatchAdReason
{
    MatchRestart,
    FreeCoins,
    TIMER_RESET
}
