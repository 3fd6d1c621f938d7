// Stand-in for Unibill's Unibiller (billing, not rebuilt): reads the inventory, answers every purchase unpaid.
//
// Inventory: the resource "unibillInventory" (src/Resources/unibillInventory.txt), a plain text file with one
// item per line: "ID NAME" - the id up to the first space, the name is the rest of the line (may hold spaces).
// Blank lines and lines starting with '#' are skipped. Items keep file order (AllPurchasableItems[0] is the first).
//   com.cnr.coins1000 1000 Coins
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState
{
    SUCCESS,
    SUCCESS_WITH_ERRORS,
    CRITICAL_ERROR
}

public class PurchasableItem
{
    public string Id { get; private set; }
    public string name { get; private set; }

    public PurchasableItem(string id, string name)
    {
        Id = id;
        this.name = name;
    }

    public override string ToString()
    {
        return Id;
    }
}

public static class Unibiller
{
#pragma warning disable 67 // no restore or cancel happens here
    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseComplete;
#pragma warning restore 67

    static PurchasableItem[] items;
    static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

    /// <summary>Reads the inventory, then onBillerReady: SUCCESS, or CRITICAL_ERROR when there is no inventory.</summary>
    public static void Initialise()
    {
        items = null;
        UnibillState state = Load().Length > 0 ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR;
        if (onBillerReady != null) onBillerReady(state);
    }

    /// <summary>The inventory in file order (read on first use if Initialise has not run).</summary>
    public static PurchasableItem[] AllPurchasableItems
    {
        get { return Load(); }
    }

    /// <summary>No payment can be taken here: onPurchaseFailed.</summary>
    public static void initiatePurchase(PurchasableItem item)
    {
        Debug.Log("Unibill: no billing service, purchase of " + item + " not paid");
        if (onPurchaseFailed != null) onPurchaseFailed(item);
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        int count;
        return item != null && purchaseCounts.TryGetValue(item.Id, out count) ? count : 0;
    }

    /// <summary>Tests only: the purchase of this item id succeeds (count + 1, then onPurchaseComplete).</summary>
    internal static void CompletePurchaseForTest(string id)
    {
        PurchasableItem item = Array.Find(Load(), i => i.Id == id);
        if (item == null) throw new ArgumentException("No item '" + id + "' in the Unibill inventory");
        purchaseCounts[id] = GetPurchaseCount(item) + 1;
        if (onPurchaseComplete != null) onPurchaseComplete(item);
    }

    /// <summary>Tests only: a new device's biller - no listeners (UnibillDemo never unsubscribes), no purchases.</summary>
    internal static void ResetForTest()
    {
        onBillerReady = null;
        onTransactionsRestored = null;
        onPurchaseCancelled = null;
        onPurchaseFailed = null;
        onPurchaseComplete = null;
        purchaseCounts.Clear();
        items = null;
    }

    static PurchasableItem[] Load()
    {
        if (items != null) return items;
        List<PurchasableItem> list = new List<PurchasableItem>();
        TextAsset asset = Resources.Load("unibillInventory") as TextAsset;
        if (asset != null)
        {
            foreach (string raw in asset.text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int space = line.IndexOf(' ');
                list.Add(space < 0
                    ? new PurchasableItem(line, line)
                    : new PurchasableItem(line.Substring(0, space), line.Substring(space + 1).Trim()));
            }
        }
        items = list.ToArray();
        return items;
    }
}
