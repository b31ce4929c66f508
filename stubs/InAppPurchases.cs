// Stand-in for the in-app purchase plug-ins (billing, not rebuilt): twelve SKUs; every purchase
// answers unpaid (PurchaseFailed) and a restore restores nothing. Only a test's own call to a
// listener's PurchaseSuccessful stands for a paid purchase. Not the plug-ins' code.
using System.Linq;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseFailed(string id);
}

public class GSSInAppPurchases
{
    public class SKU { public string ID; }

    public static readonly GSSInAppPurchases instance = new GSSInAppPurchases();
    public readonly SKU[] SKUS = Enumerable.Range(0, 12).Select(i => new SKU { ID = "sku_" + i }).ToArray();

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("Billing: " + id + " not paid");
        listener.PurchaseFailed(id);
    }

    public static void restorePurchases(IGSSInAppPurchases listener) => Debug.Log("Billing: nothing to restore");
}

public class PELDERIXInAppPurchases : GSSInAppPurchases { }
