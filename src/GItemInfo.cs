/*
 * Data for an item: a four-part id with its text form, plus price, unlock level, weapon level,
 * display sprites, equip state, auto-unlock settings and discount fields, set by code elsewhere.
 */
using UnityEngine;

public class GItemId
{
	public int mId_1;
	public int mId_2;
	public int mId_3;
	public int mId_x;
	
	public GItemId(int i_1, int i_2, int i_3, int i_x)
	{
		mId_1 = i_1;
		mId_2 = i_2;
		mId_3 = i_3;
		mId_x = i_x;
	}
	
	/// <summary>
	/// Writes only the first three ids and leaves out mId_x, so ids (2,5,7,9) give "(2,5,7)". The
	/// char '(' joined to a string gives a string, not a sum.
	/// </summary>
	public string ParseToString()
	{
		return '('+mId_1.ToString()+','+mId_2.ToString()+','+mId_3.ToString()+')';
	}
	
}

public class GItemInfo
{
	public string mName;
	public GItemId mId;
	public GItemPurchaseType mPurchasedType;
	
	public int mUnlockCLevel;
	public int mCurWeaponLevel;
	public int mMaxWeaponLevel;
	
	public int mPrice;
	public string mNameDisplay;
	public string mLogoSpriteName;
	public string mPowerSpriteName;
	public string mClipSpriteName;
	public string mFireRateSpriteName;
	public string mWeaponLevelSpriteName;
	
	public bool mCanUpgrade;
	public bool mIsEnabled;
	public bool mIsEquipped;
	
	public bool mCanBeAutoUnlocked;
	public int mAutoUnlockLevel = 1;
	
	/// <summary>
	/// Defaults to 100 unless code elsewhere sets it.
	/// </summary>
	public int offRate = 100;
	public string offRateDescription = string.Empty;
}
