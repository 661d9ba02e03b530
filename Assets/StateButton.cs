/*
 * Awake wires clicks to a toggle and Start loads the saved value; every change updates the view,
 * writes PlayerPrefs under the key and raises OnButtonStateChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class StateButton : MonoBehaviour {
    
    /// <summary>
    /// Static, so a subscriber hears changes from every StateButton instance.
    /// </summary>
    public static event Action<bool> OnButtonStateChanged;
    
    [SerializeField] private Button _button;
    [SerializeField] private string _stateKey = "BUTTON_STATE";

    private bool _state;

    public string ButtonStateKey {
        get { return _stateKey; }
    }

    protected bool State {
        get { return _state; }
    }

    public void Initialize() { }

    private void Awake() {
        AddListeners();
    }

    private void Start() {
        LoadButtonState();
    }

    private void AddListeners() {
        _button.onClick.AddListener(OnButtonClicked);
    }

    private void LoadButtonState() {
        // No saved key means true, so a first run starts on.
        if (!PlayerPrefs.HasKey(_stateKey)) {
            ChangeButtonState(true);
        }
        else {
            ChangeButtonState(PlayerPrefs.GetInt(_stateKey) == 0);
        }
    }

    private void SetButtonState(bool value) {
        _state = value;
    }

    private void SaveButtonState() {
        // Stored inverted: true is written as 0 and false as 1, matching the == 0 read.
        PlayerPrefs.SetInt(_stateKey, _state ? 0 : 1);
    }

    protected virtual void ChangeButtonView() {
        _button.interactable = _state;
    }

    private void OnButtonClicked() {
        ChangeButtonState(!_state);
    }

    /// <summary>
    /// Listeners are told last, after the view and saved value already reflect the new state.
    /// </summary>
    private void ChangeButtonState(bool state) {
        SetButtonState(state);
        ChangeButtonView();
        SaveButtonState();
        if (OnButtonStateChanged != null)
            OnButtonStateChanged(_state);
    }
}
