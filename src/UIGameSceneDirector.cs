/*
 * Runs the in-game medkit and armor purchase buttons. A press checks the player's coins, raises a
 * static event so other code can apply the effect, and swaps the button for a price or "Lack" tip
 * that a coroutine reverts after one second. The medkit then recharges over 180 seconds, shown as
 * a fill, and is re-enabled only while health is below 100. The armor button is re-enabled through
 * UpdateArmorDurabilityDisplay. The static mInstance is set in Awake and cleared in OnDestroy only
 * if it still points here.
 */
using UnityEngine;
using System.Collections;

public class UIGameSceneDirector : MonoBehaviour
{
    /*购买新增随身护甲*/
    public UIImageButton addArmorBtn;
    public UISprite addArmorBackgroudF;
    public UISprite addArmorBackgroudB;
    public GameObject addArmorTip;
    public UILabel addArmorTipLabel;

    public UIImageButton mediKitBtn;
    public UISprite mediKitBackgroudF;
    public UISprite mediKitBackgroudB;
    public GameObject mediKitTip;
    public UILabel mediKitTipLabel;

	/// <summary>
	/// Seconds accumulated toward the 180-second medkit recharge; reset to 0 when the recharge
	/// completes.
	/// </summary>
	private float fMediTime = 0f;
	/// <summary>
	/// False while recharging. It starts false, so the first recharge runs from scene start.
	/// </summary>
	private bool  canUseMediKit;
	/// <summary>
	/// Lets Update enable or disable the medkit button only when health changes, instead of every
	/// frame.
	/// </summary>
	private int   preBlood; // 上一时刻的生命值


    public static UIGameSceneDirector mInstance = null;
    public delegate void MediKitEventHandler();
    public delegate void AddArmorEventHandler();

    /// <summary>
    /// Coin cost of one medkit. The "Lack" tip is shown when the player has fewer coins than this.
    /// </summary>
    private const int mediKitPrice = 30;

    public static event MediKitEventHandler OnMediKit;
    public static event AddArmorEventHandler OnAddArmor;



    public void MediKitBtnPressed()
    {
        Debug.Log("MediKitBtnPressed");
        // On success the coins are spent before the event is raised, and the recharge restarts
        // because canUseMediKit becomes false. Both branches hide the button and show the tip for
        // one second.
        if (GrowthManagerKit.GetCoins() >= mediKitPrice)
        {
            GrowthManagerKit.SubCoins(mediKitPrice);
            canUseMediKit = false;
            this.mediKitBtn.GetComponent<UIImageButton>().isEnabled = false;
            GenMediKitEvent();
            mediKitBtn.gameObject.SetActive(false);
            mediKitTipLabel.text = " - "+mediKitPrice;
            mediKitTip.SetActive(true);
            StartCoroutine(PushMediKitTip(1f));
        }
        else
        {
            mediKitBtn.gameObject.SetActive(false);
            mediKitTipLabel.text = "  Lack";
            mediKitTip.SetActive(true);
            StartCoroutine(PushMediKitTip(1f));
        }
    }


    /// <summary>
    /// Restores the button and hides the tip after the delay. The enabled state is not changed
    /// here, so a bought medkit stays disabled until the recharge ends.
    /// </summary>
    IEnumerator PushMediKitTip(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        mediKitBtn.gameObject.SetActive(true);
        mediKitTip.SetActive(false);
    }

    /// <summary>
    /// Raises the event only when a handler is attached. If none is attached, the coins have still
    /// been spent.
    /// </summary>
    public void GenMediKitEvent()
    {
        if (OnMediKit != null)
        {
            OnMediKit();
        }
    }


    public void AddArmorBtnPressed()
    {
        Debug.Log("AddArmorBtnPressed");

        // The price is read from the current armor info, and this method subtracts no coins.
        int price = CNRMultiplayerManager.mInstance.myArmorInfo.mSinglePrice;
        if (GrowthManagerKit.GetCoins() >= price)
        {
            GenAddArmorEvent();
            addArmorBtn.GetComponent<UIImageButton>().isEnabled = false;
            addArmorTipLabel.text = " - " + price;
            addArmorBtn.gameObject.SetActive(false);
            addArmorTip.SetActive(true);
            StartCoroutine(PushAddArmorTip(1f));
        }
        else
        {
            addArmorTipLabel.text = "  Lack";
            addArmorBtn.gameObject.SetActive(false);
            addArmorTip.SetActive(true);
            StartCoroutine(PushAddArmorTip(1f));
        }
    }

    public void GenAddArmorEvent()
    {               
        if (OnAddArmor != null)
        {
            OnAddArmor();
        }
    }

    IEnumerator PushAddArmorTip(float seconds)
    {

        yield return new WaitForSeconds(seconds);
        addArmorBtn.gameObject.SetActive(true);       
        addArmorTip.SetActive(false);
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        // Clears the field only if it still refers to this object, so a newer director registered
        // in its own Awake is not wiped.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

	// Use this for initialization
	void Start () {
        if (mediKitBtn != null)
        {
            mediKitBtn.GetComponent<UIImageButton>().isEnabled = false;
        }

        if (addArmorBtn != null)
        {
            addArmorBtn.GetComponent<UIImageButton>().isEnabled = false;
        }
		
		// Records baseline health so the first recharged Update does not treat the starting value
		// as a change.
		preBlood = PlayerLogic.mInstance.blood;

        SetArmorDurabilityDisplay();
	}
	
	// Update is called once per frame
	void Update () {
		// Trace: after 90 seconds the fill is 0.5. At 180 seconds the timer resets, the flag turns
		// true, and the button is enabled only if health is below 100.
		if( canUseMediKit == false )
		{
			fMediTime += Time.deltaTime;
			mediKitBackgroudF.fillAmount = fMediTime/180;
			
			if( fMediTime >= 180 )
			{
				fMediTime = 0;
				canUseMediKit = true;
				
				if(PlayerLogic.mInstance.blood < 100)
					mediKitBtn.GetComponent<UIImageButton>().isEnabled = true;
				else
					mediKitBtn.GetComponent<UIImageButton>().isEnabled = false;
			}
		}
		else
		{
			// Once recharged, the button is re-enabled when health has changed and is between 1
			// and 99, and disabled when health changes to 0 or below. If health is unchanged, the
			// button keeps its current state.
			if( PlayerLogic.mInstance.blood > 0 )
			{
				if( PlayerLogic.mInstance.blood < 100 && (preBlood != PlayerLogic.mInstance.blood) )
				{
					mediKitBtn.GetComponent<UIImageButton>().isEnabled = true;
					preBlood = PlayerLogic.mInstance.blood;
				}
			}
			else if(preBlood != PlayerLogic.mInstance.blood)
			{
				mediKitBtn.GetComponent<UIImageButton>().isEnabled = false;
				preBlood = PlayerLogic.mInstance.blood;
			}
		}
	}

    /// <summary>
    /// Gives every button state the same background sprite, so the armor logo looks the same
    /// whether enabled or not, and gives the foreground fill its own sprite. Needs myArmorInfo to
    /// be set before Start runs.
    /// </summary>
    private void SetArmorDurabilityDisplay()
    {
        addArmorBtn.normalSprite = CNRMultiplayerManager.mInstance.myArmorInfo.mInGameLogoSpriteNameBg;
        addArmorBtn.pressedSprite = CNRMultiplayerManager.mInstance.myArmorInfo.mInGameLogoSpriteNameBg;
        addArmorBtn.hoverSprite = CNRMultiplayerManager.mInstance.myArmorInfo.mInGameLogoSpriteNameBg;
        addArmorBtn.disabledSprite = CNRMultiplayerManager.mInstance.myArmorInfo.mInGameLogoSpriteNameBg;
        addArmorBtn.GetComponentInChildren<UISprite>().spriteName = CNRMultiplayerManager.mInstance.myArmorInfo.mInGameLogoSpriteNameBg;
        addArmorBackgroudF.spriteName = CNRMultiplayerManager.mInstance.myArmorInfo.mInGameLogoSpriteNameFg;
    }

    /// <summary>
    /// durabilityPercent is durability in percent: below 100 the armor can be bought again, and 100 or more
    /// disables the button.
    /// </summary>
    public void UpdateArmorDurabilityDisplay(int durabilityPercent)
    {
        // For example, 40 gives a fill of 0.4 and enables the button.
        addArmorBackgroudF.GetComponent<UISprite>().fillAmount = durabilityPercent * 0.01f;
        Debug.Log(addArmorBackgroudF.GetComponent<UISprite>().fillAmount);
        if (durabilityPercent < 100)
        {
            addArmorBtn.GetComponent<UIImageButton>().isEnabled = true;
        }
        else
        {
            addArmorBtn.GetComponent<UIImageButton>().isEnabled = false;
        }
    }
}
