/*
 * Routes a click on a store button to the store director singleton, and the buttonName value set
 * on each object chooses the button's role. Page, skin and tips buttons call the matching
 * UIStoreDirector.mInstance methods. Every purchasable product passes its own enum value to one
 * shared BuyBtnPressed. The upgrade button hands over the weapon data held by its parent, and the
 * back button loads the menu loading scene. Nil and values without a case do nothing.
 */
using UnityEngine;

public class UIStoreBtnEvent : MonoBehaviour 
{
	/// <summary>
	/// Set per button in the inspector; it is the only input OnClick uses to pick an action.
	/// </summary>
	public ButtonName buttonName;
	
	/// <summary>
	/// Unity stores this field by the member's integer value, so inserting or reordering members
	/// changes which action the existing buttons in the scene perform; add new members at the end.
	/// </summary>
	public enum ButtonName
	{
		Nil,
		CoinPage,
		WeaponPage,
		Upgrade,
		CloseUpgradeTips,
		Continue,
		GetCoins,
		Item1,   //small coin
		Item2, 	//big coin
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,		//remove ad
		BackToMenu,

		Item8,
		SkinPage,
		LeftSkin,
		RightSkin,
		SkinSetUnlock,
		SkinCancel,
        ChristmasPack,
        GiftPackSmall,
        GiftPackBig,
        GemItem1,
        GemItem2,
        GemItem3,
        GemItem4,
        GemItem5,
        ItemNoAds,       
        FreeCoins
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Called by NGUI when this object is clicked; the object needs a collider to receive the
	/// event.
	/// </summary>
	void OnClick()
	{
        switch (buttonName) {
        case ButtonName.CoinPage:
            UIStoreDirector.mInstance.CoinPageBtnPressed ();
            break;
        case ButtonName.WeaponPage:
            UIStoreDirector.mInstance.WeaponPageBtnPressed ();
            break;
        case ButtonName.Upgrade:
            // Expects the parent to carry a UIStoreWeaponPrefab; its current and upgraded item
            // info, its weapon name and the parent transform are all passed to the director.
            UIStoreDirector.mInstance.UpgradeBtnPressed (gameObject.transform.parent.GetComponent<UIStoreWeaponPrefab> ().gItemInfo, gameObject.transform.parent.GetComponent<UIStoreWeaponPrefab> ().upgradeGItemInfo, gameObject.transform.parent.GetComponent<UIStoreWeaponPrefab> ().weaponName, gameObject.transform.parent);
            break;
        case ButtonName.CloseUpgradeTips:
            UIStoreDirector.mInstance.CloseUpgradeTipsBtnPressed ();
            break;
        case ButtonName.Continue:
            UIStoreDirector.mInstance.ContinueBtnPressed ();
            break;
        case ButtonName.GetCoins:
            UIStoreDirector.mInstance.GetCoinsBtnPressed ();
            break;
        case ButtonName.Item1:
            // Each product case forwards its own value, so one director method serves every
            // product and tells them apart by that value.
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.Item1);
            break;
        case ButtonName.Item2:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.Item2);
            break;
        case ButtonName.Item3:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.Item3);
            break;
        case ButtonName.Item4:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.Item4);
            break;
        case ButtonName.Item5:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.Item5);
            break;
        case ButtonName.Item6:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.Item6);
            break;
        case ButtonName.Item7:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.Item7);
            break;
        case ButtonName.Item8:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.Item8);
            break;
        case ButtonName.ChristmasPack:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.ChristmasPack);
            break;
        case ButtonName.GiftPackSmall:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.GiftPackSmall);
            break;
        case ButtonName.GiftPackBig:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.GiftPackBig);
            break;
        case ButtonName.GemItem1:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.GemItem1);
            break;
        case ButtonName.GemItem2:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.GemItem2);
            break;
        case ButtonName.GemItem3:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.GemItem3);
            break;
        case ButtonName.GemItem4:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.GemItem4);
            break;
        case ButtonName.GemItem5:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.GemItem5);
            break;
        case ButtonName.ItemNoAds:
            UIStoreDirector.mInstance.BuyBtnPressed (ButtonName.ItemNoAds);
            break;
        case ButtonName.BackToMenu:
            // Loads the scene by name, so that scene must be listed in the build settings.
            Application.LoadLevel ("LoadingToMenu");
            break;
        case ButtonName.SkinPage:
            UIStoreDirector.mInstance.SkinPageBtnPressed ();
            break;
        case ButtonName.LeftSkin:
            UIStoreDirector.mInstance.LeftSkinBtnPressed ();
            break;
        case ButtonName.RightSkin:
            UIStoreDirector.mInstance.RightSkinBtnPressed ();
            break;
        case ButtonName.SkinSetUnlock:
            UIStoreDirector.mInstance.SkinSetUnlockBtnPressed ();
            break;
        case ButtonName.SkinCancel:
            UIStoreDirector.mInstance.SkinCancelBtnPressed ();
            break;
        case ButtonName.FreeCoins:
				Debug.Log("adsfdasdfdasdfasfsadfasdfa");
                break;
        // Nil and any value without a case fall through to no action.
        default:
            break;
        }
	}
}
