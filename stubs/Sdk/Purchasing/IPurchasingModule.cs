/*
 * Stand-in for Unity IAP's IPurchasingModule: a store module given to the configuration builder.
 */
namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }
}
