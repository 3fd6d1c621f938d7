using UnityEngine;

/// <summary>
/// CoinsPurchase is the default of an item whose type is not set.
/// </summary>
public enum GItemPurchaseType
{
    CoinsPurchase = 0,
    GemPurchase
}
