/*
 * Drives the in-game store screen with three pages (coins, weapons and skins), switching which
 * panels are active and which page button shows its selected sprite. Start loads weapon and skin
 * data from GrowthManagerKit, builds one list cell per weapon, caches scene objects by name, and
 * then hides every page except weapons. Weapon upgrades go through a confirmation dialog:
 * UpgradeBtnPressed fills it and slides two tip windows in, ContinueBtnPressed spends the
 * currency, and CloseUpgradeTipsBtnPressed slides the windows back out. Skins are browsed by
 * index, shown by swapping materials on the role model, and unlocked or equipped through
 * GrowthManagerKit. Real-money buttons map to entries of Unibiller's purchasable item list.
 */
using UnityEngine;

public class UIStoreDirector : MonoBehaviour
{
	/// <summary>
	/// Fixed skin count. It sizes both material arrays and sets the wrap range of the left and
	/// right skin buttons (0 to 27). The skin list from GrowthManagerKit is indexed with the same
	/// ids, so it has to hold at least this many entries.
	/// </summary>
	private const int skinNum = 28;
	
	//--------------skin-------------
	public Material[] hatSkin = new Material[skinNum];
	public Material[] bodySkin = new Material[skinNum];
	//-------------------------------
	
	public UILabel giftBoxNumLabel;
	public UILabel gemNumLabel;
	
	public GameObject weaponPrefab;
	public Transform weaponObjParent;
	
	/// <summary>
	/// Current-level and next-level info for each weapon. GetWeaponData fills both arrays in
	/// parallel, so index i of each array belongs to the same weapon name.
	/// </summary>
	public GItemInfo[] gItemInfo;
	public GItemInfo[] upgradeGItemInfo;
	/// <summary>
	/// Preview cells inside the upgrade dialog. weaponObjCur shows the current level and also
	/// carries the name and info that ContinueBtnPressed reads back; weaponObjAfter shows the
	/// upgraded level.
	/// </summary>
	public GameObject weaponObjCur;
	public GameObject weaponObjAfter;
	/// <summary>
	/// The list cell whose upgrade button opened the dialog. UpgradeBtnPressed sets it so that
	/// ContinueBtnPressed can refresh that cell after a successful upgrade.
	/// </summary>
	public Transform weaponPrefabTransform;
	
	public GameObject scrollViewCamera;
	public GameObject coinScrollViewCamera;
	
	/// <summary>
	/// Scene objects looked up by name in Start. Each stays null if no matching active object is
	/// found, which is why most uses below are null-checked.
	/// </summary>
	private GameObject cionPanel;
	private GameObject weaponPanel;
	private GameObject scrollView;
	private GameObject upgradeTipsPanel;
	private GameObject cionScrollView;
	
	private GameObject coinPageBtn;
	private GameObject weaponPageBtn;
	private GameObject skinPageBtn;
	
	private GameObject tipsLabel;
	private GameObject tipsPriceLabel;
	private GameObject getCoinsBtn;
	private GameObject cancelBtn;
	private GameObject continueBtn;
	
	private GameObject tipsWindowTop;
	private GameObject tipsWindowBottom;
	
	private GameObject toolPanelBg;

	private GameObject skinPanel;
	
	/// <summary>
	/// Vertical offset that the tip windows slide to when a dialog is shown; Awake sets it from the
	/// screen height.
	/// </summary>
	private float deltaScreenHeight;


	public UILabel weaponGetCoinsLabel;
	//皮肤属性变量
    private string[] weaponNameList;
	private string[] skinNameList;
	public GSkinItemInfo[] gSkinItemInfo;
	
	/// <summary>
	/// curSkinId is the skin being browsed and skinUsingId the one equipped; when they match, the
	/// set/unlock button is disabled and reads Equipped. oldCurSkinId keeps the browsed id across a
	/// GetSkinData reload, because that reload resets curSkinId.
	/// </summary>
	private GSkinItemInfo curSkinInfo;
	private int curSkinId;
	private int skinUsingId;
	private int oldCurSkinId;
	
	//------------iab-----------
	#region Enums
	 public enum PurchaseStaus
	{
	    Nil,
	    Processing,
	    Successful,
	    Failed,
	}
	#endregion	
	

	
	/// <summary>
	/// Set to Processing when BuyBtnPressed starts a purchase.
	/// </summary>
	public PurchaseStaus purchaseStaus;
	
	public string purchaseError;
	#region Member Variables
	
	//--------------------------------皮肤-------------
    public GameObject hat;
	public GameObject body1;
	public GameObject body2;
	public GameObject body3;
	public GameObject body4;
	public GameObject body5;
	public GameObject body6;
	
	public GameObject roleModel;
	
	public UILabel skinDisNameLabel;
	public UILabel skinPriceLabel;
	public UILabel skinSetUnlockLabel;
	public GameObject skinLockSprite;
	public UIImageButton setUnlockBtn;
	public GameObject skinTipPanel;
	public UILabel skinTipLabel;
	public UISprite skinPriceCoin;
	
	public UILabel skinGetCoinsLabel;
	//--------------------------------
	
	public GameObject santaPackBuyBtn;
	public GameObject noAdsPackBuyBtn;
	
	/// <summary>
	/// Cached copy of Unibiller's purchasable items, read at the end of Start. BuyBtnPressed
	/// indexes it by fixed position.
	/// </summary>
	private PurchasableItem[] items;
	#endregion    // Member
	public static UIStoreDirector mInstance;	
	#region Main Methods
	void Awake()
	{
		// Static handle to the store. OnDestroy clears it only if it still points at this
		// instance.
		mInstance = this;
		// This is 3/64 of the screen height. For example, a 640-pixel-high screen gives 30, so the
		// tip windows slide to y = 30 and y = -30.
		deltaScreenHeight = Screen.height * 3f / 64f;
	}
	
	void Start()
	{	
		
		// Data must be loaded before SetSkinData runs, because SetSkinData indexes gSkinItemInfo
		// with the curSkinId that GetSkinData chose.
		GetWeaponData();
		GetSkinData();
		SetSkinData();
		
		giftBoxNumLabel.text = "x " + GrowthManagerKit.GetCurGiftBoxTotal();		
		gemNumLabel.text = "x " + GrowthManagerKit.GetGems();	
		
		// Pack buttons are greyed out when the player already holds that purchase; otherwise they
		// stay enabled and only a log line is written.
		if(GrowthManagerKit.HasBuyTheChristmasPack() == true)
		{
			Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<HasBuyTheChristmasPack: Yes");
			this.santaPackBuyBtn.gameObject.GetComponent<UIImageButton>().isEnabled = false;
		}
		else{
			Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<HasBuyTheChristmasPack: No");
		}
		
		if(UserDataController.isAdsRemoved() == true)
		{
			Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<isAdsRemoved: Yes");
			this.noAdsPackBuyBtn.gameObject.GetComponent<UIImageButton>().isEnabled = false;
		}
		else{
			Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<isAdsRemoved: No");
		}
		
		//////////////////////////////////////////////////
		//get gameobject
		cionScrollView = GameObject.Find ("View UI(Coins)");
		cionPanel = GameObject.Find ("Panel(Coins)");
		weaponPanel = GameObject.Find ("Panel(Weapon)");
		scrollView = GameObject.Find ("View UI");
		upgradeTipsPanel = GameObject.Find ("Panel(UpgradeTips)");
		
		coinPageBtn = GameObject.Find ("Image Button(CoinPage)");
		weaponPageBtn = GameObject.Find ("Image Button(WeaponPage)");
		skinPageBtn = GameObject.Find ("Image Button(SkinPage)");
		
		tipsLabel = GameObject.Find("Label(Tips)");
		tipsPriceLabel = GameObject.Find("Label(TipsPrice)");
		getCoinsBtn = GameObject.Find("Image Button(GetCoins)");
		cancelBtn = GameObject.Find("Image Button(Cancel)");		
		continueBtn = GameObject.Find ("Image Button(Continue)");
		
		tipsWindowTop = GameObject.Find("Panel(TipsWindowTop)");
		tipsWindowBottom = GameObject.Find("Panel(TipsWindowBottom)");
		
		toolPanelBg = GameObject.Find("Sprite (ToolBlackStrip)");
		
		skinPanel = GameObject.Find("Panel(Skin)");
		//////////////////////////////////////////////////
		
		//set gameobject
		if(tipsWindowTop != null)
		{
			// Parks the two tip windows apart from the centre, at y = 2.4 and y = -2.4.
			// UpgradeBtnPressed and the skin tip later slide them to ±deltaScreenHeight.
			tipsWindowTop.transform.position = new Vector3(0, 2.4f, 0);
		}
		if(tipsWindowBottom != null)
		{
			tipsWindowBottom.transform.position = new Vector3(0, -2.4f, 0);
		}
		
		// The weapon page is the starting page. Only its button gets the selected (_S) sprite, and
		// the coin, upgrade and skin panels start hidden.
		if(weaponPageBtn != null)
		{
			weaponPageBtn.GetComponent<UIImageButton>().normalSprite = "WeaponPageBtn_S";
    		weaponPageBtn.GetComponentInChildren<UISprite>().spriteName = "WeaponPageBtn_S";
		}
		if(cionScrollView != null)
		{
			cionScrollView.SetActive(false);
		}
		
		if(cionPanel != null)
		{
			cionPanel.SetActive(false);
		}
		
		if(upgradeTipsPanel != null)
		{
			upgradeTipsPanel.SetActive(false);
		}
		
		if(skinPanel != null)
		{
			skinPanel.SetActive(false);
		}

		ScrollViewReposition();
		
		// This must be set before BuyBtnPressed runs. The order of this list fixes which product
		// each store button buys.
		items = Unibiller.AllPurchasableItems;
	}
	
	/*
	 * Clean up singleton on destruction.
	 */
	void OnDestroy()
	{
		if (UIStoreDirector.mInstance == this)
		{
			UIStoreDirector.mInstance = null;
		}
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// Shows the coin page. Each page method hides the other pages and swaps the three tab sprites
	/// so that only the active tab uses its _S variant.
	/// </summary>
	public void CoinPageBtnPressed()
	{
		if(cionScrollView != null)
		{
			cionScrollView.SetActive(true);
    	}
		if(cionPanel != null)
		{
			cionPanel.SetActive(true);
		}
		if(weaponPanel != null)
		{
			// Deactivates every child of the weapon panel, then reactivates only the panel root,
			// so the panel stays active while its contents are hidden. WeaponPageBtnPressed and
			// CloseUpgradeTipsBtnPressed bring the children back with SetActiveRecursively(true).
			weaponPanel.SetActiveRecursively(false);
			weaponPanel.SetActive(true);
		}
		if(scrollView != null)
		{
			scrollView.SetActive(false);
		}
		if(upgradeTipsPanel != null)
		{
			upgradeTipsPanel.SetActive(false);
		}
		if(toolPanelBg != null)
		{
			toolPanelBg.SetActive(true);
		}
		if(skinPanel != null)
		{
			skinPanel.SetActive(false);
		}
		if(roleModel != null)
		{
			roleModel.SetActive(false);
		}
		
		// Both the button's normalSprite and its child UISprite are set: the first governs later
		// button states and the second is what is drawn now. These three tab buttons are not
		// null-checked, so all of them must exist in the scene.
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn_S";
    	coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn_S";
		
		weaponPageBtn.GetComponent<UIImageButton>().normalSprite = "WeaponPageBtn";
    	weaponPageBtn.GetComponentInChildren<UISprite>().spriteName = "WeaponPageBtn";
		
		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
    	skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
	}
	
	public void WeaponPageBtnPressed()
	{
		if(weaponPanel != null)
		{
			// Reactivates the weapon panel together with every child that the other pages or the
			// upgrade dialog hid.
			weaponPanel.SetActiveRecursively(true);
		}
		if(scrollView != null)
		{
			scrollView.SetActive(true);
		}
		if(cionScrollView != null)
		{
			cionScrollView.SetActive(false);
		}
		if(cionPanel != null)
		{
			cionPanel.SetActive(false);
		}
		if(skinPanel != null)
		{
			skinPanel.SetActive(false);
		}
		if(roleModel != null)
		{
			roleModel.SetActive(false);
		}
		
		weaponPageBtn.GetComponent<UIImageButton>().normalSprite = "WeaponPageBtn_S";
		weaponPageBtn.GetComponentInChildren<UISprite>().spriteName = "WeaponPageBtn_S";
		
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn";
		coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn";
		
		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
    	skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
	}
	
	/// <summary>
	/// Shows the skin page and its role model, and hides the coin page, the weapon list and the
	/// upgrade dialog.
	/// </summary>
	public void SkinPageBtnPressed()
	{
		if(skinPanel != null)
		{
			skinPanel.SetActive(true);
		}
		if(roleModel != null)
		{
			roleModel.SetActive(true);
		}
		if(cionScrollView != null)
		{
			cionScrollView.SetActive(false);
    	}
		if(cionPanel != null)
		{
			cionPanel.SetActive(false);
		}
		if(weaponPanel != null)
		{
			weaponPanel.SetActiveRecursively(false);
			weaponPanel.SetActive(true);
		}
		if(scrollView != null)
		{
			scrollView.SetActive(false);
		}
		if(upgradeTipsPanel != null)
		{
			upgradeTipsPanel.SetActive(false);
		}
		if(toolPanelBg != null)
		{
			toolPanelBg.SetActive(true);
		}
		if(roleModel != null)
		{
			// The role model's rotation is reset to zero on each visit to the skin page.
			roleModel.transform.eulerAngles = new Vector3(0, 0, 0);
		}
		
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn";
    	coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn";
		
		weaponPageBtn.GetComponent<UIImageButton>().normalSprite = "WeaponPageBtn";
    	weaponPageBtn.GetComponentInChildren<UISprite>().spriteName = "WeaponPageBtn";
		
		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
    	skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
	}
	
	/// <summary>
	/// Opens the upgrade dialog for one weapon cell: info is the current level, infoUpgrade the
	/// next level, name the weapon name and objTransform the pressed cell. A null info leaves
	/// everything unchanged. The text depends on the currency, on auto-unlock, and on whether the
	/// item is owned (upgrade) or not (unlock). Affordability chooses between a white prompt with
	/// Continue and a red warning with Get Coins or Get Gems.
	/// </summary>
	public void UpgradeBtnPressed(GItemInfo info, GItemInfo infoUpgrade, string name, Transform objTransform)
	{
		if(info != null)
		{
			if(upgradeTipsPanel != null)
			{
				upgradeTipsPanel.SetActive(true);
			}
			if(weaponPanel != null)
			{
				weaponPanel.SetActiveRecursively(false);
				weaponPanel.SetActive(true);
			}
			if(scrollView != null)
			{
				scrollView.SetActive(false);
			}
			if(toolPanelBg != null)
			{
				toolPanelBg.SetActive(false);
			}
			
			//set value
			weaponObjCur.GetComponent<UIStoreWeaponPrefab>().readData(info);
			weaponObjAfter.GetComponent<UIStoreWeaponPrefab>().readData(infoUpgrade);
            weaponObjCur.GetComponent<UIStoreWeaponPrefab>().weaponName = name;
			weaponObjCur.GetComponent<UIStoreWeaponPrefab>().gItemInfo = info;
			weaponObjCur.GetComponent<UIStoreWeaponPrefab>().upgradeGItemInfo = infoUpgrade;
			
			weaponPrefabTransform = objTransform;

			// The price label shows the amount and the currency on two lines. For any other
			// purchase type the previous text is left in place.
			if(info.mPurchasedType == GItemPurchaseType.CoinsPurchase)
			{
				tipsPriceLabel.GetComponent<UILabel>().text = info.mPrice.ToString() + "\ncoins";
			}
			else if(info.mPurchasedType == GItemPurchaseType.GemPurchase)
			{
				tipsPriceLabel.GetComponent<UILabel>().text = info.mPrice.ToString() + "\ngems";
			}
				
			// An item is affordable when the balance of its own currency is at least the price.
			// For example, a price of 500 with 500 coins is affordable, but with 499 it is not.
			// Other purchase types always take the else branch.
			if((info.mPurchasedType == GItemPurchaseType.CoinsPurchase && (UserDataController.GetCoins() >= info.mPrice)) ||
				(info.mPurchasedType == GItemPurchaseType.GemPurchase && (UserDataController.GetGems() >= info.mPrice)))
			{
				if(info.mPurchasedType == GItemPurchaseType.CoinsPurchase)
				{
					// mCanBeAutoUnlocked adds the line with the unlock character level in front.
					// mIsEnabled chooses upgrade wording for owned items and unlock wording for
					// the rest.
					if(info.mCanBeAutoUnlocked)
					{
						if(info.mIsEnabled)
						{
							tipsLabel.GetComponent<UILabel>().text = "Auto Unlock: Character Level " + info.mAutoUnlockLevel
								+ "\r\n\r\nPurchase " + info.mPrice.ToString() + " coins to upgrade?";
						}
						else
						{
							tipsLabel.GetComponent<UILabel>().text = "Auto Unlock: Character Level " + info.mAutoUnlockLevel
								+ "\r\n\r\nPurchase " + info.mPrice.ToString() + " coins to unlock?";
						}
					}
					else
					{
						if(info.mIsEnabled)
						{
							tipsLabel.GetComponent<UILabel>().text = "Purchase " + info.mPrice.ToString() + " coins to upgrade?";
						}
						else
						{
							tipsLabel.GetComponent<UILabel>().text = "Purchase " + info.mPrice.ToString() + " coins to unlock?";
						}
					}
				}
				else if(info.mPurchasedType == GItemPurchaseType.GemPurchase)
				{
					if(info.mCanBeAutoUnlocked)
					{
						if(info.mIsEnabled)
						{
							tipsLabel.GetComponent<UILabel>().text = "Auto Unlock: Character Level " + info.mAutoUnlockLevel
								+ "\r\n\r\nPurchase " + info.mPrice.ToString() + " gems to upgrade?";
						}
						else
						{
							tipsLabel.GetComponent<UILabel>().text = "Auto Unlock: Character Level " + info.mAutoUnlockLevel
								+ "\r\n\r\nPurchase " + info.mPrice.ToString() + " gems to unlock?";
						}
					}
					else
					{
						if(info.mIsEnabled)
						{
							tipsLabel.GetComponent<UILabel>().text = "Purchase " + info.mPrice.ToString() + " gems to upgrade?";
						}
						else
						{
							tipsLabel.GetComponent<UILabel>().text = "Purchase " + info.mPrice.ToString() + " gems to unlock?";
						}
					}
				}
				
				// Confirm path: white text, Continue shown and Get Coins hidden.
				tipsLabel.GetComponent<UILabel>().color = Color.white;
				
				if(getCoinsBtn != null)
				{
					getCoinsBtn.SetActive(false);
				}
				if(cancelBtn != null)
				{
				}
				if(continueBtn != null)
				{
					continueBtn.SetActive(true);
				}
			}
			else
			{
				if(info.mPurchasedType == GItemPurchaseType.CoinsPurchase)
				{
					if(info.mCanBeAutoUnlocked)
					{
						if(info.mIsEnabled)
						{
							tipsLabel.GetComponent<UILabel>().text = "Auto Unlock: Character Level " + info.mAutoUnlockLevel
							+ "\r\n\r\nNot enough coins to upgrade!";
						}
						else
						{
							tipsLabel.GetComponent<UILabel>().text = "Auto Unlock: Character Level " + info.mAutoUnlockLevel
							+ "\r\n\r\nNot enough coins to unlock!";
						}
					}
					else
					{
						if(info.mIsEnabled)
						{
							tipsLabel.GetComponent<UILabel>().text = "Not enough coins to upgrade!";
						}
						else
						{
							tipsLabel.GetComponent<UILabel>().text = "Not enough coins to unlock!";
						}
					}
				}
				else if(info.mPurchasedType == GItemPurchaseType.GemPurchase)
				{
					if(info.mCanBeAutoUnlocked)
					{
						if(info.mIsEnabled)
						{
							tipsLabel.GetComponent<UILabel>().text = "Auto Unlock: Character Level " + info.mAutoUnlockLevel
							+ "\r\n\r\nNot enough gems to upgrade!";
						}
						else
						{
							tipsLabel.GetComponent<UILabel>().text = "Auto Unlock: Character Level " + info.mAutoUnlockLevel
							+ "\r\n\r\nNot enough gems to unlock!";
						}
					}
					else
					{
						if(info.mIsEnabled)
						{
							tipsLabel.GetComponent<UILabel>().text = "Not enough gems to upgrade!";
						}
						else
						{
							tipsLabel.GetComponent<UILabel>().text = "Not enough gems to unlock!";
						}
					}
				}
				
				// The warning path mirrors this: red text, and Continue hidden so
				// ContinueBtnPressed cannot be reached from here. The Get button is relabelled for
				// the missing currency.
				tipsLabel.GetComponent<UILabel>().color = Color.red;
				
				if(getCoinsBtn != null)
				{
					getCoinsBtn.SetActive(true);
					if(info.mPurchasedType == GItemPurchaseType.CoinsPurchase)
					{
						weaponGetCoinsLabel.text = "Get Coins";
					}
					else if(info.mPurchasedType == GItemPurchaseType.GemPurchase)
					{
						weaponGetCoinsLabel.text = "Get Gems";
					}
				}
				if(cancelBtn != null)
				{
				}
				if(continueBtn != null)
				{
					continueBtn.SetActive(false);
				}
			}
			
			// Slides the two tip windows in over 0.2 s to ±deltaScreenHeight; the closing methods
			// send them back to ±340.
			if(tipsWindowTop != null)
			{
				TweenPosition tPosition = TweenPosition.Begin (tipsWindowTop, 0.2f, new Vector3(0, deltaScreenHeight, 0));
		        tPosition.method = UITweener.Method.EaseOut;
			}
			
			if(tipsWindowBottom != null)
			{
				TweenPosition tPosition = TweenPosition.Begin (tipsWindowBottom, 0.2f, new Vector3(0, -deltaScreenHeight, 0));
		        tPosition.method = UITweener.Method.EaseOut;
			}
		}
	}
	
	/// <summary>
	/// Closes the upgrade dialog and restores the weapon list and tool strip that UpgradeBtnPressed
	/// hid, then slides the tip windows out to y = ±340.
	/// </summary>
	public void CloseUpgradeTipsBtnPressed()
	{
		if(upgradeTipsPanel != null)
		{
			upgradeTipsPanel.SetActive(false);
		}
		
		if(weaponPanel != null)
		{
			weaponPanel.SetActiveRecursively(true);
		}
		if(scrollView != null)
		{
			scrollView.SetActive(true);
		}
		if(toolPanelBg != null)
		{
			toolPanelBg.SetActive(true);
		}
	
		if(tipsWindowTop != null)
		{
			TweenPosition tPosition = TweenPosition.Begin (tipsWindowTop, 0.2f, new Vector3(0, 340, 0));
			tPosition.method = UITweener.Method.EaseOut;
		}
		
		if(tipsWindowBottom != null)
		{
			TweenPosition tPosition = TweenPosition.Begin (tipsWindowBottom, 0.2f, new Vector3(0, -340, 0));
			tPosition.method = UITweener.Method.EaseOut;
		}
	}
	
	/// <summary>
	/// Upgrades the weapon named in the dialog's current-level preview. Only on success does it
	/// refresh the gem count, reload the pressed cell's info from GrowthManagerKit and close the
	/// dialog. On failure the dialog stays open unchanged.
	/// </summary>
	public void ContinueBtnPressed()
	{
        string weaponName = weaponObjCur.GetComponent<UIStoreWeaponPrefab>().weaponName ;
		
        if(GrowthManagerKit.UpgradeWeaponByName(weaponName) == true){			
			gemNumLabel.text = "x " + GrowthManagerKit.GetGems();
			
			// Writes the new current and next-level info onto the list cell saved by
			// UpgradeBtnPressed.
			weaponPrefabTransform.GetComponent<UIStoreWeaponPrefab>().gItemInfo = GrowthManagerKit.GetItemInfoByName(weaponName);
			weaponPrefabTransform.GetComponent<UIStoreWeaponPrefab>().upgradeGItemInfo = GrowthManagerKit.GetUpgradeItemInfoByName(weaponName);
			
			// Redraws that cell from its new current-level info so the list shows the upgrade.
			weaponPrefabTransform.GetComponent<UIStoreWeaponPrefab>().readData(weaponPrefabTransform.GetComponent<UIStoreWeaponPrefab>().gItemInfo);
			
			CloseUpgradeTipsBtnPressed();
		}
	}
	
	/// <summary>
	/// Used by both the weapon dialog and the skin tip. It jumps to the coin page, which also hides
	/// the upgrade dialog, then hides the skin tip and slides the tip windows out.
	/// </summary>
	public void GetCoinsBtnPressed()
	{
		CoinPageBtnPressed();
		
		if(skinTipPanel != null)
		{
			skinTipPanel.SetActive(false);
		}
		
		if(tipsWindowTop != null)
		{
			TweenPosition tPosition = TweenPosition.Begin (tipsWindowTop, 0.2f, new Vector3(0, 340, 0));
			tPosition.method = UITweener.Method.EaseOut;
		}
		
		if(tipsWindowBottom != null)
		{
			TweenPosition tPosition = TweenPosition.Begin (tipsWindowBottom, 0.2f, new Vector3(0, -340, 0));
			tPosition.method = UITweener.Method.EaseOut;
		}
	}
	
	/// <summary>
	/// Dismisses the skin tip and shows the role model again, which SkinSetUnlockBtnPressed hid
	/// while the tip was up.
	/// </summary>
	public void SkinCancelBtnPressed()
	{
		if(skinTipPanel != null)
		{
			skinTipPanel.SetActive(false);
		}
		
		if(tipsWindowTop != null)
		{
			TweenPosition tPosition = TweenPosition.Begin (tipsWindowTop, 0.2f, new Vector3(0, 340, 0));
			tPosition.method = UITweener.Method.EaseOut;
		}
		
		if(tipsWindowBottom != null)
		{
			TweenPosition tPosition = TweenPosition.Begin (tipsWindowBottom, 0.2f, new Vector3(0, -340, 0));
			tPosition.method = UITweener.Method.EaseOut;
		}
		
		if(roleModel != null)
		{
			roleModel.SetActive(true);
		}
	}
		
	/// <summary>
	/// Starts a real-money purchase. Item1..Item8 map to indexes 0..7, the three packs to 8..10,
	/// gems to 11..15 and no-ads to 16, so items needs at least 17 entries in that order.
	/// purchaseStaus becomes Processing before the switch, even for buttons that reach the default
	/// case and start nothing.
	/// </summary>
	public void BuyBtnPressed(UIStoreBtnEvent.ButtonName Item)
	{
		Debug.Log("<<<<<<<<<<<<<<<BuyBtnPressed");
		purchaseStaus = PurchaseStaus.Processing;
		switch(Item)
		{
		    case UIStoreBtnEvent.ButtonName.Item1:
				Unibiller.initiatePurchase(items[0]);
		        break;
		    case UIStoreBtnEvent.ButtonName.Item2:
				Unibiller.initiatePurchase(items[1]);
		        break;
		    case UIStoreBtnEvent.ButtonName.Item3:
				Unibiller.initiatePurchase(items[2]);
		        break;
		    case UIStoreBtnEvent.ButtonName.Item4:
				Unibiller.initiatePurchase(items[3]);
		        break;
		    case UIStoreBtnEvent.ButtonName.Item5:
				Unibiller.initiatePurchase(items[4]);
		        break;
		    case UIStoreBtnEvent.ButtonName.Item6:
				Unibiller.initiatePurchase(items[5]);
		        break;
		    case UIStoreBtnEvent.ButtonName.Item7:
				Unibiller.initiatePurchase(items[6]);
		        break;
		    case UIStoreBtnEvent.ButtonName.Item8:
				Unibiller.initiatePurchase(items[7]);
		        break;
		    case UIStoreBtnEvent.ButtonName.ChristmasPack:
				Unibiller.initiatePurchase(items[8]);
		        break;
		    case UIStoreBtnEvent.ButtonName.GiftPackSmall:
				Unibiller.initiatePurchase(items[9]);
		        break;
		    case UIStoreBtnEvent.ButtonName.GiftPackBig:
				Unibiller.initiatePurchase(items[10]);
		        break;
			case UIStoreBtnEvent.ButtonName.GemItem1:
				Unibiller.initiatePurchase(items[11]);
		        break;
			case UIStoreBtnEvent.ButtonName.GemItem2:
				Unibiller.initiatePurchase(items[12]);
		        break;
			case UIStoreBtnEvent.ButtonName.GemItem3:
				Unibiller.initiatePurchase(items[13]);
		        break;
			case UIStoreBtnEvent.ButtonName.GemItem4:
				Unibiller.initiatePurchase(items[14]);
		        break;
			case UIStoreBtnEvent.ButtonName.GemItem5:
				Unibiller.initiatePurchase(items[15]);
		        break;
		    case UIStoreBtnEvent.ButtonName.ItemNoAds:
				Unibiller.initiatePurchase(items[16]);
		        break;	
		    default:
		        break;
		}
	}
	
	//---------------------------Skin--------------------------
	private void GetSkinData()
    {
        // Reloads the skin list and finds the equipped skin by comparing display names, then sets
        // curSkinId and skinUsingId to its index. If no name matches, both ids keep their previous
        // values. If the list is empty, gSkinItemInfo is not replaced.
        curSkinInfo = GrowthManagerKit.GetCurSettedSkinInfo();
        skinNameList = GrowthManagerKit.GetAllSkinNameList();
        
        if (skinNameList.Length > 0)
        {
            gSkinItemInfo = new GSkinItemInfo[skinNameList.Length];
			//set data of skin
            for (int i = 0; i < skinNameList.Length; i++)
            {
                gSkinItemInfo[i] = GrowthManagerKit.GetSkinItemInfoByName(skinNameList[i]);
				
				if(gSkinItemInfo[i].mNameDisplay == curSkinInfo.mNameDisplay)
				{
					curSkinId = i;
					skinUsingId = i;
				}
            }
        }
    }

    /// <summary>
    /// Redraws the skin page for curSkinId: materials, name, price with a coin or gem icon, lock
    /// icon and button label. The equipped check comes last, so it overrides Unlock or Set with
    /// Equipped and disables the button.
    /// </summary>
    private void SetSkinData()
    {
		setMaterial(curSkinId);
		skinDisNameLabel.text = gSkinItemInfo[curSkinId].mNameDisplay;
		skinPriceLabel.text = gSkinItemInfo[curSkinId].mPrice.ToString();
		
		if(gSkinItemInfo[curSkinId].mPurchasedType == GItemPurchaseType.CoinsPurchase)
		{
			skinPriceCoin.spriteName = "Coin";
			// MarkAsChanged makes NGUI rebuild the sprite's geometry after the sprite name
			// changes.
			skinPriceCoin.MarkAsChanged();
		}
		else if(gSkinItemInfo[curSkinId].mPurchasedType == GItemPurchaseType.GemPurchase)
		{
			skinPriceCoin.spriteName = "Gem";
			skinPriceCoin.MarkAsChanged();
		}
		
		if(gSkinItemInfo[curSkinId].mIsEnabled == false)
		{
			skinLockSprite.transform.GetComponent<UISprite>().alpha = 1.0f;
			skinSetUnlockLabel.text = "Unlock";
		}
		else
		{
			skinLockSprite.transform.GetComponent<UISprite>().alpha = 0.0f;
			skinSetUnlockLabel.text = "Set";
		}
		
		if(curSkinId == skinUsingId)
		{
			setUnlockBtn.transform.GetComponent<UIImageButton>().isEnabled = false;
			skinSetUnlockLabel.text = "Equipped";
		}
		else
		{
			setUnlockBtn.transform.GetComponent<UIImageButton>().isEnabled = true;	
		}
    }

    /// <summary>
    /// Steps back one skin, wrapping from 0 to skinNum-1 (27).
    /// </summary>
    public void LeftSkinBtnPressed()
    {
        curSkinId--;
        if (curSkinId < 0)
        {
            curSkinId = skinNum-1;
        }
        SetSkinData();
    }

    /// <summary>
    /// Steps forward one skin, wrapping from 27 back to 0.
    /// </summary>
    public void RightSkinBtnPressed()
    {
        curSkinId++;
        if (curSkinId > skinNum-1)
        {
            curSkinId = 0;
        }
        SetSkinData();
    }

    /// <summary>
    /// For a locked skin, this shows a red tip when the balance of its currency is below the price,
    /// hiding the role model while the tip is up; otherwise it unlocks the skin. For an unlocked
    /// skin it equips it. For example, a 300-gem skin with 250 gems shows the tip, while with 300
    /// gems it unlocks.
    /// </summary>
    public void SkinSetUnlockBtnPressed()
    {
        bool bResult = false;
        if (gSkinItemInfo[curSkinId].mIsEnabled == false)
        {
            if ((gSkinItemInfo[curSkinId].mPurchasedType == GItemPurchaseType.CoinsPurchase 
				&& (GrowthManagerKit.GetCoins() < gSkinItemInfo[curSkinId].mPrice)) 
				|| 
				(gSkinItemInfo[curSkinId].mPurchasedType == GItemPurchaseType.GemPurchase 
				&& (GrowthManagerKit.GetGems() < gSkinItemInfo[curSkinId].mPrice)))
            {				
                if(roleModel != null)
				{
					roleModel.SetActive(false);
				}
				if(skinTipPanel != null)
				{
					skinTipPanel.SetActive(true);
				}
				
				if(tipsWindowTop != null)
				{
					TweenPosition tPosition = TweenPosition.Begin (tipsWindowTop, 0.2f, new Vector3(0, deltaScreenHeight, 0));
					tPosition.method = UITweener.Method.EaseOut;
				}
				
				if(tipsWindowBottom != null)
				{
					TweenPosition tPosition = TweenPosition.Begin (tipsWindowBottom, 0.2f, new Vector3(0, -deltaScreenHeight, 0));
					tPosition.method = UITweener.Method.EaseOut;
				}
				
				if(skinTipLabel != null)
				{
					if(gSkinItemInfo[curSkinId].mPurchasedType == GItemPurchaseType.CoinsPurchase)
					{
						skinTipLabel.text = "You need get " + gSkinItemInfo[curSkinId].mPrice + " coins\r\n\r\n to unlock!";
						skinGetCoinsLabel.text = "Get Coins";
					}
					else if(gSkinItemInfo[curSkinId].mPurchasedType == GItemPurchaseType.GemPurchase)
					{
						skinTipLabel.text = "You need get " + gSkinItemInfo[curSkinId].mPrice + " gems\r\n\r\n to unlock!";
						skinGetCoinsLabel.text = "Get Gems";
					}
					skinTipLabel.color = Color.red;
				}
            }
            else
            {
                // After an unlock, GetSkinData reloads the list and moves curSkinId back to the
                // equipped skin, so the browsed id is saved and then restored. The labels are
                // updated by hand here rather than through SetSkinData.
                bResult = GrowthManagerKit.EnableSkinByName(skinNameList[curSkinId]);
				if(bResult == true)
				{				
					//update ui
					gemNumLabel.text = "x " + GrowthManagerKit.GetGems();
					
					oldCurSkinId = curSkinId;
					skinSetUnlockLabel.text = "Set";
					skinLockSprite.transform.GetComponent<UISprite>().alpha = 0.0f;
		
					GetSkinData();
					curSkinId = oldCurSkinId;
				}
            }
        }
        else
        {
            // Equipping makes this skin the using id. SetSkinData then shows Equipped and disables
            // the button.
            bResult = GrowthManagerKit.SetCurSettedSkin(skinNameList[curSkinId]);
			if(bResult == true)
			{
				skinUsingId = curSkinId;
				GetSkinData();
        		SetSkinData();
			}
        }
    }
	
	/// <summary>
	/// Puts the hat material on the hat and one shared body material on all six body parts.
	/// </summary>
	private void ChangeMaterial(Material hatMat, Material bodyMat)
	{
		hat.transform.renderer.material = hatMat;
		body1.transform.renderer.material = bodyMat;
		body2.transform.renderer.material = bodyMat;
		body3.transform.renderer.material = bodyMat;
		body4.transform.renderer.material = bodyMat;
		body5.transform.renderer.material = bodyMat;
		body6.transform.renderer.material = bodyMat;
	}
	
	/// <summary>
	/// Looks up the skin's pair of materials by id, which must be below skinNum.
	/// </summary>
	private void setMaterial(int skinId)
	{
		ChangeMaterial(hatSkin[skinId],bodySkin[skinId]);
	}
	//----------------------------------------------------------
	#region Weapon
	
	private void GetWeaponData()
    {
        // Fills the parallel info arrays. When the name list is empty, the arrays assigned in the
        // Inspector are kept and used below.
        weaponNameList = GrowthManagerKit.GetAllWeaponNameList();
        if (weaponNameList.Length > 0)
        {
            gItemInfo = new GItemInfo[weaponNameList.Length];
			upgradeGItemInfo = new GItemInfo[weaponNameList.Length];
            for (int i = 0;i < weaponNameList.Length; i++)
            {
				gItemInfo[i] = GrowthManagerKit.GetItemInfoByName(weaponNameList[i]);
				upgradeGItemInfo[i] = GrowthManagerKit.GetUpgradeItemInfoByName(weaponNameList[i]);
            }
        }
		
		//set Columns of Table
		if ((gItemInfo.Length % 2) == 0)
        {
			// Columns are half the weapon count rounded up, which lays the cells out in two rows.
			// For example, 8 weapons give 4 columns, and 7 give 3 + 1 = 4.
			weaponObjParent.GetComponent<UITable>().columns = gItemInfo.Length/2;
        }
        else
        {
            weaponObjParent.GetComponent<UITable>().columns = gItemInfo.Length/2 + 1;
        }
		
		for (int i = 0; i < gItemInfo.Length; i++)
        {
            // One cell per weapon, cloned from the template. After it is parented under the table,
            // its scale, position and rotation are copied from the template again.
            GameObject obj = Instantiate(weaponPrefab, weaponPrefab.transform.position, weaponPrefab.transform.rotation) as GameObject;
			obj.transform.parent = weaponObjParent;
			obj.transform.localScale = weaponPrefab.transform.localScale;
			obj.transform.position = weaponPrefab.transform.position;
			obj.transform.rotation = weaponPrefab.transform.rotation;
			
            // When the info is null, the cell is left without a name or data and only a log line
            // is written.
            if (gItemInfo[i] != null)
            {
                obj.GetComponent<UIStoreWeaponPrefab>().weaponName = weaponNameList[i];
				
				obj.GetComponent<UIStoreWeaponPrefab>().gItemInfo = gItemInfo[i];
				obj.GetComponent<UIStoreWeaponPrefab>().upgradeGItemInfo = upgradeGItemInfo[i];
            }
            else
            {
                Debug.Log("gItemInfo[i] is null");
            }
        }
		
		// Lays the new cells out in the table's grid.
		weaponObjParent.GetComponent<UITable>().Reposition();
    }

    #endregion
	#endregion // MonoBehaviour
	
	#region Methods
	private void ScrollViewReposition()
	{
		
	}
	#endregion // Methods
}
