/*
 * Clicking buys the linked shop item and, on success, passes state 1 to AdMob; visibility and
 * interactability follow AdMob.IsActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoAdButton : MonoBehaviour {
    
    public ShopItem item;
    [SerializeField] private Button _button;
    [SerializeField] private bool _hideButtonIfPurchased;

    public void SetListeners() {
        _button.onClick.AddListener(Buy);
    }

    void Awake() { SetListeners(); }

    private void OnEnable() {
        // Checked only on enable, so a purchase leaves the button unchanged until it is
        // re-enabled.
        if(_hideButtonIfPurchased)
            _button.gameObject.SetActive(AdMob.IsActive);

        _button.interactable = AdMob.IsActive;
    }

    private void Buy() {
        item.Buy(success => {
            if (!success) return;
            SetAdsActivityState(1);
            Debug.Log("Buying Success");
        });
    }

    private static void SetAdsActivityState(int stateIndex) {
        AdMob.SetAdsActivityState(stateIndex);
    }
}
