// Stand-in for Prime31's Google In-App Billing plug-in for Android. Billing answers unpaid: the inventory holds no
// purchases and a purchase fails. Only a test's own call (TestRecordPurchase, TestRecordOwned) records one as paid.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string productId;
}

public static class GoogleIAB
{
    // What the game asked for: "queryInventory a,b", "purchaseProduct x", "consumeProduct x".
    public static List<string> Calls = new List<string>();
    // Products bought and not consumed (the inventory's purchases), read-only; products paid for whose purchase is to come.
    static List<string> owned = new List<string>();
    static List<string> paid = new List<string>();
    public static IReadOnlyList<string> Owned { get { return owned; } }
    // When set, inventory queries fail with this error.
    public static string TestQueryError;

    public static void queryInventory(string[] skus)
    {
        Calls.Add("queryInventory " + (skus == null ? string.Empty : string.Join(",", skus)));
        if (TestQueryError != null)
        {
            GoogleIABManager.queryInventoryFailedEvent?.Invoke(TestQueryError);
            return;
        }
        List<GooglePurchase> purchases = new List<GooglePurchase>();
        foreach (string id in owned)
            purchases.Add(new GooglePurchase { productId = id });
        List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
        if (skus != null)
            foreach (string id in skus)
                skuInfos.Add(new GoogleSkuInfo { productId = id });
        GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, skuInfos);
    }

    public static void purchaseProduct(string sku)
    {
        Calls.Add("purchaseProduct " + sku);
        if (owned.Contains(sku))
            GoogleIABManager.purchaseFailedEvent?.Invoke("Item Already Owned", 7);
        else if (!paid.Remove(sku))
            GoogleIABManager.purchaseFailedEvent?.Invoke("User cancelled: not paid", 1);
        else
        {
            owned.Add(sku);
            GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
        }
    }

    public static void consumeProduct(string sku)
    {
        Calls.Add("consumeProduct " + sku);
        if (owned.Remove(sku))
            GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
        else
            GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned");
    }

    // Test only: the player pays for the next purchase of productId, which then succeeds (and is owned until consumed).
    public static void TestRecordPurchase(string productId)
    {
        paid.Add(productId);
    }

    // Test only: the store already holds a paid, unconsumed purchase of productId (as from an earlier purchase).
    public static void TestRecordOwned(string productId)
    {
        owned.Add(productId);
    }
}

public static class GoogleIABManager
{
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent;
    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static Action<string> queryInventoryFailedEvent;
    public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static Action<GooglePurchase> purchaseSucceededEvent;
    public static Action<string> consumePurchaseFailedEvent;
    public static Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static Action<string, int> purchaseFailedEvent;
}
