/*
 * Stand-in for Unity IAP's PurchaseFailureReason: why a purchase failed.
 */
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }
}
