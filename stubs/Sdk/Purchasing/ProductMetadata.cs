/*
 * Stand-in for Unity IAP's ProductMetadata: the price text the store shows.
 */
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        private readonly string _localizedPriceString;

        public ProductMetadata(string localizedPriceString)
        {
            _localizedPriceString = localizedPriceString;
        }

        public string localizedPriceString
        {
            get { return _localizedPriceString; }
        }
    }
}
