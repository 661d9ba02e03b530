/*
 * The outcome of a match from the home side's point of view. The numbers are stored in PlayerPrefs
 * and in the cup save, and Match clamps team levels into the Won..Draw range, so Won, Lose and Draw
 * stay 0, 1 and 2; None marks a match not played yet.
 */
public enum MatchResult
{
    Won = 0,
    Lose = 1,
    Draw = 2,
    None = 3
}
