/*
 * Drives a profile screen with four pages, for skins, weapons, growth info and armor, which its
 * page button handlers switch between, along with the character model used to preview skins. Start
 * loads weapon, skin and armor data from GrowthManagerKit, and each handler then changes an index,
 * re-reads item info from GrowthManagerKit and refreshes labels, materials and button states.
 * Coins are read again on every check and on every frame, so purchases made elsewhere show up at
 * once. The screen also shows a reward panel with share buttons, takes a delayed screenshot for
 * sharing, and opens a WebMediator web view while it hides the main panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// MonoBehaviour holding all UI references, assigned in the scene, plus the index state that the
/// button handlers move. Most handlers assume Start has already filled the data arrays.
/// </summary>
public class UIProfileDirector : MonoBehaviour
{
    // skin count
    private const int skinTotalNum = 33;
	
	// Weapon - limited num
	private const int Max_EquipLimited_Num = 8;
 	
    // Armor Count
    private const int armorTotalNum = 3;
	
    // Armor : Max Auto Supply Time(second)
    private const int limitToBuyTime = 172800;
	
	/// <summary>
	/// Static event that GenFacebookEvent raises. Because it is static, its subscribers belong to
	/// the class and not to any one director instance.
	/// </summary>
	public delegate void FacebookEventHandler();
	public static event FacebookEventHandler OnFacebook;
	
	/// <summary>
	/// Static event that GenTwitterEvent raises, following the same pattern as the Facebook event.
	/// </summary>
	public delegate void TwitterEventHandler();
	public static event TwitterEventHandler OnTwitter;
    /// <summary>
    /// Set in Awake so other scripts can reach the live director. It is cleared in OnDestroy only
    /// if it still points at the instance being destroyed.
    /// </summary>
    public static UIProfileDirector mInstance;
	
    /// <summary>
    /// Hidden while the web view is open and shown again when it closes.
    /// </summary>
    public GameObject rootPanel;
        
        public UISprite levelSprite;
		
        /// <summary>
        /// The four page handlers toggle these panels as a group, so that exactly the chosen one is
        /// active.
        /// </summary>
        public GameObject skinPagePanel;
        public GameObject equipmentPagePanel;
        public GameObject growthInfoPagePanel;
        public GameObject armorPagePanel;
        
        /// <summary>
        /// Each page button shows a sprite name ending in "_S" while its page is selected and the
        /// plain name otherwise.
        /// </summary>
        public UIImageButton skinPageBtn;
        public UIImageButton equipmentPageBtn;
        public UIImageButton growthInfoPageBtn;
        public UIImageButton armorPageBtn;
        
        /// <summary>
        /// Unlock tip for extra weapon slots. UnlockTipBtnPressed opens it and the close coroutine
        /// hides it after its slide-out tween.
        /// </summary>
        public GameObject unlockTipPanel;
        public UIImageButton unlockOKBtn;
        public UIImageButton unlockCancelBtn;
        public UIImageButton unlockBtn;
        public UILabel unlockTipLabel;
        public UILabel coinNumLabel;
    
        /// <summary>
        /// Reward popup opened by PopRewardTipPanel. CloseRewardTipPressed hides it and re-enables
        /// both share buttons.
        /// </summary>
        public GameObject rewardTipPanel;
    
        //private variables
        private GSkinItemInfo[] gSkinItemInfo;
        private GSkinItemInfo curSkinInfo;
        private string[] skinNameList;
		
        /// <summary>
        /// Zero-based material index of the previewed skin, computed as idList entry minus one.
        /// skinUsingId holds the same kind of index for the skin that is equipped.
        /// </summary>
        private int curSkinId;
        /// <summary>
        /// Count of enabled skins, which is the wrap bound for the skin left and right buttons.
        /// </summary>
        private int skinNum;
        private int skinUsingId;
        
        public UILabel skinDisNameLabel;
        public UILabel skinSetLabel;
        public UIImageButton setSkinBtn;
        /// <summary>
        /// Shown only while the web view is open, so that the view can be closed.
        /// </summary>
        public GameObject closeWebViewBtn;
        
		// Character
        public GameObject hat;
        public GameObject body1;
        public GameObject body2;
        public GameObject body3;
        public GameObject body4;
        public GameObject body5;
        public GameObject body6;
        /// <summary>
        /// Character model, visible only on the skin page.
        /// </summary>
        public GameObject roleModel;
		
		// Material List
		// Prepared items of hatSkin[Array's Size should equal to skin num], bodySkin[Array's Size should equal to skin num]
		public Material[] hatSkin = new Material[skinTotalNum];
        public Material[] bodySkin = new Material[skinTotalNum];
		
		// Weapon
        public GameObject EquipmentScrollView;
    
        private string[] weaponNameList;
        /// <summary>
        /// Enabled weapons, index-aligned with newWeaponObj. gItemInfoEquiped holds the equipped
        /// subset that fills the slot windows.
        /// </summary>
        private GItemInfo[] gItemInfo;
        private GItemInfo[] gItemInfoEquiped;
        
        public GameObject weaponPrefab;
        /// <summary>
        /// Created once in GetWeaponData. UpdateWeaponData reuses them by index and creates no new
        /// ones, so a longer weapon list later would index past this array.
        /// </summary>
        private GameObject[] newWeaponObj;
        public Transform weaponObjParent;
        
		// Weapon Limited
        private int equipLimitedNum;
	
        /// <summary>
        /// Slot windows, filled in order from index 0 by SetEquipWindow.
        /// </summary>
        public GameObject[] equipedWindow = new GameObject[Max_EquipLimited_Num];
		
		
		// skin select
        public int[] idList;     
        /// <summary>
        /// Position in the skin lists. It wraps between 0 and skinNum minus one.
        /// </summary>
        private int curSkinIndexinIdList;
    
        /// <summary>
        /// The two halves of the unlock tip. They slide to y 0.43 and -0.43 to open, and to 1 and
        /// -1 to close.
        /// </summary>
        public GameObject topTipSprite;
        public GameObject bottomTipSprite;
        
        public GameObject InfoScrollView;
        
        public UIImageButton closeTipBtn;
        public UIImageButton facebookBtn;
        public UIImageButton twitterBtn;
        public GameObject facebookCoin;
        public GameObject twitterCoin;
        public UILabel nickNameTip;
        public UILabel levelTip;
        public UILabel rewardName;
        public UILabel rewardLevel;
        public UILabel rewardCoin;
        public UISprite rankTip;
    
        /// <summary>
        /// Share texts, rebuilt from the reward name each time the reward panel opens.
        /// </summary>
        public string facebookTextStr;
        public string twitterTextStr;
		
		// armor
		public GArmorItemInfo curArmorInfo;
        public GArmorItemInfo curUsedArmorInfo;
        private string[] armorNameList;
        /// <summary>
        /// Index into armorNameList and armorTextrueArray for the browsed armor.
        /// </summary>
        private int curShowArmorType;
        private int curUseArmorType;
        
        public GameObject armorTextrue;
        /// <summary>
        /// One picture per armor, in armorNameList order.
        /// </summary>
        public Texture2D[] armorTextrueArray = new Texture2D[armorTotalNum];
        public UITexture equipmentArmorTexture;
		
        public UILabel timePriceLabel;
        public UILabel armorTimeLabel;
        public UILabel armorRemainingTimeLabel;
        public UILabel timeFillScaleLabel;
        public UIImageButton armorTimeFillBtn;
		
        /// <summary>
        /// Index into armorFillTimeLevel. It starts at 0 and wraps in both directions.
        /// </summary>
        private int armorFillTimeIndex;
        private int armorFillTimeLevelTotal;
        /// <summary>
        /// Purchasable fill durations in hours, taken from the equipped armor in SetArmorData.
        /// armorFillTimeLevelTotal holds their count.
        /// </summary>
        private int[] armorFillTimeLevel;
		
        /// <summary>
        /// The null check skips raising the event when nothing has subscribed.
        /// </summary>
        public void GenFacebookEvent(){
            if(OnFacebook != null){
                OnFacebook();
            }
        }
        
        public void GenTwitterEvent(){
            if(OnTwitter != null){
                OnTwitter();
            }
        }
		
		// armor
        private void SetArmorData(){
            curUsedArmorInfo = GrowthManagerKit.GetCurSettedArmorInfo();
            curArmorInfo = curUsedArmorInfo;
            armorNameList = UserDataController.AllArmorNameList;
            // Fill levels come from this armor only. Browsing to another armor later keeps these
            // levels.
            armorFillTimeLevelTotal = curArmorInfo.mAutoSupplyTimeFillLevel.Length;
            armorFillTimeLevel = curArmorInfo.mAutoSupplyTimeFillLevel;
            armorRemainingTimeLabel.text = parseTimeSeconds((int)curArmorInfo.mAutoSupplyTimeRest,0);
			
            // Linear search by name. If no name matches, curShowArmorType keeps its previous
            // value, which is 0 on first run.
            for(int i = 0; i < armorNameList.Length; i++){
                if(curArmorInfo.mName == armorNameList[i]){
                    curShowArmorType = i;
                    break;
                }
            }
			
            //Set Armor Pic&Button State
            armorTextrue.transform.GetComponent<UITexture>().mainTexture = armorTextrueArray[curShowArmorType];
            equipmentArmorTexture.gameObject.SetActive(true);
			
            armorRemainingTimeLabel.text = parseTimeSeconds((int)curArmorInfo.mAutoSupplyTimeRest,0);
            // For example, a level of 24 shows as "24h".
            armorTimeLabel.text = armorFillTimeLevel[armorFillTimeIndex].ToString()+"h";
            timeFillScaleLabel.text = curArmorInfo.GetTimeFillOffSaleRateStr(armorFillTimeLevel[armorFillTimeIndex]);
            int price = curArmorInfo.GetTimeFillPrice(armorFillTimeLevel[armorFillTimeIndex]);
            timePriceLabel.text = price.ToString();
            // The button needs both enough coins for the price and less than 48 hours already
            // stored. With 172800 or more seconds left, it stays disabled whatever the coin count.
            if(GrowthManagerKit.GetCoins() < price || curArmorInfo.mAutoSupplyTimeRest >= limitToBuyTime){
                armorTimeFillBtn.isEnabled = false;
            }
            else{
                armorTimeFillBtn.isEnabled = true;
            }
        }
    
    
        //Button Pressed Function : Armor Page
        public void ArmorPageBtnPressed(){
            if(skinPagePanel != null){
                skinPagePanel.SetActive(false);
            }
            if(roleModel != null){
                roleModel.SetActive(false);
            }
            if(equipmentPagePanel != null){
                equipmentPagePanel.SetActive(false);
            }
            if(growthInfoPagePanel != null){
                growthInfoPagePanel.SetActive(false);
            }
            if(EquipmentScrollView != null){
                EquipmentScrollView.SetActive(false);
            }
            if(InfoScrollView != null){
                InfoScrollView.SetActive(false);
            }
            if(armorPagePanel != null){
                armorPagePanel.SetActive(true);
            }
            
            // Both the button's normal sprite and its child sprite are set, so the stored state
            // and the sprite drawn now agree.
            skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
            skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
            
            equipmentPageBtn.GetComponent<UIImageButton>().normalSprite = "WeaponPageBtn";
            equipmentPageBtn.GetComponentInChildren<UISprite>().spriteName = "WeaponPageBtn";
            
            growthInfoPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileSkin";
            growthInfoPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileSkin";

            armorPageBtn.GetComponent<UIImageButton>().normalSprite = "ArmorPageBtn_S";
            armorPageBtn.GetComponentInChildren<UISprite>().spriteName = "ArmorPageBtn_S";
        }
        
        //Button Pressed Function : Armor Page
        public void LeftArmorBtnPressed(){
            // Wraps below zero. From 0 it goes to armorTotalNum minus one, which is 2.
            curShowArmorType--;
            if(curShowArmorType<0){
                curShowArmorType = armorTotalNum-1;
            }
            ShowCurArmorInfo();
        }
        
        //Button Pressed Function : Armor Page
        public void RightArmorBtnPressed(){
            // Wraps past the end. From 2 it goes back to 0.
            curShowArmorType++;
            if(curShowArmorType>(armorTotalNum-1)){
                curShowArmorType=0;
            }
            ShowCurArmorInfo();
        }
        
        //Show The CurArmor Info
        private void ShowCurArmorInfo(){
            curArmorInfo = GrowthManagerKit.GetArmorItemInfoByName(armorNameList[curShowArmorType]);
            
            //Set Armor Pic
            if(curUsedArmorInfo.mName == armorNameList[curShowArmorType]){
                equipmentArmorTexture.gameObject.SetActive(true);
            }
            else{
                equipmentArmorTexture.gameObject.SetActive(false);
            }
            armorTextrue.transform.GetComponent<UITexture>().mainTexture = armorTextrueArray[curShowArmorType];
            armorRemainingTimeLabel.text = parseTimeSeconds((int)curArmorInfo.mAutoSupplyTimeRest,0);
            // Uses the fill levels loaded from the equipped armor in SetArmorData, indexed by the
            // current armorFillTimeIndex.
            timeFillScaleLabel.text = curArmorInfo.GetTimeFillOffSaleRateStr(armorFillTimeLevel[armorFillTimeIndex]);
            
            int price = curArmorInfo.GetTimeFillPrice(armorFillTimeLevel[armorFillTimeIndex]);
            timePriceLabel.text = price.ToString();
            if(GrowthManagerKit.GetCoins() < price || curArmorInfo.mAutoSupplyTimeRest >= limitToBuyTime){
                armorTimeFillBtn.isEnabled = false;
            }
            else{
                armorTimeFillBtn.isEnabled = true;
            }
        }
        
        //Button Pressed Function : Armor Page
        public void LeftArmorTimeBtnPressed(){
            // With three levels, stepping left from 0 lands on 2.
            armorFillTimeIndex--;
            if(armorFillTimeIndex<0){
                armorFillTimeIndex = armorFillTimeLevelTotal - 1;
            }
            armorTimeLabel.text = armorFillTimeLevel[armorFillTimeIndex].ToString()+"h";
            timeFillScaleLabel.text = curArmorInfo.GetTimeFillOffSaleRateStr(armorFillTimeLevel[armorFillTimeIndex]);
            
            int price = curArmorInfo.GetTimeFillPrice(armorFillTimeLevel[armorFillTimeIndex]);
            timePriceLabel.text = price.ToString();
            if(GrowthManagerKit.GetCoins() < price || curArmorInfo.mAutoSupplyTimeRest >= limitToBuyTime){
                armorTimeFillBtn.isEnabled = false;
            }
            else{
                armorTimeFillBtn.isEnabled = true;
            }
        }
        //Button Pressed Function : Armor Page
        public void RightArmorTimeBtnPressed(){
            // Wraps to 0 after the last level.
            armorFillTimeIndex++;
            if(armorFillTimeIndex>(armorFillTimeLevelTotal - 1)){
                armorFillTimeIndex =0;
            }
            armorTimeLabel.text = armorFillTimeLevel[armorFillTimeIndex].ToString()+"h";
            timeFillScaleLabel.text = curArmorInfo.GetTimeFillOffSaleRateStr(armorFillTimeLevel[armorFillTimeIndex]);
            
            int price = curArmorInfo.GetTimeFillPrice(armorFillTimeLevel[armorFillTimeIndex]);
            timePriceLabel.text = price.ToString();
            if(GrowthManagerKit.GetCoins() < price || curArmorInfo.mAutoSupplyTimeRest >= limitToBuyTime){
                armorTimeFillBtn.isEnabled = false;
            }
            else{
                armorTimeFillBtn.isEnabled = true;
            }
        }
        //Button Pressed Function : Armor Page
        public void BuyArmorTimeBtnPressed(){
            int price = curArmorInfo.GetTimeFillPrice(armorFillTimeLevel[armorFillTimeIndex]);
            
			if(GrowthManagerKit.GetCoins() >= price){
				GrowthManagerKit.SubCoins(price);
			}
			
            curArmorInfo.AddAutoSupplyTime(armorFillTimeLevel[armorFillTimeIndex]*3600);
            // Fetched again by name so the label reads the updated mAutoSupplyTimeRest.
            curArmorInfo = GrowthManagerKit.GetArmorItemInfoByName(armorNameList[curShowArmorType]);
            armorRemainingTimeLabel.text = parseTimeSeconds((int)curArmorInfo.mAutoSupplyTimeRest,0);
            if(GrowthManagerKit.GetCoins() < price || curArmorInfo.mAutoSupplyTimeRest >= limitToBuyTime){
                armorTimeFillBtn.isEnabled = false;
            }
            else{
                armorTimeFillBtn.isEnabled = true;
            }
        }
        //Button Pressed Function : Armor Page
        public void SelectArmorBtnPressed(){
            GrowthManagerKit.SetCurSettedArmor(armorNameList[curShowArmorType]);
            equipmentArmorTexture.gameObject.SetActive(true);
            curUsedArmorInfo = GrowthManagerKit.GetCurSettedArmorInfo();
        }
		
        /// <summary>
        /// Re-enables both share buttons and their coin icons, so each share reward can be earned
        /// again the next time the panel opens.
        /// </summary>
        public void CloseRewardTipPressed(){
            rewardTipPanel.SetActive(false);
            twitterBtn.GetComponent<UIImageButton>().isEnabled = true;
            twitterCoin.SetActive(true);
			
            facebookBtn.GetComponent<UIImageButton>().isEnabled = true;
            facebookCoin.SetActive(true);
        }

        /// <summary>
        /// Fills the reward panel from the reward for this tag and from the player's nickname and
        /// level, builds both share texts, then schedules a screenshot.
        /// </summary>
        public void PopRewardTipPanel(FightingStatisticsTag tag)
        {
            rewardTipPanel.SetActive(true);
            
            RewardUnitInfo rui = GrowthManagerKit.GetRewardUnitInfo(tag);
            rewardName.text = rui.rewardHonorName;
            rewardLevel.text = "Honor Level - "+rui.rewardLv;
            rewardCoin.text = "Coins + "+rui.rewardCoins;
            
            nickNameTip.text = GrowthManagerKit.GetMyNickName();
            int lv = GrowthManagerKit.GetCharacterLevel();
            levelTip.text = "Lv."+lv;
            // The rank sprite is picked by level, so level 7 uses "Rank_7". MarkAsChanged makes
            // the sprite redraw.
            rankTip.spriteName = "Rank_"+lv;
            rankTip.MarkAsChanged();
            
            facebookTextStr = "I got a "+rui.rewardHonorName+" Reward in #Cops N Robbers(FPS) - Mine Mini Game#.  Come on! Challenge to me now!";
            twitterTextStr = "I got a "+rui.rewardHonorName+" Reward. Come on! Challenge to me now! https://itunes.apple.com/us/app/cops-n-robbers-fps-mine-mini/id686365571?mt=8";


            // The capture runs 0.1 seconds later, after the panel activated above has had frames
            // to render.
            StartCoroutine(Screenshot(0.1f));
        }
        
        /// <summary>
        /// Waits the given seconds, then writes a screenshot to the file name that
        /// FacebookGUIManager defines.
        /// </summary>
        IEnumerator Screenshot(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Application.CaptureScreenshot(FacebookGUIManager.screenshotFilename);
        }
    
        /// <summary>
        /// Grants 20 coins and disables the Twitter button and its coin icon. They come back only
        /// through CloseRewardTipPressed.
        /// </summary>
        public void ShareSuccessTwitter()
        {
            GrowthManagerKit.AddCoins(20);
            twitterBtn.GetComponent<UIImageButton>().isEnabled = false;
            twitterCoin.SetActive(false);

        }
        
        /// <summary>
        /// Same as the Twitter case: 20 coins, after which the Facebook button is disabled until
        /// the panel is closed.
        /// </summary>
        public void ShareSuccessFacebook()
        {
            GrowthManagerKit.AddCoins(20);
            facebookBtn.GetComponent<UIImageButton>().isEnabled = false;
            facebookCoin.SetActive(false);
        }
        
        //Button Pressed Function : Skin Page
        public void ExportSkinBtnPressed()
        {
            // Passes the zero-based material index of the previewed skin, not its position in
            // idList.
            ExportSkin.mInstance.ExportCurSkin(curSkinId);
            
        }
        
		// Button Pressed Function : Skin Page
        public void UploadSkinBtnPressed()
        {
            ActivateWebView();
            rootPanel.SetActive(false);
            closeWebViewBtn.SetActive(true);
            
        }
        
		// Button Pressed Function : Skin Page
        public void CloseWebViewBtnPressed()
        {
            DeactivateWebView();
            rootPanel.SetActive(true);
            closeWebViewBtn.SetActive(false);
        }
        
        
		// Button Pressed Function : Skin Page
        public void SkinPageBtnPressed(){
            if(skinPagePanel != null){
                skinPagePanel.SetActive(true);
            }
            if(roleModel != null){
                roleModel.SetActive(true);
            }
            if(equipmentPagePanel != null){
                equipmentPagePanel.SetActive(false);
            }
            if(growthInfoPagePanel != null){
                growthInfoPagePanel.SetActive(false);
            }
            if(EquipmentScrollView != null){
                EquipmentScrollView.SetActive(false);
            }
			if(InfoScrollView != null){
                InfoScrollView.SetActive(false);
            }
            if(armorPagePanel != null){
                armorPagePanel.SetActive(false);
            }
            
            skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
            skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
            
            equipmentPageBtn.GetComponent<UIImageButton>().normalSprite = "WeaponPageBtn";
            equipmentPageBtn.GetComponentInChildren<UISprite>().spriteName = "WeaponPageBtn";
            
            growthInfoPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileSkin";
            growthInfoPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileSkin";

            armorPageBtn.GetComponent<UIImageButton>().normalSprite = "ArmorPageBtn";
            armorPageBtn.GetComponentInChildren<UISprite>().spriteName = "ArmorPageBtn";
        }
        
        //Button Pressed Function : Weapon Page
        public void EquipmentPageBtnPressed(){
            if(skinPagePanel != null){
                skinPagePanel.SetActive(false);
            }
            if(roleModel != null){
                roleModel.SetActive(false);
            }
            if(equipmentPagePanel != null){
                equipmentPagePanel.SetActive(true);
            }
            if(growthInfoPagePanel != null){
                growthInfoPagePanel.SetActive(false);
            }
            if(EquipmentScrollView != null){
                EquipmentScrollView.SetActive(true);
            }
		    if(InfoScrollView != null){
                InfoScrollView.SetActive(false);
            }
            if(armorPagePanel != null){
                armorPagePanel.SetActive(false);
            }
            
            skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
            skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
            
            equipmentPageBtn.GetComponent<UIImageButton>().normalSprite = "WeaponPageBtn_S";
            equipmentPageBtn.GetComponentInChildren<UISprite>().spriteName = "WeaponPageBtn_S";
            
            growthInfoPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileSkin";
            growthInfoPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileSkin";
            
            armorPageBtn.GetComponent<UIImageButton>().normalSprite = "ArmorPageBtn";
            armorPageBtn.GetComponentInChildren<UISprite>().spriteName = "ArmorPageBtn";
        }
        
        //Button Pressed Function : GrowthInfo Page
        public void GrowthInfoPageBtnPressed(){
            if(skinPagePanel != null){
                skinPagePanel.SetActive(false);
            }
            if(roleModel != null){
                roleModel.SetActive(false);
            }
            if(equipmentPagePanel != null){
                equipmentPagePanel.SetActive(false);
            }
            if(growthInfoPagePanel != null){
                growthInfoPagePanel.SetActive(true);
            }
            if(EquipmentScrollView != null){
                EquipmentScrollView.SetActive(false);
            }
    		if(InfoScrollView != null){
                InfoScrollView.SetActive(true);
            }
            if(armorPagePanel != null){
                armorPagePanel.SetActive(false);
            }
            
            
            skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
            skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
            
            equipmentPageBtn.GetComponent<UIImageButton>().normalSprite = "WeaponPageBtn";
            equipmentPageBtn.GetComponentInChildren<UISprite>().spriteName = "WeaponPageBtn";
            
            growthInfoPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileSkin_S";
            growthInfoPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileSkin_S";
            
            armorPageBtn.GetComponent<UIImageButton>().normalSprite = "ArmorPageBtn";
            armorPageBtn.GetComponentInChildren<UISprite>().spriteName = "ArmorPageBtn";
        }
        
        //Button Pressed Function : Skin Page
        public void LeftSkinBtnPressed(){
            // Wraps to the last skin below zero. With idList {3, 7} and index 1, curSkinId becomes
            // 6, so materials hatSkin[6] and bodySkin[6] are shown.
            curSkinIndexinIdList--;
            if(curSkinIndexinIdList<0){
                curSkinIndexinIdList = skinNum-1;
            }

            curSkinId = idList[curSkinIndexinIdList]-1;
            SetSkinData();
        }
    
        //Button Pressed Function : Skin Page
        public void RightSkinBtnPressed(){
            // Wraps to 0 after the last skin, then derives the material index in the same way.
            curSkinIndexinIdList++;
            if(curSkinIndexinIdList>skinNum-1){
                curSkinIndexinIdList=0;
            }

            curSkinId = idList[curSkinIndexinIdList]-1;
            SetSkinData();
        }
        
        //Button Pressed Function : Skin Page
        public void SetSkinBtnPressed(){
            
            // Takes the name at the same index as the previewed item, which relies on skinNameList
            // and gSkinItemInfo sharing one order.
            bool isSetSuccess = GrowthManagerKit.SetCurSettedSkin(skinNameList[curSkinIndexinIdList]);
            
            if(isSetSuccess){
                // On success the previewed skin becomes the used one, so SetSkinData will show it
                // as equipped.
                skinUsingId = curSkinId;
                setSkinBtn.gameObject.transform.GetComponent<UIImageButton>().isEnabled = false;
                skinSetLabel.text = "Equipped";
            }
            else{
                Debug.Log("Set Skin Error");
            }
            
        }
        //Button Pressed Function : Weapon Page : UnlockLimitNum
        public void UnlockTipBtnPressed(){
            // Builds the tip from the unlock level and price. For example, a price of 500 with 499
            // coins disables the unlock button.
            int upgradePrice = GrowthManagerKit.GetWeaponEquipLimitUpgradePrice();
            int nCoins = GrowthManagerKit.GetCoins();
            int unlockLv = GrowthManagerKit.GetCurWeaponEquipLimitedUnlockLevel();
            unlockTipLabel.text =   "Auto Unlock: Character Level " + unlockLv +
                                    "\r\n\r\nManually Unlock: Purchase "+ upgradePrice +" Coins";
                                    
            if(nCoins < upgradePrice){
                unlockBtn.GetComponent<UIImageButton>().isEnabled = false;
            }
            else{
                unlockBtn.GetComponent<UIImageButton>().isEnabled = true;
            }
                                    
            if(unlockTipPanel != null){
                unlockTipPanel.SetActive(true);
            }
            
            //Disable EquipmentScrollView 
            if(EquipmentScrollView != null){
                EquipmentScrollView.SetActive(false);
            }
            
            // The slide-in tween starts 0.1 seconds after the panel is activated.
            StartCoroutine(PopTipAnimation(0.1f));
        }
        
        //Button Pressed Function : Weapon Page : UnlockLimitNum
        public void UnlockAWindowBtnPressed(){
            // Refreshes the slot windows only if the upgrade succeeded, but closes the tip either
            // way.
            bool isUpgradeSuccess = GrowthManagerKit.UpgradeWeaponEquipLimitedNum();
            if(isUpgradeSuccess){
                SetEquipWindow();
            }
            else{
                Debug.Log("UpgradeWeaponEquipLimitedNum Error");
            }
            
            CancelTipBtnPressed();
        }
        
        //Button Pressed Function : Weapon Page : UnlockLimitNum
        public void CancelTipBtnPressed(){
            
            //set panel animation
            if(topTipSprite != null){
                TweenPosition.Begin(topTipSprite, 0.2f, new Vector3(0, 1, 0)).method = UITweener.Method.EaseOut;
            }
            if(bottomTipSprite != null){
                TweenPosition.Begin(bottomTipSprite, 0.2f, new Vector3(0, -1, 0)).method = UITweener.Method.EaseOut;
            }
            
            StartCoroutine(PopEquipmentScrollView(0.2f));
        }
        
        /// <summary>
        /// After the delay, hides the tip panel and brings back the weapon scroll view that
        /// UnlockTipBtnPressed hid.
        /// </summary>
        IEnumerator PopEquipmentScrollView(float seconds){
            yield return new WaitForSeconds(seconds);
            if(unlockTipPanel != null){
                unlockTipPanel.SetActive(false);
            }
            
            //Enable EquipmentScrollView 
            if(EquipmentScrollView != null){
                EquipmentScrollView.SetActive(true);
            }
        }
        
        //Play Animation On Unlocktip panel
        IEnumerator PopTipAnimation(float seconds){
            // Slides both halves into their open positions after the delay.
            yield return new WaitForSeconds(seconds);
            if(topTipSprite != null){
                TweenPosition.Begin(topTipSprite, 0.2f, new Vector3(0, 0.43f, 0)).method = UITweener.Method.EaseOut;
            }
            if(bottomTipSprite != null){
                TweenPosition.Begin(bottomTipSprite, 0.2f, new Vector3(0, -0.43f, 0)).method = UITweener.Method.EaseOut;
            }
            
        }
    
        //Play Animation On Unlocktip panel
        IEnumerator PushTipAnimation(float seconds){
            yield return new WaitForSeconds(seconds);
            if(topTipSprite != null){
                TweenPosition.Begin(topTipSprite, 0.2f, new Vector3(0, 1, 0)).method = UITweener.Method.EaseOut;
            }
            if(bottomTipSprite != null){
                TweenPosition.Begin(bottomTipSprite, 0.2f, new Vector3(0, -1, 0)).method = UITweener.Method.EaseOut;
            }
            
        }
        
        /// <summary>
        /// Sets the shared instance before any Start runs, so other scripts can find it early.
        /// </summary>
        void Awake(){
            mInstance = this;
        }
        
        // Use this for initialization
        void Start ()
        {
            // The level bar fill is fixed at 0.35.
            levelSprite.GetComponent<SpriteFillAmountSet>().SetFillAmount(0.35f);
            
            skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
            skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
            
            // GetSkinData has to run before SetSkinData, which reads the index and arrays that it
            // fills.
            GetWeaponData();
            GetSkinData();
            SetSkinData();
            
			// armor buy time
            SetArmorData();
            
            // Installs WebMediator before any upload button can open the web view.
            WebMediator.Install();
        }
        
        // Update coin
        void Update()
        {
            // Refreshed every frame, so coin changes from purchases and share rewards appear
            // immediately.
            coinNumLabel.text = " x "+GrowthManagerKit.GetCoins().ToString();
        }
        
        void OnDestroy(){
            // Clears the static reference only if it still points here, so a newer instance is not
            // cleared.
            if (mInstance == this) {
                mInstance = null;
            }
        }
        
        /// <summary>
        /// Creates one weapon prefab copy per enabled weapon under the table, hands each copy its
        /// item info, and lays the table out. It then fills the slot windows, even when no weapon
        /// list came back.
        /// </summary>
        private void GetWeaponData(){
            
            gItemInfo = GrowthManagerKit.GetUserAllEnabledWeaponItemInfo();
            
            if (gItemInfo != null)
            {
                newWeaponObj = new GameObject[gItemInfo.Length];
                
                // update table: moving in weapon prefab
                weaponObjParent.GetComponent<UITable>().columns = gItemInfo.Length;
        
                for (int i = 0; i < gItemInfo.Length; i++)
                {
                    // Each copy takes the prefab's position, rotation and scale. Those are set
                    // again after parenting, so the new parent does not change them.
                    newWeaponObj[i] = Instantiate(weaponPrefab, weaponPrefab.transform.position, weaponPrefab.transform.rotation) as GameObject;
                    newWeaponObj[i].transform.parent = weaponObjParent;
                    newWeaponObj[i].transform.localScale = weaponPrefab.transform.localScale;
                    
                    newWeaponObj[i].transform.position = weaponPrefab.transform.position;
                    newWeaponObj[i].transform.rotation = weaponPrefab.transform.rotation;
    
                    if (gItemInfo[i] != null) {
                        newWeaponObj[i].GetComponent<UIProfileWeaponPrefab>().gItemInfo = gItemInfo[i];
                    }
                    else {
                        Debug.Log("gItemInfo[i] is null");
                    }
                }
                
                // Runs after all children are added, so the table positions the full set at once.
                weaponObjParent.GetComponent<UITable>().Reposition();
            }
            
            SetEquipWindow();
        }
        
		// Weapon set equip to window
        private void SetEquipWindow(){
            
            // Each of the eight windows gets ReadData(info, locked). With a limit of 5 and 3
            // weapons equipped, windows 0 to 2 show weapons, 3 and 4 are empty but unlocked, and 5
            // to 7 are locked.
            equipLimitedNum = GrowthManagerKit.GetCurWeaponEquipLimitedNum();
            gItemInfoEquiped = GrowthManagerKit.GetCurEquippedWeaponItemInfoList();
    
            if (gItemInfoEquiped != null){
                //gItemInfoEquiped exist however less than limited num.
                if(gItemInfoEquiped.Length < equipLimitedNum){
                    for(int i=0;i<Max_EquipLimited_Num;i++){
                        //Equipped
                        if(i<gItemInfoEquiped.Length){
                            equipedWindow[i].GetComponent<UIProfileEquipedDisplay>().ReadData(gItemInfoEquiped[i],false);
                        }
                        //Unlocked but not equipped yet - null gItemInfo
                        else if(i<equipLimitedNum){
                            equipedWindow[i].GetComponent<UIProfileEquipedDisplay>().ReadData(null,false);
                        }
                        //Not unlocked - null gItemInfo
                        else{
                            equipedWindow[i].GetComponent<UIProfileEquipedDisplay>().ReadData(null,true);
                        }
                    }
                }
                //gItemInfoEquiped exist and are equal to limited num.
                else if(gItemInfoEquiped.Length == equipLimitedNum){
                    for(int i=0;i<Max_EquipLimited_Num;i++){
                        //Equipped
                        if(i<gItemInfoEquiped.Length){
                            equipedWindow[i].GetComponent<UIProfileEquipedDisplay>().ReadData(gItemInfoEquiped[i],false);
                        }
                        //Not unlocked - null gItemInfo
                        else{
                            equipedWindow[i].GetComponent<UIProfileEquipedDisplay>().ReadData(null,true);
                        }
                    }
                }
                else{
                    // More equipped weapons than unlocked slots only logs, and the windows keep
                    // their previous contents.
                    Debug.Log("Error : gItemInfoEquiped.Length > equipLimitedNum");
                }
            }
            //gItemInfoEquipedList not exist.
            else{
                // With no equipped list, the first equipLimitedNum windows are empty and unlocked
                // and the rest are locked.
                for(int i=0;i<Max_EquipLimited_Num;i++){
                    //Not equiped yet - null gItemInfo
                    if(i<equipLimitedNum){
                        equipedWindow[i].GetComponent<UIProfileEquipedDisplay>().ReadData(null,false);
                    }
                    //Not unlocked - null gItemInfo
                    else{
                        equipedWindow[i].GetComponent<UIProfileEquipedDisplay>().ReadData(null,true);
                    }
                }
            }
        }
        
		// update weapon menu when child weapon is clicked
        public void UpdateWeaponData(){
            // Re-reads the weapons and pushes each item into the existing prefab copy at the same
            // index, then rebuilds the slot windows.
            gItemInfo = GrowthManagerKit.GetUserAllEnabledWeaponItemInfo();
            if (gItemInfo != null)
            {
                for (int i = 0; i < gItemInfo.Length; i++)
                {
                    if (gItemInfo[i] != null) {
                        newWeaponObj[i].GetComponent<UIProfileWeaponPrefab>().gItemInfo = gItemInfo[i];
                        newWeaponObj[i].GetComponent<UIProfileWeaponPrefab>().ReadData(gItemInfo[i]);
                    }
                    else {
                        Debug.Log("gItemInfo[i] is null");
                    }
                }
            }
            
            //Set equip new weapon to Window. When player click window , it can unset the weapon.
            SetEquipWindow();
        }
        
        //Get user all enabled skin info
        private void GetSkinData(){
            
            // Loads the skin names and items, records each mId_3, and finds the equipped skin by
            // display name to set the starting index and the used id. If nothing matches, those
            // fields stay at their defaults of 0.
            skinNameList = GrowthManagerKit.GetUserAllEnabledSkinName();
         
            gSkinItemInfo = GrowthManagerKit.GetUserAllEnabledSkinItemInfo();
            
            curSkinInfo = GrowthManagerKit.GetCurSettedSkinInfo();
            
            skinNum = gSkinItemInfo.Length;
            
            idList = new int[skinNum];
            
            for(int i = 0;i<skinNum;i++){
                
                
                idList[i] = gSkinItemInfo[i].mId.mId_3;
                if(gSkinItemInfo[i].mNameDisplay == curSkinInfo.mNameDisplay){
                    // An mId_3 of 5 gives material index 4.
                    curSkinId = idList[i]-1;
                    skinUsingId = idList[i]-1;
                    curSkinIndexinIdList = i;        
                }
            }
        }
        
        //Show target skin on skin page and disable set button
        private void SetSkinData(){
            
            // Applies the materials, shows the display name, and enables the Set button only when
            // the previewed skin differs from the one in use.
            setMaterial(curSkinId);
            
            skinDisNameLabel.text = gSkinItemInfo[curSkinIndexinIdList].mNameDisplay;
            
            if(curSkinId == skinUsingId){
                setSkinBtn.gameObject.transform.GetComponent<UIImageButton>().isEnabled = false;
                skinSetLabel.text = "Equipped";
            }
            else{
                setSkinBtn.gameObject.transform.GetComponent<UIImageButton>().isEnabled = true;
                skinSetLabel.text = "Set";
            }
            
        }

        //Change The Character Skin
        private void ChangeMaterial(Material hatMat,Material bodyMat){
            
            // The hat gets its own material, and all six body parts share the one body material.
            hat.transform.renderer.material = hatMat;
            body1.transform.renderer.material = bodyMat;
            body2.transform.renderer.material = bodyMat;
            body3.transform.renderer.material = bodyMat;
            body4.transform.renderer.material = bodyMat;
            body5.transform.renderer.material = bodyMat;
            body6.transform.renderer.material = bodyMat;
        }
        
	    // Change Material By id
         private void setMaterial(int skinId) {
			 // skinId must be between 0 and skinTotalNum minus one, since it indexes both material
			 // arrays directly.
			 ChangeMaterial(hatSkin[skinId], bodySkin[skinId]);
        }
        
        /// <summary>
        /// Loads the page, sets a top margin of one seventh of the screen height, then shows the
        /// view. At a height of 1536 the margin is 219, because integer division drops the
        /// fraction.
        /// </summary>
        private void ActivateWebView()
        {            
            WebMediator.LoadUrl("https://minecraft.net/login");
            
            // For iPad Full Screen View
            WebMediator.SetMargin(0,Screen.height/7,0,0);
            
            WebMediator.Show();                
        }
                
        private void DeactivateWebView()
        {
            // Hides the view, then replaces its page with a blank one.
            WebMediator.Hide();
            WebMediator.LoadUrl("about:blank");
        }
        
        //type 0: "d:h:m:s"; other types: "XdayYhourZminute"
        public static string parseTimeSeconds(int t, int type)
        {
            string timeStr = string.Empty;
            
            // Days are split off first, and the remainder of the day is split into hours, minutes
            // and seconds.
            if(t>=86400)
            {
                int d = System.Convert.ToInt16(t/86400);
                int h = System.Convert.ToInt16((t%86400)/3600);
                int m = System.Convert.ToInt16(((t%86400)%3600)/60);
                int s = System.Convert.ToInt16(((t%86400)%3600)%60);
                if(type == 0) timeStr = d+":"+h+":"+m+":"+s;
                else timeStr = d+"day"+h+"hour"+m+"minute";
            }
            else if(t>=3600)
            {
                int h = System.Convert.ToInt16(t/3600);
                int m = System.Convert.ToInt16((t%3600)/60);
                int s = System.Convert.ToInt16((t%3600)%60);
                if(type == 0) timeStr = h+":"+m+":"+s;
                else timeStr = h+"hour"+m+"minute";
            }
            else if(t>=60)
           {
                int m = System.Convert.ToInt16(t/60);
                int s = System.Convert.ToInt16(t%60);
                timeStr = m+":"+s;
            }
            else
            {
                int s = System.Convert.ToInt16(t);
                timeStr = s.ToString();
            }
            
            return timeStr;
        }
}
