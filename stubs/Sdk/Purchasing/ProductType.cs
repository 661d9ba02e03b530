/*
 * Stand-in for Unity IAP's ProductType: whether a product is used up or kept.
 */
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable = 0,
        NonConsumable = 1
    }
}
