// Stand-in for the Google Play billing plug-in: no store and no payment. Each call is answered a
// second later through GoogleIABManager's events, as the store answers: billing is supported,
// queried products are listed, none is owned unless a test records one with RecordOwned, and
// every purchase fails unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
    public enum GooglePurchaseState { Purchased, Canceled, Refunded }
    public string productId;
    public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
    public string title, price, productId;
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, string> purchaseFailedEvent;

    internal static void BillingSupported() => billingSupportedEvent?.Invoke();
    internal static void Inventory(List<GooglePurchase> owned, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(owned, skus);
    internal static void PurchaseFailed(string productId, string error) => purchaseFailedEvent?.Invoke(productId, error);
}

public static class GoogleIAB
{
    static readonly HashSet<string> owned = new HashSet<string>();

    /// <summary>For tests only: the store reports this product as bought.</summary>
    public static void RecordOwned(string productId) => owned.Add(productId);
    public static void ForgetOwned() => owned.Clear();

    public static void init(string publicKey) => Engine.After(1, GoogleIABManager.BillingSupported);

    public static void queryInventory(string[] skus) => Engine.After(1, () => GoogleIABManager.Inventory(
        skus.Where(owned.Contains).Select(s => new GooglePurchase { productId = s, purchaseState = GooglePurchase.GooglePurchaseState.Purchased }).ToList(),
        skus.Select(s => new GoogleSkuInfo { title = "Remove ads", price = "$0.99", productId = s }).ToList()));

    public static void purchaseProduct(string productId) =>
        Engine.After(1, () => GoogleIABManager.PurchaseFailed(productId, "payment declined"));
}
