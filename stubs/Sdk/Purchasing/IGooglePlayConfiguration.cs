/*
 * Stand-in for Unity IAP's IGooglePlayConfiguration: takes the store's public key.
 */
namespace UnityEngine.Purchasing
{
    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }
}
