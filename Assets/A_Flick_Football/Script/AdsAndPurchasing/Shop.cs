/*
 * Declares an empty internal class with no members, fields or behavior.
 */
using UnityEngine;
using UnityEngine.Purchasing;


namespace Assets.A_Flick_Football.Script.AdsAndPurchasing
{
    class Shop
    {
    }
}
