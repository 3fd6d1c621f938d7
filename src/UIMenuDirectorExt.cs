/*
 * Receives UI button and game events and forwards each to the UIMenuDirector singleton as panel
 * pops and pushes, scene changes and Gen…Event calls. Awake publishes the component through the
 * static mInstance and OnDestroy clears it, so other code can reach it only while it is alive.
 * Most handlers are one or two forwarding calls. The weapon upgrade handler checks the weapon's
 * level and the coin balance first. A few handlers write PlayerPrefs flags, change the store's
 * purchase status or reload the scene.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIMenuDirectorExt : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. With more than one instance, the last one to wake
	/// wins, and destroying any of them sets this to null.
	/// </summary>
	public static UIMenuDirectorExt mInstance = null;

	#region Btn Press Event
	/// <summary>
	/// Pause pops the pause panel and Resume pushes it; each raises its own event.
	/// </summary>
	public void PauseBtnPressed() {
		UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.PausePanel);
	    UIMenuDirector.mInstance.GenGamePauseEvent();
	}
	/// <summary>
	/// Pops the game-over panel and pushes the control panel before raising the game-over event.
	/// </summary>
	public void GameOverEvent() {
		UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.GameOverPanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.CtrlPanel);
		
        UIMenuDirector.mInstance.GenGameOverEvent();
	}
	public void MenuBtnPressed() {
		UIMenuDirector.mInstance.ToScene(UIMenuDirector.SceneTag.MainMenu);
        UIMenuDirector.mInstance.GenGameMenuEvent();
	}
	
	/// <summary>
	/// Pushes both the pause panel and the game-over panel, then raises the restart event.
	/// </summary>
	public void RestartBtnPressed() {
		UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.PausePanel);
		UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.GameOverPanel);
      
		UIMenuDirector.mInstance.GenGameResartEvent();
	}
	public void ResumeBtnPressed() {
		UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.PausePanel);
		UIMenuDirector.mInstance.GenGameResumeEvent();
	}
	/// <summary>
	/// Changes to whatever scene the director holds as current; the overload below takes the scene
	/// explicitly. Both raise the play event after the scene change call.
	/// </summary>
	public void PlayBtnPressed() {
        UIMenuDirector.mInstance.ToScene(UIMenuDirector.mInstance.curSceneTag);        
		UIMenuDirector.mInstance.GenGamePlayEvent();
	}
    public void PlayBtnPressed(UIMenuDirector.SceneTag sTag) {
        UIMenuDirector.mInstance.ToScene(sTag);
        UIMenuDirector.mInstance.GenGamePlayEvent();
    }

    /// <summary>
    /// Switches the director to the picture for the chosen mode and raises the mode-select event
    /// with the same tag.
    /// </summary>
    public void ModBtnPressed(UIMenuDirector.SceneModTag mtag) {
        UIMenuDirector.mInstance.ToSelectedModPic(mtag);
        UIMenuDirector.mInstance.GenGameModSelectEvent(mtag);
    }

    /// <summary>
    /// Asks the Game Center binding to show the leaderboard with the all-time scope; no director
    /// event is raised.
    /// </summary>
    public void LeaderboardBtnPressed() {
        GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
    }
    /// <summary>
    /// Passes the sprite name on unchanged as the prop event's argument.
    /// </summary>
    public void PropBtnPressed(string spriteName) {
		UIMenuDirector.mInstance.GenPropEvent(spriteName);

    }

    public void FacebookBtnPressed() {

		UIMenuDirector.mInstance.GenFacebookEvent();

    }
    public void TwitterBtnPressed() {
		UIMenuDirector.mInstance.GenTwitterEvent();
    }

    public void FireBtnPressed() {
		UIMenuDirector.mInstance.GenFireEvent();
    }
    
    /// <summary>
    /// Aim and jump only write an int flag of 1 to PlayerPrefs under "OnAim" or "OnJump". Nothing
    /// here resets the flags, and no event is raised.
    /// </summary>
    public void AimBtnPressed() {
        PlayerPrefs.SetInt("OnAim", 1);
    }
    public void JumpBtnPressed() {
        PlayerPrefs.SetInt("OnJump", 1);
    }
    public void RightTapPressed() {
        UIMenuDirector.mInstance.GenRightTapEvent();
    }

    /// <summary>
    /// The CNR button below behaves the same way: both only change to the given scene, without
    /// raising an event.
    /// </summary>
    public void SinglePlayerBtnPressed(UIMenuDirector.SceneTag mtag) {
        UIMenuDirector.mInstance.ToScene(mtag);
    }
    public void CNRBtnPressed(UIMenuDirector.SceneTag mtag) {
        UIMenuDirector.mInstance.ToScene(mtag);
    }
    /// <summary>
    /// The coin threshold depends on weapon and current level, for example Deagle needs 800 at
    /// level 1 and 3000 at level 2. With enough coins the verify panel opens, otherwise the tips
    /// panel does. The upgrade event fires in both cases. Any other weapon or level does nothing at
    /// all.
    /// </summary>
    public void UpgradeBtnPressed(UserDataKit.Weapon_Type mtag) {
        if (mtag == UserDataKit.Weapon_Type.Deagle)
        {
            if (UserDataKit.GetWeaponLevel(mtag) == 1)
            {
                // The comparison is inclusive, so exactly 800 coins is enough.
                if (UserDataKit.GetCoins() >= 800)
                {
                    // The weapon is stored on the director only in the enough-coins branch, just
                    // before the verify panel pops.
                    UIMenuDirector.mInstance.SetWeaponType(mtag);
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.VerifyPanel);
                }
                else
                {
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.TipsPanel);
                }
                UIMenuDirector.mInstance.GenUpgradeEvent(mtag);
            }
            else if (UserDataKit.GetWeaponLevel(mtag) == 2)
            {
                if (UserDataKit.GetCoins() >= 3000)
                {
                    UIMenuDirector.mInstance.SetWeaponType(mtag);
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.VerifyPanel);
                }
                else
                {
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.TipsPanel);
                }
                UIMenuDirector.mInstance.GenUpgradeEvent(mtag);
            }
        }
        else if (mtag == UserDataKit.Weapon_Type.M4)
        {
            if (UserDataKit.GetWeaponLevel(mtag) == 1)
            {
                if (UserDataKit.GetCoins() >= 2000)
                {
                    UIMenuDirector.mInstance.SetWeaponType(mtag);
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.VerifyPanel);
                }
                else
                {
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.TipsPanel);
                }
                UIMenuDirector.mInstance.GenUpgradeEvent(mtag);
            }
            else if (UserDataKit.GetWeaponLevel(mtag) == 2)
            {
                if (UserDataKit.GetCoins() >= 10000)
                {
                    UIMenuDirector.mInstance.SetWeaponType(mtag);
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.VerifyPanel);
                }
                else
                {
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.TipsPanel);
                }
                UIMenuDirector.mInstance.GenUpgradeEvent(mtag);
            }
        }
        else if (mtag == UserDataKit.Weapon_Type.AK)
        {
            if (UserDataKit.GetWeaponLevel(mtag) == 1)
            {
                if (UserDataKit.GetCoins() >= 4000)
                {
                    UIMenuDirector.mInstance.SetWeaponType(mtag);
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.VerifyPanel);
                }
                else
                {
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.TipsPanel);
                }
                UIMenuDirector.mInstance.GenUpgradeEvent(mtag);
            }
            else if (UserDataKit.GetWeaponLevel(mtag) == 2)
            {
                if (UserDataKit.GetCoins() >= 20000)
                {
                    UIMenuDirector.mInstance.SetWeaponType(mtag);
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.VerifyPanel);
                }
                else
                {
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.TipsPanel);
                }
                UIMenuDirector.mInstance.GenUpgradeEvent(mtag);
            }
        }
        else if (mtag == UserDataKit.Weapon_Type.Rifle)
        {
            if (UserDataKit.GetWeaponLevel(mtag) == 1)
            {
                if (UserDataKit.GetCoins() >= 1000)
                {
                    UIMenuDirector.mInstance.SetWeaponType(mtag);
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.VerifyPanel);
                }
                else
                {
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.TipsPanel);
                }
                UIMenuDirector.mInstance.GenUpgradeEvent(mtag);
            }
            else if (UserDataKit.GetWeaponLevel(mtag) == 2)
            {
                if (UserDataKit.GetCoins() >= 5000)
                {
                    UIMenuDirector.mInstance.SetWeaponType(mtag);
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.VerifyPanel);
                }
                else
                {
                    UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.TipsPanel);
                }
                UIMenuDirector.mInstance.GenUpgradeEvent(mtag);
            }
        }
        
    }
    /// <summary>
    /// Cancel and verify-OK both push the verify panel; they differ only in the event they raise.
    /// </summary>
    public void CancelBtnPressed()
    {
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.VerifyPanel);
        UIMenuDirector.mInstance.GenCancelEvent();
    }
    public void VerifyOKBtnPressed() {
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.VerifyPanel);
        UIMenuDirector.mInstance.GenVerifyOKEvent();
    }
    /// <summary>
    /// Pushes the tips panel and raises its OK event.
    /// </summary>
    public void TipsOKBtnPressed() {
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.TipsPanel);
        UIMenuDirector.mInstance.GenTipsOKEvent();
    }
    public void StoreBtnPressed() {
        UIMenuDirector.mInstance.ToScene(UIMenuDirector.SceneTag.Store);
    }
    /// <summary>
    /// Pushes the weapons, tips and verify panels before popping the coins panel.
    /// </summary>
    public void CoinsBtnPressed() {
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.WeaponsPanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.TipsPanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.VerifyPanel);
        UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.CoinsPanel);
    }
    /// <summary>
    /// Sets the "AddBullet" PlayerPrefs flag to 1 before raising the add-bullet event.
    /// </summary>
    public void AddBulletBtnPressed() { 
        PlayerPrefs.SetInt("AddBullet", 1);
        UIMenuDirector.mInstance.GenAddBulletEvent();
    }
    /// <summary>
    /// Quit, respawn and restart all push the same three end-of-life panels. Quit raises the same
    /// restart event as CRRestartBtnPressed, while respawn raises its own event.
    /// </summary>
    public void QuitBtnPressed() {
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouDiePanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouLosePanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouWinPanel);
        UIMenuDirector.mInstance.GenCRRestartEvent();
    }
    public void RespawnBtnPressed() {
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouDiePanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouLosePanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouWinPanel);
        UIMenuDirector.mInstance.GenRespawnEvent();
    }
    public void CRRestartBtnPressed() {
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouDiePanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouLosePanel);
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.YouWinPanel);
        UIMenuDirector.mInstance.GenCRRestartEvent();

    }

    /// <summary>
    /// Chooses by the director's isChat flag: it pushes the chat panel when the flag is set and
    /// pops it otherwise. The flag itself is not changed here.
    /// </summary>
    public void ChatBtnPressed() {
        if (UIMenuDirector.mInstance.isChat)
            UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.ChatPanel);
        else
            UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.ChatPanel);
    }
    public void SendMsgBtnPressed() {
    }
    /// <summary>
    /// Each of these four handlers forwards to the matching director event.
    /// </summary>
    public void BottomUpBtnPressed() {
        
        UIMenuDirector.mInstance.BottomUpEvent();
    }
    public void BottomDownBtnPressed() {
        
        UIMenuDirector.mInstance.BottomDownEvent();
    }
    public void TopUpBtnPressed() {
        
        UIMenuDirector.mInstance.TopUpEvent();
    }
    public void TopDownBtnPressed() {
        
        UIMenuDirector.mInstance.TopDownEvent();
    }
    /// <summary>
    /// Raises the same TopDownEvent as TopDownBtnPressed.
    /// </summary>
    public void PushChatTextBtnPressed() {
        UIMenuDirector.mInstance.TopDownEvent();
    }

    /// <summary>
    /// Shows the loading root and sets the new-round flag before reloading the current level. The
    /// flag has to be set before the reload so the reloaded scene can see it.
    /// </summary>
    public void StrongHoldNewRoundBtnPressed () {
        UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.UIRootLoading);
        CNRMultiplayerManager.mInstance.isNewRoundLogic = true;
        // loadedLevel is the build index of the running scene, so this reloads the same scene.
        Application.LoadLevel (Application.loadedLevel);
    }

    /// <summary>
    /// Pops the result panel first, then hands every argument unchanged to the director's
    /// ReadResult.
    /// </summary>
    public void PopResultPanelEvent (TeamType winTeam, PlayerInfo myPInfo, GrowthGameRatingTag myRating, List<GrowthGameRatingTag> copRatingList, List<GrowthGameRatingTag> robberRatingList, List<PlayerInfo> copRankInfoList, List<PlayerInfo> robberRankInfoList) {
        UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.ResultPanel);
        UIMenuDirector.mInstance.ReadResult (winTeam, myPInfo, myRating, copRatingList, robberRatingList, copRankInfoList, robberRankInfoList);
        
    }

    /// <summary>
    /// Pushes the result panel; no event is raised.
    /// </summary>
    public void PushResultPanelEvent () {
        UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.ResultPanel);       
    }

    /// <summary>
    /// Forwards straight to the director.
    /// </summary>
    public void EnableNewRoundBtn () {
        UIMenuDirector.mInstance.EnableNewRoundBtn();
    }
    /// <summary>
    /// Result codes: 0 pops the win panel, 1 the lose panel and 2 the die panel; any other value
    /// does nothing.
    /// </summary>
    public void CRGameOverEvent(int result) {
        if (result == 0)
        {
            UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.YouWinPanel);
        }
        else if (result == 1)
        {
            UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.YouLosePanel);
        }
        else if (result == 2)
        {
            UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.YouDiePanel);
        }
    }
    /// <summary>
    /// Only marks the store director's purchase status as Processing.
    /// </summary>
    public void BuyBtnPressed(UIStoreBtnEvent.ButtonName Item) {
        UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Processing;

    }
    #endregion
	/// <summary>
	/// Publishes this instance for the static accessor; any component that reads mInstance before
	/// this Awake runs finds it null.
	/// </summary>
	void Awake() {
		mInstance = this;
	}
	void OnDisable() {
	}
	/// <summary>
	/// Clears the static reference so it does not point at a destroyed object.
	/// </summary>
	void OnDestroy() {
		mInstance = null;
	}
	// Use this for initialization
	void Start () {	 
	}
	
	// Update is called once per frame
	void Update () {
	 
	}
}
