/*
 * Stand-in for Unity IAP's ConfigurationBuilder: collects the product definitions the store will list.
 */
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> _products = new List<ProductDefinition>();
        private readonly GooglePlayConfiguration _googlePlayConfiguration = new GooglePlayConfiguration();

        private ConfigurationBuilder()
        {
        }

        internal List<ProductDefinition> Products
        {
            get { return _products; }
        }

        /// <summary>
        /// The modules are ignored here, unlike Unity IAP.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>()
        {
            return (T)(object)_googlePlayConfiguration;
        }

        /// <summary>
        /// The type is dropped, unlike Unity IAP, which keeps it.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            _products.Add(new ProductDefinition(id));
            return this;
        }
    }
}
