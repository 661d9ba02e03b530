/*
 * Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security). The game only names
 * the namespace and validates no receipt, so this empty type is here just to make it exist.
 */
namespace UnityEngine.Purchasing.Security
{
    internal static class CrossPlatformValidator
    {
    }
}
