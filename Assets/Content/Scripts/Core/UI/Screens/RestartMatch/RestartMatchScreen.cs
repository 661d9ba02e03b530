/*
 * Shows a single match summary: the home and guest teams' short names and icons come from the
 * given match, while the scores come from MatchLogic's current goal counts rather than from the
 * match object. Initialize fills the view and then activates the object; Close only deactivates
 * it.
 */
using UnityEngine;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;

namespace Assets.Content.Scripts.Core.UI.Screens.RestartMatch
{
    public class RestartMatchScreen : MonoBehaviour
    { 
        [SerializeField] private MatchView _currentMatchView;

        public void Initialize(Match<Team> match)
        {
            UpdateMatchView(match);
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
              
        private void UpdateMatchView(Match<Team> match)
        {
            _currentMatchView.SetHomeTeamName(match.HomeTeam.ShortName);
            _currentMatchView.SetGuestTeamName(match.GuestTeam.ShortName);
            _currentMatchView.SetHomeTeamIcon(Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(match.HomeTeam.TeamId));
            _currentMatchView.SetGuestTeamIcon(Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(match.GuestTeam.TeamId));
            // CountGoalMe goes to the home side and CountGoalAi to the guest side.
            _currentMatchView.SetHomeScore(MatchLogic.Instance.CountGoalMe);
            _currentMatchView.SetGuestScore(MatchLogic.Instance.CountGoalAi);
        }
    }
}
