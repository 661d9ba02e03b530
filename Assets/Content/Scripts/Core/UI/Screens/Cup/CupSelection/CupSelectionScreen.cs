/*
 * Cup selection screen that controls an unlock popup. The unlock button's interactivity and the
 * popup GameObject's visibility are switched only through the public methods. Initialize does no
 * setup, so their state comes from those calls and the scene. Close returns control to the UI
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Content.Scripts.Core.UI.Screens.Cup.CupSelection
{
    public class CupSelectionScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Header("CupResultIcons")]
        [SerializeField] private Sprite _goldResultIcon;
        [SerializeField] private Sprite _silverResultIcon;
        [SerializeField] private Sprite _noneResultIcon;

        [Header("UnlockWindow")]
        [SerializeField] private GameObject _unlockWindow;
        [SerializeField] private Button _unlockButton;

        public void Initialize()
        {

        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void SetUnlockButtonActiveState(bool state)
        {
            _unlockButton.interactable = state;
        }

        public void ShowUnlockWindow()
        {
            _unlockWindow.SetActive(true);
        }

        public void CloseUnlockWindow()
        {
            _unlockWindow.SetActive(false);
        }
    }
}
