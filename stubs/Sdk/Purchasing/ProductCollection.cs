/*
 * Stand-in for Unity IAP's ProductCollection: the store's products, all of them or one by id.
 */
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        private readonly Product[] _all;

        internal ProductCollection(Product[] all)
        {
            _all = all;
        }

        public Product[] all
        {
            get { return _all; }
        }

        public Product WithID(string id)
        {
            foreach (Product product in _all)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }

            return null;
        }
    }
}
