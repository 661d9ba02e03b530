/*
 * Stand-in for Unity IAP's PurchaseEventArgs: the product a processed purchase is for.
 */
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        private readonly Product _purchasedProduct;

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            _purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct
        {
            get { return _purchasedProduct; }
        }
    }
}
