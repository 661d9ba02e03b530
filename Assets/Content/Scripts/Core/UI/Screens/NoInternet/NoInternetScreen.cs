/*
 * Offers a retry when there is no connection. The refresh button re-runs the server provider
 * logic's Initialize through the UI controller and then closes this screen.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.NoInternet
{
    public class NoInternetScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        public void Initialize()
        {
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnRefreshButtonClicked()
        {
            _uiController.GetServerProviderSystemLogick.Initialize();
            
            // Close runs as soon as that call returns.
            Close();
        }
    }
}
