/*
 * Update prompt screen. Its button opens the store address set in the inspector via
 * Application.OpenURL, and Close hands control back to the UI controller.
 */
using UnityEngine;


namespace Assets.Content.Scripts.Core.UI.Screens.CriticalUpdate
{
    public class CriticalUpdateScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;
        
        [SerializeField] private string _url = "market://details?id=com.example.app";

        public void Initialize()
        {

        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnUpdateButtonClicked()
        {
            Application.OpenURL(_url);
        }
    }
}
