/*
 * Data for a skin item: id, price, unlock level, display name, logo and material names.
 */
using UnityEngine;

public class GSkinItemInfo
{
	public GItemId mId;
	public string mName;
	public GItemPurchaseType mPurchasedType;
	public int mUnlockCLevel;
	public int mPrice;
	public string mNameDisplay;
	public string mLogoSpriteName;
	public bool mIsEnabled;
	public string mHeadMaterialName;
	public string mBodyMaterialName;
	public string mHandMaterialName;
}
