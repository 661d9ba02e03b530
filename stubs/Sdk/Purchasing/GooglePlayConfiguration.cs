/*
 * Stand-in for Unity IAP's Google Play configuration: the key matters only to a real store, so it
 * is not kept.
 */
namespace UnityEngine.Purchasing
{
    internal class GooglePlayConfiguration : IGooglePlayConfiguration
    {
        public void SetPublicKey(string key)
        {
        }
    }
}
