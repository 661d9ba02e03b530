/*
 * Stand-in for Unity IAP's StandardPurchasingModule: the one store module, which carries nothing.
 */
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule _instance;

        public static StandardPurchasingModule Instance()
        {
            if (_instance == null)
            {
                _instance = new StandardPurchasingModule();
            }

            return _instance;
        }
    }
}
