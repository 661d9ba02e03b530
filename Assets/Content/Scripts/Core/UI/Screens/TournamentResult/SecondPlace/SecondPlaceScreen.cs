/*
 * Fills the second-place screen from the game manager's current competition, reading its user team
 * each time Initialize runs, and closes through the UI controller.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.TournamentResult.SecondPlace
{
    /// <summary>
    /// Second place screen: the user team's icon and name.
    /// </summary>
    public class SecondPlaceScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;
        [Space]
        [SerializeField] private Image _teamIconHolder;
        [SerializeField] private Text _teamPlaceNameHolder;

        public void Initialize()
        {
            // CurrentCompetition must be set before Initialize; the name is shown upper-cased.
            Team team = _uiController.GetGameManager.CurrentCompetition.UserTeam;
            _teamPlaceNameHolder.text = team.Name.ToUpper();
            _teamIconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(team.TeamId);
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }
    }
}
