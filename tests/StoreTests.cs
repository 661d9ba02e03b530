/*
 * The store, through the player's scenes against the server stand-in: the app store answers unpaid,
 * so a coin pack or the no-ads item adds nothing; a watched ad adds 100 coins, which the currency
 * view shows; a restore shows its outcome.
 */
using Tests.Support;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        [Fact]
        public void UnpaidPurchasesAddNothingAndAWatchedAdAddsAHundredCoins()
        {
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url,
                    "wait 3", "click LoginScreen.Close", "click UIInputHandler.OnStoreButtonClicked", "screen",
                    "click UIInputHandler.OnBuyItemButtonClicked 2", "screen",
                    "click UIInputHandler.OnWatchAdForCoinsButtonClicked", "screen", "click StoreScreen.Close",
                    "click StartScreen.OnOptionsButtonClicked", "press _noAdButton", "press _restoreButton", "screen");

                Assert.Matches(@"screen Store\s+_currencyValue: 0\s+Purchase failed: coins_pack_3\s+PaymentDeclined\s+screen Store\s+_currencyValue: 0\s", output);
                Assert.Matches(@"Ad succeeded\s+screen Store\s+_currencyValue: 100\s", output);
                Assert.Contains("Purchase failed: no_ads", output);
                Assert.DoesNotContain("Buying Success", output);
                Assert.Matches(@"screen Options(\s+\w+: .*)*\s+onFail: NOTHING TO RESTORE", output);
                Assert.DoesNotContain("PURCHASES RESTORED", output);
                Assert.DoesNotContain("Error:", output);
            }
        }
    }
}
