/*
 * Store screen whose Initialize does nothing and whose Close hands control back to the UI
 * controller.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Store
{
    public class StoreScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;
     
        public void Initialize()
        {

        }

        public void Close()
        {
            _uiController.CloseScreen();
        }
    }
}
