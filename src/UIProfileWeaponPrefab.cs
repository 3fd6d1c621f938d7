using UnityEngine;

/// <summary>
/// One owned weapon on the profile page: shows its item in its own labels and sprites.
/// </summary>
public class UIProfileWeaponPrefab : MonoBehaviour
{
	public GItemInfo gItemInfo;

	public UILabel nameDisplayLabel;
	public UISprite logoSprite;
	public UISprite weaponLevelSprite;
	/// <summary>
	/// Shown only while the weapon is equipped.
	/// </summary>
	public UISprite equippedSprite;

	/// <summary>
	/// The profile page sets gItemInfo on a new entry without calling ReadData, so the entry shows
	/// its item here.
	/// </summary>
	void Start ()
	{
		ShowItem(gItemInfo);
	}

	/// <summary>
	/// Takes the item and shows it; null clears the entry.
	/// </summary>
	public void ReadData(GItemInfo info)
	{
		gItemInfo = info;
		ShowItem(info);
	}

	private void ShowItem(GItemInfo info)
	{
		if (nameDisplayLabel != null)
		{
			nameDisplayLabel.text = (info != null && info.mNameDisplay != null) ? info.mNameDisplay : string.Empty;
		}
		UIStoreWeaponPrefab.SetSprite(logoSprite, (info != null) ? info.mLogoSpriteName : null);
		UIStoreWeaponPrefab.SetSprite(weaponLevelSprite, (info != null) ? info.mWeaponLevelSpriteName : null);
		if (equippedSprite != null)
		{
			equippedSprite.gameObject.SetActive(info != null && info.mIsEquipped);
		}
	}
}
