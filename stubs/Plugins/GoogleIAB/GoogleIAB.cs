/*
 * Stands in for the Prime31 Android billing plugin (GoogleIAB). Billing answers unpaid: init reports
 * billing supported, an inventory query reports the asked items with no price and no owned
 * purchases, and every purchase and consume fails. Answers arrive on the next frame through
 * GoogleIABManager's events.
 */
using System.Collections.Generic;
using Plugins.Common;

public static class GoogleIAB
{
    /// <summary>
    /// Google Play's response code for "billing unavailable".
    /// </summary>
    private const int BillingUnavailable = 3;

    public static void init(string publicKey)
    {
        StandIn.Later(GoogleIABManager.RaiseBillingSupported);
    }

    public static void queryInventory(string[] skus)
    {
        var purchases = new List<GooglePurchase>();
        var items = new List<GoogleSkuInfo>();
        foreach (var sku in skus ?? new string[0])
        {
            items.Add(new GoogleSkuInfo(sku));
        }
        StandIn.Later(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, items));
    }

    public static void purchaseProduct(string sku, string developerPayload = "")
    {
        StandIn.Log("GoogleIAB", "purchase of " + sku + " refused: no billing here");
        StandIn.Later(() => GoogleIABManager.RaisePurchaseFailed("Billing is unavailable", BillingUnavailable));
    }

    public static void consumeProduct(string sku)
    {
        StandIn.Later(() => GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku));
    }
}
