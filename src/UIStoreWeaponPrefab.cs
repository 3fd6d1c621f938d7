using UnityEngine;

/// <summary>
/// One weapon of the store: shows its item in its own labels and sprites, and keeps the item, the
/// item after one upgrade and the weapon name for its Upgrade button (a child with
/// UIStoreBtnEvent).
/// </summary>
public class UIStoreWeaponPrefab : MonoBehaviour
{
	public GItemInfo gItemInfo;
	/// <summary>
	/// Null when the weapon cannot be upgraded any further.
	/// </summary>
	public GItemInfo upgradeGItemInfo;
	public string weaponName;

	public UILabel nameDisplayLabel;
	public UILabel priceLabel;
	/// <summary>
	/// "Coin" or "Gem", as the item is bought.
	/// </summary>
	public UISprite purchaseTypeSprite;
	public UISprite logoSprite;
	public UISprite powerSprite;
	public UISprite clipSprite;
	public UISprite fireRateSprite;
	public UISprite weaponLevelSprite;

	/// <summary>
	/// The store fills in the fields of a new list entry without calling readData, so the entry
	/// shows its item here.
	/// </summary>
	void Start ()
	{
		ShowItem(gItemInfo);
	}

	/// <summary>
	/// Takes the item, its name and its next upgrade (from GrowthManagerKit), and shows the item.
	/// Null clears the entry.
	/// </summary>
	public void readData(GItemInfo info)
	{
		gItemInfo = info;
		if (info != null)
		{
			weaponName = info.mName;
			upgradeGItemInfo = GrowthManagerKit.GetUpgradeItemInfoByName(weaponName);
		}
		else
		{
			weaponName = null;
			upgradeGItemInfo = null;
		}
		ShowItem(info);
	}

	private void ShowItem(GItemInfo info)
	{
		if (nameDisplayLabel != null)
		{
			nameDisplayLabel.text = (info != null && info.mNameDisplay != null) ? info.mNameDisplay : string.Empty;
		}
		if (priceLabel != null)
		{
			priceLabel.text = (info != null) ? info.mPrice.ToString() : string.Empty;
		}
		if (purchaseTypeSprite != null && info != null)
		{
			purchaseTypeSprite.spriteName = (info.mPurchasedType == GItemPurchaseType.GemPurchase) ? "Gem" : "Coin";
		}
		SetSprite(logoSprite, (info != null) ? info.mLogoSpriteName : null);
		SetSprite(powerSprite, (info != null) ? info.mPowerSpriteName : null);
		SetSprite(clipSprite, (info != null) ? info.mClipSpriteName : null);
		SetSprite(fireRateSprite, (info != null) ? info.mFireRateSpriteName : null);
		SetSprite(weaponLevelSprite, (info != null) ? info.mWeaponLevelSpriteName : null);
	}

	/// <summary>
	/// Shows the sprite with that name, or hides it when there is none (the profile's cells too).
	/// </summary>
	public static void SetSprite(UISprite sprite, string spriteName)
	{
		if (sprite == null)
		{
			return;
		}
		if (string.IsNullOrEmpty(spriteName))
		{
			sprite.gameObject.SetActive(false);
		}
		else
		{
			sprite.gameObject.SetActive(true);
			sprite.spriteName = spriteName;
		}
	}
}
