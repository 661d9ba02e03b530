/*
 * A competition the player takes part in (the cup): it is activated in the menu, gives the user's
 * team and next match, keeps the match results and statistics, and saves or deletes its settings
 * and its result.
 */
namespace Assets.Content.Scripts.System
{
    public interface ICompetition
    {
        Team UserTeam { get; }

        Match<Team> CurrentUserMatch { get; }

        CompetitionFeatures Features { get; }

        CompetitionStatistics Statistics { get; }

        void Activate();

        void DeleteCompetition();

        void SaveCurrentMatchResult(MatchResult matchResult, int homeScore, int guestScore);

        void UpdateCompetitionStatistics(UncommonMatchStatistics uncommonMatchStatistics);

        void SaveCompetitionFeatures();

        void SetCompetitionResult(TournamentResult tournamentResult);
    }
}
