/*
 * Stand-in for Unity IAP's IExtensionProvider: hands out the store's platform extensions.
 */
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }
}
