/*
 * Stand-in for Unity IAP's UnityPurchasing: initialization always succeeds at once and hands the
 * listener a FakeStore listing the builder's products.
 */
namespace UnityEngine.Purchasing
{
    public abstract class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            FakeStore store = new FakeStore(listener, builder.Products);
            listener.OnInitialized(store, store);
        }
    }
}
