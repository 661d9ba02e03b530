/*
 * Once SetListeners is called, a click asks UnityIAP to restore transactions, and the callback
 * shows the restored object plus exactly one of the success and fail objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestoreButton : MonoBehaviour {
    public GameObject onRestored, onSuccess, onFail;
    [SerializeField] private Button _button;

    public void SetListeners() {
        _button.onClick.AddListener(Restore);
    }

    void Awake() { }

    private void Restore() {
        UnityIAP.RestoreTransactions(OnRestored);
    }

    private void OnRestored(bool success) {
        onRestored.SetActive(true);
        // Both are hidden first so a repeated restore never leaves both shown.
        onSuccess.SetActive(false);
        onFail.SetActive(false);
        if (success) {
            onSuccess.SetActive(true);
        }
        else {
            onFail.SetActive(true);
        }
    }
}
