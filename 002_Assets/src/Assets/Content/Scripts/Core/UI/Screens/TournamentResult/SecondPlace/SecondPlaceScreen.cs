using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.TournamentResult.SecondPlace
{
    /// <summary>
    /// Second place screen; its icon and name holders are not filled yet.
    /// </summary>
    public class SecondPlaceScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;
        [Space]
        [SerializeField] private Image _teamIconHolder;
        [SerializeField] private Text _teamPlaceNameHolder;

        public void Initialize()
        {

        }

        public void Close()
        {
            _uiController.CloseScreen();
        }
    }
}
