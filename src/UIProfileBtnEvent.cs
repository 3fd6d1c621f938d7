/*
 * Sends a click on a profile-screen button to the matching UIProfileDirector action, chosen by the
 * ButtonName set on each button. Most cases make a single call to the director, BackToMenu loads a
 * scene instead, and UnlockTip first checks the state of the button's children. Sharing goes
 * through the director's GenFacebookEvent and GenTwitterEvent. The Facebook and Twitter components
 * listen for the director's OnFacebook and OnTwitter events.
 */
using UnityEngine;
using Prime31;
public class UIProfileBtnEvent : MonoBehaviour {
	
	/// <summary>
	/// Unity stores enum fields as their integer values, and every member after Nil is numbered by
	/// position. Inserting or reordering members would therefore change which action
	/// already-configured buttons perform, so new members should be added at the end.
	/// </summary>
	public enum ButtonName
	{        
		Nil = 0,
		SkinPage,
		EquipmentPage,
		GrowthInfoPage,
		LeftSkin,
		RightSkin,
		SetSkin,
        BackToMenu,
        UnlockTip,
        UnlockAWindow,
        CancelTip,     
		FaceBook,
		Twitter,
        CloseRewardTip,
        ExportSkin,
        UploadSkin,
        CloseWebView,
		LeftArmor,
		RightArmor,
		ArmorPage,
		LeftArmorTime,
		RightArmorTime,
		BuyArmorTime,
		SelectArmor,
    }
	
	/// <summary>
	/// The default Nil has no case of its own, so a button left unassigned falls to the default
	/// branch and does nothing.
	/// </summary>
	public ButtonName buttonName = ButtonName.Nil;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Branches on the value of buttonName, so the order of the cases does not matter, and each
	/// assigned value reaches exactly one action.
	/// </summary>
	void OnClick()
    {
        switch (buttonName)
        {
           	case ButtonName.SkinPage:           
                UIProfileDirector.mInstance.SkinPageBtnPressed();
                break;

            case ButtonName.EquipmentPage:
                UIProfileDirector.mInstance.EquipmentPageBtnPressed();
                break;

            case ButtonName.GrowthInfoPage:
                UIProfileDirector.mInstance.GrowthInfoPageBtnPressed();
                break;

            case ButtonName.LeftSkin:
                UIProfileDirector.mInstance.LeftSkinBtnPressed();
                break;

            case ButtonName.RightSkin:
                UIProfileDirector.mInstance.RightSkinBtnPressed();
                break;

            case ButtonName.SetSkin:
                UIProfileDirector.mInstance.SetSkinBtnPressed();
                break;

            case ButtonName.BackToMenu:
                // Leaves the profile scene by loading a scene by name. That scene must be included
                // in the build for this to work.
                Application.LoadLevel("LoadingToMenu");
                break;

            case ButtonName.UnlockTip:
            	// The button needs at least two children for GetChild(1) to succeed. The tip opens
            	// only when child 1 is inactive and child 0's sprite is named "WeaponCarryLocked".
            	if(!gameObject.transform.GetChild(1).gameObject.activeSelf 
				&& gameObject.transform.GetChild(0).gameObject.GetComponent<UISprite>().spriteName == "WeaponCarryLocked")
                	UIProfileDirector.mInstance.UnlockTipBtnPressed();
                break;

            case ButtonName.UnlockAWindow:
                UIProfileDirector.mInstance.UnlockAWindowBtnPressed();
                break;
            
			case ButtonName.CancelTip:
                UIProfileDirector.mInstance.CancelTipBtnPressed();
                break;


			// These two cases ask the director to start sharing rather than calling the social
			// components directly.
			case ButtonName.FaceBook:
				UIProfileDirector.mInstance.GenFacebookEvent();
				break;
			case ButtonName.Twitter:
				UIProfileDirector.mInstance.GenTwitterEvent();
				break;

			case ButtonName.CloseRewardTip:
				UIProfileDirector.mInstance.CloseRewardTipPressed();
                break;
			
			case ButtonName.ExportSkin:
				UIProfileDirector.mInstance.ExportSkinBtnPressed();
				break;
			
			case ButtonName.UploadSkin:
				UIProfileDirector.mInstance.UploadSkinBtnPressed();
				break;
			
			case ButtonName.CloseWebView:
				UIProfileDirector.mInstance.CloseWebViewBtnPressed();
				break;
			case ButtonName.LeftArmor:           
                UIProfileDirector.mInstance.LeftArmorBtnPressed();
                break;
            case ButtonName.RightArmor:           
                UIProfileDirector.mInstance.RightArmorBtnPressed();
                break;
			case ButtonName.ArmorPage:           
                UIProfileDirector.mInstance.ArmorPageBtnPressed();
                break;
			case ButtonName.BuyArmorTime:           
                UIProfileDirector.mInstance.BuyArmorTimeBtnPressed();
                break;
			case ButtonName.LeftArmorTime:           
                UIProfileDirector.mInstance.LeftArmorTimeBtnPressed();
                break;
			case ButtonName.RightArmorTime:           
                UIProfileDirector.mInstance.RightArmorTimeBtnPressed();
                break;
			case ButtonName.SelectArmor:           
                UIProfileDirector.mInstance.SelectArmorBtnPressed();
                break;
            // Covers Nil and any value that has no case, and does nothing.
            default:
                break;
        }
    }
	
	
}
