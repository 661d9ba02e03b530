/*
 * Stand-in for the app store behind Unity IAP. It answers unpaid: a purchase fails through
 * OnPurchaseFailed and no product gets a receipt, and a restore answers false. Only tests set Paid;
 * then a purchase gives the product a receipt and goes through ProcessPurchase.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static bool _paid;

        private readonly IStoreListener _listener;
        private readonly ProductCollection _products;

        internal FakeStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            _listener = listener;

            Product[] products = new Product[definitions.Count];
            for (int i = 0; i < products.Length; i++)
            {
                products[i] = new Product(definitions[i]);
            }

            _products = new ProductCollection(products);
        }

        public static bool Paid
        {
            get { return _paid; }
            set { _paid = value; }
        }

        public ProductCollection products
        {
            get { return _products; }
        }

        public void InitiatePurchase(Product product)
        {
            if (!_paid)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            product.receipt = "{\"Store\":\"FakeStore\",\"Product\":\"" + product.definition.id + "\"}";
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback(false);
        }
    }
}
