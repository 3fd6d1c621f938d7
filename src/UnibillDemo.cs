/*
 * Handles in-app purchases for the store. Start checks that the purchasable inventory resource
 * exists. It then attaches handlers to the static Unibiller events and initialises billing. When a
 * purchase completes, the handler switches on the product id to credit coins, gift boxes or gems,
 * or to remove ads. It then refreshes the matching UIStoreDirector label or button and plays a
 * clip from coinClips. The cancel and failure handlers only log.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Unibill/UnibillDemo")]
public class UnibillDemo : MonoBehaviour {
    #region Audio

    /// <summary>
    /// Indexed at 0 for coin packs, at 3 for gift boxes and the Christmas pack, and at 4 for gems,
    /// so the array needs at least five entries.
    /// </summary>
    public AudioClip[] coinClips;

    #endregion

    private static Dictionary<string, int> sa;

    /// <summary>
    /// If the inventory resource fails to load, the object is deactivated and the method returns
    /// before any handler is attached or Initialise runs, so no purchase callbacks reach this
    /// component.
    /// </summary>
    void Start () {
        if (Resources.Load ("unibillInventory") == null)
        {
            Debug.LogError("You must define your purchasable inventory within the inventory editor!");
            gameObject.SetActive(false);
            return;
        }
			
			// hook up to the events
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseComplete += onPurchased;
		
			// kick unibill
		Unibiller.Initialise();
	}
	
    private void onBillerReady (UnibillState state)
    {
        Debug.Log ("onBillerReady:" + state);
    }
	
    /// <summary>
    /// The success flag is not read; the same message is logged either way.
    /// </summary>
    private void onTransactionsRestored (bool success)
    {
        Debug.Log("Transactions restored.");
    }
	
    /// <summary>
    /// Each coin case adds the amount written in its id and plays clip 0; for example,
    /// com.cnr.coins2100 adds 2100 coins. The gift box and gem cases rewrite their store label as
    /// "x " followed by the new total.
    /// </summary>
    private void onPurchased(PurchasableItem item)
    {
        Debug.Log("Purchase OK: " + item.Id);
        Debug.Log (string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));
        switch (item.Id) 
        {
            case "com.cnr.coins1000":
                UserDataKit.AddCoins(1000);
                audio.PlayOneShot(coinClips[0]);
                break;
            case "com.cnr.coins2100":
                UserDataKit.AddCoins(2100);
                audio.PlayOneShot(coinClips[0]);
                break;
            case "com.cnr.coins3150":
                UserDataKit.AddCoins(3150);
                audio.PlayOneShot(coinClips[0]);
                break;
            case "com.cnr.coins5300":
                UserDataKit.AddCoins(5300);
                audio.PlayOneShot(coinClips[0]);
                break;
            case "com.cnr.coins11000":
                UserDataKit.AddCoins(11000);
                audio.PlayOneShot(coinClips[0]);
                break;
            case "com.cnr.coins22400":
                UserDataKit.AddCoins(22400);
                audio.PlayOneShot(coinClips[0]);
                break;
            case "com.cnr.coins57600":
                UserDataKit.AddCoins(57600);
                audio.PlayOneShot(coinClips[0]);
                break;
            case "com.cnr.coins118000":
                UserDataKit.AddCoins(118000);
                audio.PlayOneShot(coinClips[0]);
                break;
            // Grants 2000 coins and 3 gift boxes, refreshes the gift box label, and disables the
            // pack's buy button.
            case "com.cnr.christmaspack":
                GrowthManagerKit.VerifyForChristmasPackPurchase();
                GrowthManagerKit.AddCoins(2000);
                GrowthManagerKit.AddGiftBox(3);
                UIStoreDirector.mInstance.giftBoxNumLabel.text = "x " + GrowthManagerKit.GetCurGiftBoxTotal().ToString();
                UIStoreDirector.mInstance.santaPackBuyBtn.GetComponent<UIImageButton>().isEnabled = false;
                audio.PlayOneShot(coinClips[3]);
                break;
            case "com.cnr.giftboxpacksmall":
                GrowthManagerKit.AddGiftBox(3);
                UIStoreDirector.mInstance.giftBoxNumLabel.text = "x " + GrowthManagerKit.GetCurGiftBoxTotal().ToString();
                audio.PlayOneShot(coinClips[3]);
                break;
            case "com.cnr.giftboxpackbig":
                GrowthManagerKit.AddGiftBox(10);
                UIStoreDirector.mInstance.giftBoxNumLabel.text = "x " + GrowthManagerKit.GetCurGiftBoxTotal().ToString();
                audio.PlayOneShot(coinClips[3]);
                break;
            case "com.cnr.gems15":
                GrowthManagerKit.AddGems(15);
                UIStoreDirector.mInstance.gemNumLabel.text = "x " + GrowthManagerKit.GetGems().ToString();
                audio.PlayOneShot(coinClips[4]);
                break;
            case "com.cnr.gems30":
                GrowthManagerKit.AddGems(30);
                UIStoreDirector.mInstance.gemNumLabel.text = "x " + GrowthManagerKit.GetGems().ToString();
                audio.PlayOneShot(coinClips[4]);
                break;
            case "com.cnr.gems80":
                GrowthManagerKit.AddGems(80);
                UIStoreDirector.mInstance.gemNumLabel.text = "x " + GrowthManagerKit.GetGems().ToString();
                audio.PlayOneShot(coinClips[4]);
                break;
            case "com.cnr.gems165":
                GrowthManagerKit.AddGems(165);
                UIStoreDirector.mInstance.gemNumLabel.text = "x " + GrowthManagerKit.GetGems().ToString();
                audio.PlayOneShot(coinClips[4]);
                break;
            case "com.cnr.gems330":
                GrowthManagerKit.AddGems(330);
                UIStoreDirector.mInstance.gemNumLabel.text = "x " + GrowthManagerKit.GetGems().ToString();
                audio.PlayOneShot(coinClips[4]);
                break;
            // Ad removal only disables its buy button and plays no sound.
            case "com.cnr.removeads":
                UserDataController.RemoveAds();
                UIStoreDirector.mInstance.noAdsPackBuyBtn.GetComponent<UIImageButton>().isEnabled = false;
                break;
            // Unknown ids grant nothing but still reach the success status below.
            default:
                break;
        }
        // Every case, including default, reaches this line, so UIStoreDirector.mInstance must
        // exist whenever a purchase completes.
        UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Successful;
    }
	
    /// <summary>
    /// Cancel and failure only log and leave purchaseStaus unchanged.
    /// </summary>
    private void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
    }
	
    private void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
    }
	
    public void Update()
    {
    }
}
