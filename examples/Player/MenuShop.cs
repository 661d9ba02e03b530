/*
 * The shop objects of the menu scene: the Store with its coin packs (the IAP items in the order of
 * the store buttons) and the coins each pack gives, and UnityAds, which readies the rewarded
 * videos watched for coins.
 */
using UnityEngine;

namespace Player
{
    public static class MenuShop
    {
        public static void Build()
        {
            var store = new GameObject("Store", typeof(Store)).GetComponent<Store>();
            Fields.Set(store, "_shopItems", new[]
            {
                Resources.Load<ShopItem>("IAP/coins_pack_1"),
                Resources.Load<ShopItem>("IAP/coins_pack_2"),
                Resources.Load<ShopItem>("IAP/coins_pack_3"),
            });
            Fields.Set(store, "_coinRewards", new[] { 500, 1500, 5000 });
            new GameObject("UnityAds", typeof(UnityAds));
        }
    }
}
