using UnityEngine;

/// <summary>
/// One of the eight weapon slots on the profile page. The slot sprite is "WeaponCarryLocked" on a
/// locked slot and "WeaponCarry" on an open one; the logo sprite shows the equipped weapon and is
/// hidden otherwise. The UnlockTip button on the slot (UIProfileBtnEvent) expects the slot sprite
/// as its first child and the logo as its second.
/// </summary>
public class UIProfileEquipedDisplay : MonoBehaviour
{
	private const string LOCKED_SPRITE_NAME = "WeaponCarryLocked";
	private const string OPEN_SPRITE_NAME = "WeaponCarry";

	public UISprite slotSprite;
	public UISprite logoSprite;
	public UILabel nameDisplayLabel;

	/// <summary>
	/// (item, false): the item is equipped here; (null, false): a free slot; (null, true): a
	/// locked slot. A locked slot shows no item.
	/// </summary>
	public void ReadData(GItemInfo info, bool locked)
	{
		if (slotSprite != null)
		{
			slotSprite.spriteName = locked ? LOCKED_SPRITE_NAME : OPEN_SPRITE_NAME;
		}

		bool showItem = !locked && info != null;
		UIStoreWeaponPrefab.SetSprite(logoSprite, showItem ? info.mLogoSpriteName : null);
		if (nameDisplayLabel != null)
		{
			nameDisplayLabel.text = (showItem && info.mNameDisplay != null) ? info.mNameDisplay : string.Empty;
		}
	}
}
