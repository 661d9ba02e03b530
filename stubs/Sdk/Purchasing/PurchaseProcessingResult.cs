/*
 * Stand-in for Unity IAP's PurchaseProcessingResult: what the game answers to a processed purchase.
 */
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete
    }
}
