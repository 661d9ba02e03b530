/*
 * The store with the app store set to paid by the test, in this process: a bought pack adds its
 * coins and the item keeps its receipt, once even when the store was made again; an unknown item
 * has no price; once no-ads is bought through its button, no interstitial shows at a game over,
 * and an AdMob made again leaves one rewarded video handler.
 */
using System;
using System.Reflection;
using GoogleMobileAds.Api;
using Player;
using Tests.Support;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run at the same time, which keeps the engine and static
    /// state such as FakeStore.Paid to one test at a time.
    /// </summary>
    [Collection("Engine")]
    public class PaidStoreTests : IDisposable
    {
        /// <summary>
        /// Owns the objects each test makes, and destroys them in Dispose.
        /// </summary>
        private readonly SceneObjects _scene = new SceneObjects();
        /// <summary>
        /// Read when the instance is built, and put back in Dispose so later tests see the earlier
        /// data folder.
        /// </summary>
        private readonly string _previousData = Environment.GetEnvironmentVariable("FREEKICK_DATA");

        public PaidStoreTests()
        {
            // xUnit builds a new instance for each test, so each test gets its own empty data
            // folder.
            Environment.SetEnvironmentVariable("FREEKICK_DATA", PlayerRun.NewDataFolder());
        }

        public void Dispose()
        {
            _scene.Dispose();
            Environment.SetEnvironmentVariable("FREEKICK_DATA", _previousData);
        }

        [Fact]
        public void APaidPackAddsItsCoinsAndKeepsItsReceipt()
        {
            PlayerStatisticsHandler.InitializeStatisticsData();
            // UnityIAP is made before the Store, which uses it.
            _scene.Make<UnityIAP>("UnityIAP");
            ShopItem pack = Resources.Load<ShopItem>("IAP/coins_pack_2");
            var store = _scene.Make<Store>("Store", scene =>
            {
                // _shopItems and _coinRewards are matched by index: buying index 1 (coins_pack_2)
                // should add 1500 coins.
                Fields.Set(scene, "_shopItems", new[] { Resources.Load<ShopItem>("IAP/coins_pack_1"), pack });
                Fields.Set(scene, "_coinRewards", new[] { 500, 1500 });
            });
            int before = PlayerStatisticsHandler.GetCurrencyCount();

            // Paid is set only around the purchase, and the finally resets it even if the purchase
            // throws, so later tests start unpaid.
            FakeStore.Paid = true;
            try
            {
                store.BuyShopItem(1);
            }
            finally
            {
                FakeStore.Paid = false;
            }

            Assert.Equal(before + 1500, PlayerStatisticsHandler.GetCurrencyCount());
            Assert.True(pack.HasReceipt);
            // After the purchase no purchase is left marked as in progress.
            Assert.False(UnityIAP.m_PurchaseInProgress);
        }

        [Fact]
        public void BoughtNoAdsStopsTheInterstitialsBetweenMatches()
        {
            _scene.Make<AudioManager>("AudioManager");
            _scene.Make<UnityIAP>("UnityIAP");
            // noAds is set before the AdMob's first frame.
            var adMob = _scene.Make<AdMob>("AdMob", scene => scene.noAds = Resources.Load<ShopItem>("IAP/no_ads"));
            for (int match = 0; match < 5; match++)
            {
                // Five matches counted, then two frames to let the AdMob load its interstitial.
                MatchesCounter.IncrementMatches();
            }
            EngineHost.Frame();
            EngineHost.Frame();

            object first = Fields.Get(adMob, "_interstitial");
            adMob.ShowAd();

            Assert.True(AdMob.IsActive);
            // The ad was shown: a new one is requested in its place.
            Assert.NotSame(first, Fields.Get(adMob, "_interstitial"));
            EngineHost.Frame();

            Button button = null;
            // NoAdButton gets a real Button so the test can press it through onClick, as a user
            // would.
            _scene.Make<NoAdButton>("NoAdButton", scene =>
            {
                button = scene.gameObject.AddComponent<Button>();
                Fields.Set(scene, "_button", button);
                scene.item = adMob.noAds;
            });
            FakeStore.Paid = true;
            try
            {
                button.onClick.Invoke();
            }
            finally
            {
                FakeStore.Paid = false;
            }
            object loaded = Fields.Get(adMob, "_interstitial");
            adMob.ShowAd();

            Assert.True(adMob.noAds.HasReceipt);
            // The same interstitial object is still loaded after ShowAd, so no ad was shown and
            // none was requested in its place.
            Assert.Same(loaded, Fields.Get(adMob, "_interstitial"));
        }

        [Fact]
        public void AStoreMadeAgainGrantsAPaidPackOnce()
        {
            PlayerStatisticsHandler.InitializeStatisticsData();
            _scene.Make<UnityIAP>("UnityIAP");
            int before = PlayerStatisticsHandler.GetCurrencyCount();

            // The menu scene is loaded twice, its store destroyed and made again; a pack is bought in each.
            for (int load = 0; load < 2; load++)
            {
                var store = _scene.Make<Store>("Store", scene =>
                {
                    Fields.Set(scene, "_shopItems", new[] { Resources.Load<ShopItem>("IAP/coins_pack_1") });
                    Fields.Set(scene, "_coinRewards", new[] { 500 });
                });
                FakeStore.Paid = true;
                try
                {
                    store.BuyShopItem(0);
                }
                finally
                {
                    FakeStore.Paid = false;
                }
                // Destroy takes effect at the end of the frame; the Frame call runs it before the
                // next store is made.
                UnityEngine.Object.Destroy(store.gameObject);
                EngineHost.Frame();
            }

            // Two loads of 500 coins each: 1000 in total, so neither store grants a purchase a
            // second time.
            Assert.Equal(before + 1000, PlayerStatisticsHandler.GetCurrencyCount());
        }

        [Fact]
        public void AnUnknownItemHasNoPriceAndNoReceipt()
        {
            _scene.Make<UnityIAP>("UnityIAP");
            // An id that is not among the store's products.
            var item = _scene.Make<ShopItem>("ShopItem", scene => scene.id = "coins_pack_9");

            Assert.Equal("", item.Price);
            Assert.False(item.HasReceipt);
        }

        [Fact]
        public void AnAdMobMadeAgainLeavesOneRewardedVideoHandler()
        {
            _scene.Make<UnityIAP>("UnityIAP");
            for (int made = 0; made < 2; made++)
            {
                var adMob = _scene.Make<AdMob>("AdMob", scene => scene.noAds = Resources.Load<ShopItem>("IAP/no_ads"));
                EngineHost.Frame();
                if (made == 0)
                {
                    UnityEngine.Object.Destroy(adMob.gameObject);
                }
            }
            EngineHost.Frame();

            // Reads the non-public field behind the OnAdClosed event on the shared
            // RewardBasedVideoAd instance; it holds every handler added so far.
            var closed = (Delegate)typeof(RewardBasedVideoAd).GetField("OnAdClosed", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(RewardBasedVideoAd.Instance);
            // One handler after two AdMobs were made, so the destroyed one left none behind.
            Assert.Single(closed.GetInvocationList());
        }
    }
}
