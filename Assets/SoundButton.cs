/*
 * Whenever StateButton changes state, the override swaps the image sprite and label text to the
 * true or false pair set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : StateButton {

    [SerializeField] private Image _buttonImageHolder;
    [SerializeField] private Text _buttonTextHolder;
    [SerializeField] private Sprite _trueStateIcon;
    [SerializeField] private Sprite _falseStateIcon;
    [SerializeField] private string _trueStateText;
    [SerializeField] private string _falseStateText;

    /// <summary>
    /// Replaces the base view without calling it, so this button keeps its interactable setting
    /// whichever way it is toggled.
    /// </summary>
    protected override void ChangeButtonView() {
        if (State) {
            ChangeButtonImage(_trueStateIcon);
            ChangeButtonText(_trueStateText);
        }
        else {
            ChangeButtonImage(_falseStateIcon);
            ChangeButtonText(_falseStateText);
        }
    }

    private void ChangeButtonImage(Sprite sprite) {
        _buttonImageHolder.sprite = sprite;
    }

    private void ChangeButtonText(string text) {
        _buttonTextHolder.text = text;
    }
}
