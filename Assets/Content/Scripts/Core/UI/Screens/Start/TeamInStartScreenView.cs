/*
 * Holds the start screen's team widgets (small and big team icons, the team name, and current and
 * total team number texts), assigned in the Inspector and exposed read-only so other code can fill
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    public class TeamInStartScreenView : MonoBehaviour
    {
        [SerializeField] private Image _teamIconHolder;
        [SerializeField] private Text _teamNameHolder;
        [SerializeField] private Text _currentTeamNumberHolder;
        [SerializeField] private Text _totalTeamsNumberHolder;
        [SerializeField] private Image _bigIconTeam;

        public Image TeamIconHolder => _teamIconHolder;
        public Image BigIconTeam => _bigIconTeam;
        public Text TeamNameHolder => _teamNameHolder;
        public Text CurrentTeamNumberHolder => _currentTeamNumberHolder;
        public Text TotalTeamsNumberHolder => _totalTeamsNumberHolder;
    }

}
