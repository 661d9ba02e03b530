/// <summary>
/// Forwards home and guest team numbers to the StadiumFlags singleton.
/// </summary>
public static class InMatchVisuals
{
    public static void SetTeamFlagsTextures(int homeTeam, int guestTeam)
    {
        StadiumFlags.Instance.SetTeamFlags(homeTeam, guestTeam);
    }
}
