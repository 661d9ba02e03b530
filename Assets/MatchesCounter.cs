/*
 * Counts the matches the user has played since the game started; the ads wait for enough of them.
 */
public static class MatchesCounter
{
    private static int _matchesCount;

    public static int MatchesCount
    {
        get { return _matchesCount; }
    }

    public static void IncrementMatches()
    {
        _matchesCount++;
    }
}
