/*
 * The best place the player reached in a cup, kept in the saved cup features: none, first place
 * (gold) or second place (silver).
 */
public enum TournamentResult
{
    None = 0,
    Gold = 1,
    Silver = 2
}
