/*
 * BuyShopItem stores the reward at the item's index and starts the purchase; success raises
 * OnPurchaseSuccess, whose GiveReward adds that stored amount to the currency.
 */
using System;
using UnityEngine;

public class Store : MonoBehaviour, IPurchase {
    public static Store Instance;
    public static event Action OnPurchaseSuccess;

    [SerializeField] private ShopItem[] _shopItems;
    [SerializeField] private int[] _coinRewards;
    private int _currentReward;

    void Awake() {
        Instance = this;
        OnPurchaseSuccess += GiveReward;
    }

    void OnDestroy() {
        OnPurchaseSuccess -= GiveReward;
    }

    public void BuyShopItem(int index) {
        // The arrays must line up: index 2 buys _shopItems[2] and grants _coinRewards[2].
        _currentReward = _coinRewards[index];
        Buy(_shopItems[index]);
    }

    public void Buy(ShopItem shopItem) {
        shopItem.Buy(success => {
            if (success && OnPurchaseSuccess != null)
                OnPurchaseSuccess();
        });
    }

    private void GiveReward() {
        PlayerStatisticsHandler.IncrementCurrencyCount(_currentReward);
    }
}
