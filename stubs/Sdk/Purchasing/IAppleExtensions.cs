/*
 * Stand-in for Unity IAP's IAppleExtensions: the restore of earlier purchases.
 */
using System;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }
}
