/*
 * The cups a player can enter, from the easiest to the hardest, and the world cup. The names are
 * the team list paths under Resources/TournamentTeamsList, and the numbers are saved with the cup
 * features and the player statistics.
 */
public enum Tournament
{
    Amateur = 0,
    Advanced = 1,
    SemiPro = 2,
    Pro = 3,
    Star = 4,
    SuperStar = 5,
    Legend = 6,
    WorldCup = 7
}
