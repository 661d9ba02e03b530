/*
 * Stand-in for Unity IAP's IStoreController: the listed products and the purchase request.
 */
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }
}
