/*
 * Stand-in for Unity IAP's Product: a listed product, which has a receipt only once it is paid for.
 */
namespace UnityEngine.Purchasing
{
    public class Product
    {
        private readonly ProductDefinition _definition;
        private readonly ProductMetadata _metadata = new ProductMetadata("$0.99");
        private string _receipt;

        internal Product(ProductDefinition definition)
        {
            _definition = definition;
        }

        public ProductDefinition definition
        {
            get { return _definition; }
        }

        public ProductMetadata metadata
        {
            get { return _metadata; }
        }

        public bool availableToPurchase
        {
            get { return true; }
        }

        public bool hasReceipt
        {
            get { return _receipt != null; }
        }

        public string receipt
        {
            get { return _receipt; }
            internal set { _receipt = value; }
        }
    }
}
