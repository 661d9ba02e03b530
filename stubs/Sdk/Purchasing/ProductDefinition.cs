/*
 * Stand-in for Unity IAP's ProductDefinition: a product's id.
 */
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        private readonly string _id;

        public ProductDefinition(string id)
        {
            _id = id;
        }

        public string id
        {
            get { return _id; }
        }
    }
}
