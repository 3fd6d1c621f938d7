/*
 * Runs the in-game menus from a single component. Awake looks up each panel and button by name and
 * hides the panels. PopPanel and PushPanel then show or hide a panel chosen by PanelTag. UI
 * buttons call the Gen* methods, which raise static events for other scripts; the component
 * subscribes its own VerifyOKUpgrade to OnVerifyOK, so the verify panel's OK charges coins and
 * raises a weapon level. Scene changes go through ToScene and ToSelectedModPic, which record
 * curSceneTag and load a level by name, sometimes behind a half-second loading screen. Update
 * checks the multiplayer connection flag every frame to toggle the lost-connection panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMenuDirector : MonoBehaviour
{
    /// <summary>
    /// Scene objects that Awake fills by name through GameObject.Find. Any of them can be null when
    /// the loaded scene has no object of that name, which is why most uses check for null first.
    /// </summary>
    private GameObject pausePanel;
    private GameObject gameOverPanel;
    private GameObject toolBarPanel;
    private GameObject ctrlPanel;
    private GameObject backSprite;
    private GameObject goBackground1;
    private GameObject goBackground2;
   
    private GameObject verifyPanel;
    private GameObject tipsPanel;
    private GameObject coinsPanel;

    private GameObject weaponsPanel;
    /// <summary>
    /// Weapon for the pending upgrade. SetWeaponType writes it; PopPanel(VerifyPanel) and
    /// VerifyOKUpgrade both read it.
    /// </summary>
    private UserDataKit.Weapon_Type wTag;

    private GameObject addBulletTipsPanel;
    private GameObject addBulletTipsLabel;

    private GameObject coinTipsPanel;

    private GameObject lostConnectionPanel;
    
    private GameObject chatTextPanel;
    private GameObject chatText;
    /// <summary>
    /// GenSendMsgEvent sets this back to true each time a message is sent.
    /// </summary>
    public bool isShowChatText = true;
    
    private GameObject youwinPanel;
    private GameObject youlosePanel;
    private GameObject youdiePanel;
    
    private GameObject lobbyPanel;
    
    private GameObject leftPanel;
    private GameObject rightPanel;
    private GameObject topPanel;

    private GameObject chatBar;
    private GameObject bottomUpBtn;
    private GameObject topDownBtn;
    
    private GameObject verifyLabel;
    
    private GameObject chatPanel;
    private GameObject addBulletBtn;
    private GameObject pushChatTextBtn;
    
    /// <summary>
    /// These two are not looked up in Awake, so they are set from outside, for example in the
    /// Inspector. PopPanel and PushPanel skip them while they are null.
    /// </summary>
    public GameObject mUIRootLoading;
    public GameObject lUIRootLoading;
    /// <summary>
    /// True while the chat panel is shown through PopPanel. It becomes false on
    /// PushPanel(ChatPanel) and in Start.
    /// </summary>
    public bool isChat;
    public bool isSwitched;
    
    private GameObject resultPanel;
    private GameObject newRoundBtn;
    /// <summary>
    /// Target of ReadResult. Its ResultInfoListDataReader component draws the end-of-round tables.
    /// </summary>
    public GameObject resultInfoList;
    
    private GameObject AimBtn;
  
    /// <summary>
    /// GetSceneNameByTag turns each value into a level name, for example CNR into "CRScene1"; Nil
    /// gives null.
    /// </summary>
    public enum SceneTag
    {
        Nil,
        MainMenu,
        FreeRun,
        FreeRun2,
        MultiplayerLocal,
        SinglePlayer,
        CNR,
        Store,
    }

    /// <summary>
    /// ToSelectedModPic acts on values 1, 2, 4, 5 and 6. SceneModTag_3 and Nil fall to its default
    /// and change nothing.
    /// </summary>
    public enum SceneModTag
    {
        Nil,
        SceneModTag_1,
        SceneModTag_2,
        SceneModTag_3,
        SceneModTag_4,
        SceneModTag_5,
        SceneModTag_6,
    }

    public enum MenuSubSceneTag
    {
        Nil,
        MenuSubSceneTag_2,
    }

    /// <summary>
    /// Each value keys a case in PopPanel and PushPanel. Values with no case there, such as
    /// LeftPanel, RightPanel, TopPanel and ChatBar, reach the default branch and do nothing.
    /// </summary>
    public enum PanelTag
    {
        Nil,
        PausePanel,
        GameOverPanel,
        ToolBarPanel,
        CtrlPanel,
        VerifyPanel,
        TipsPanel,
        CoinsPanel,
        WeaponsPanel,
        AddBulletTipsPanel,
        UIRootLoading,
        LUIRootLoading,
        CoinTipsPanel,
        YouWinPanel,
        YouLosePanel,
        YouDiePanel,
        LobbyPanel,
        ChatPanel,
        LeftPanel,
        RightPanel,
        TopPanel,
        ChatBar,
        LostConnection,
        ChatTextPanel,
        ResultPanel
    }

    /// <summary>
    /// Awake sets this to SinglePlayer. ToScene and ToSelectedModPic overwrite it. StartSingleScene
    /// reads it after its delay to choose which level to load.
    /// </summary>
    public SceneTag curSceneTag;

    /// <summary>
    /// The most recently woken instance, cleared in OnDestroy. Other scripts reach this component
    /// through it.
    /// </summary>
    public static UIMenuDirector mInstance;

    /// <summary>
    /// The events are static, so their handler lists outlive any one instance and any scene load.
    /// Each Gen* method checks for null before raising, so raising with no subscribers does
    /// nothing.
    /// </summary>
    public static event GamePauseEventHandler OnGamePaused;
    public static event GameRestartEventHandler OnGameRestart;
    public static event GameMenuEventHandler OnGameMenu;
    public static event GameOverEventHandler OnGameOver;
    public static event GameResumeEventHandler OnGameResume;
    public static event GamePlayEventHandler OnGamePlay;

    public static event GameModSelectEventHandler OnModSelect;

    public static event PropEventHandler OnProp;

    public static event FacebookEventHandler OnFacebook;
    public static event TwitterEventHandler OnTwitter;

    public static event FireEventHandler OnFire;
    public static event AimEventHandler OnAim;
    public static event JumpEventHandler OnJump;

    public static event RightTapEventHandler OnRightTap;

    public static event UpgradeEventHandler OnUpgrade;

    public static event CancelBtnEventHandler OnCancel;
    public static event VerifyOKEventHandler OnVerifyOK;
    
    public static event TipsOKEventHandler OnTipsOK;
    
    public static event AddBulletEventHandler OnAddBullet;

    public static event RespawnEventHandler OnRespawn;
    public static event CRRestartEventHandler OnCRRestart;

    public static event SoundSettingEventHandler OnSoundSetting;

    public static event SendMsgEventHandler OnSendMsg;

    /// <summary>
    /// Most handlers take no arguments. Only mod select, prop, upgrade and send-message pass a
    /// value on.
    /// </summary>
    public delegate void GamePauseEventHandler();
    public delegate void GameRestartEventHandler();
    public delegate void GameMenuEventHandler();
    public delegate void GameOverEventHandler();
    public delegate void GameResumeEventHandler();
    public delegate void GamePlayEventHandler();
    public delegate void GameModSelectEventHandler(SceneModTag sTag);

    public delegate void PropEventHandler(string str);

    public delegate void FacebookEventHandler();
    public delegate void TwitterEventHandler();

    public delegate void FireEventHandler();
    public delegate void AimEventHandler();
    public delegate void JumpEventHandler();

    public delegate void RightTapEventHandler();

    public delegate void UpgradeEventHandler(UserDataKit.Weapon_Type mtag);

    public delegate void CancelBtnEventHandler();
    public delegate void VerifyOKEventHandler();
    
    public delegate void TipsOKEventHandler();
    
    public delegate void AddBulletEventHandler();
    
    public delegate void RespawnEventHandler();
    public delegate void CRRestartEventHandler();

    public delegate void SoundSettingEventHandler();

    public delegate void SendMsgEventHandler(string str);

    #region PanelUI

    /// <summary>
    /// Fades the pause panel's alpha to 1 over 0.5 s, then raises OnGamePaused. Only the alpha
    /// changes; Awake and PushPanel leave the panel's children inactive, so they appear only after
    /// PopPanel(PausePanel).
    /// </summary>
    public void GenGamePauseEvent()
    {
        if (pausePanel != null)
        {
            TweenAlpha.Begin(pausePanel, 0.5f, 1);
        }

        if (OnGamePaused != null)
        {
            OnGamePaused();
        }
    }

    /// <summary>
    /// Raises OnGameRestart if anything subscribed. This method holds no UI state of its own.
    /// </summary>
    public void GenGameResartEvent()
    {
        
        if (OnGameRestart != null)
        {
            OnGameRestart();
        }
    }
    
    public void GenGameMenuEvent()
    {
        
        if (OnGameMenu != null)
        {
            OnGameMenu();
        }
    }

    public void GenGameOverEvent()
    {
        
        if (OnGameOver != null)
        {
            OnGameOver();
        }
    }

    /// <summary>
    /// Fades the pause panel back to alpha 0 over 0.5 s before raising OnGameResume. Its children
    /// stay active until PushPanel(PausePanel).
    /// </summary>
    public void GenGameResumeEvent()
    {
        if (pausePanel != null)
        {
            TweenAlpha.Begin(pausePanel, 0.5f, 0);
        }
        
        if (OnGameResume != null)
        {
            OnGameResume();
        }
    }

    public void GenGamePlayEvent()
    {
        
        if (OnGamePlay != null)
        {
            OnGamePlay();
        }
    }
   
    /// <summary>
    /// ToScene calls this for FreeRun and FreeRun2, just before it starts loading the level, so
    /// subscribers see the mode first.
    /// </summary>
    public void GenGameModSelectEvent(SceneModTag sTag)
    {
        
        if (OnModSelect != null)
        {
            OnModSelect(sTag);
        }
    }

    public void GenPropEvent(string str)
    {
        
        if (OnProp != null)
        {
            OnProp(str);
        }
    }

    public void GenFacebookEvent()
    {
        if (OnFacebook != null)
        {
            OnFacebook();
        }
    }

    public void GenTwitterEvent()
    {
        if (OnTwitter != null)
        {
            OnTwitter();
        }
    }

    public void GenFireEvent()
    {
        
        if (OnFire != null)
        {
            OnFire();
        }
    }

    public void GenAimEvent()
    {
       
        if (OnAim != null)
        {
            OnAim();
        }
    }

    public void GenJumpEvent()
    {
       
        if (OnJump != null)
        {
            OnJump();
        }
    }

    public void GenRightTapEvent()
    {
      
        if (OnRightTap != null)
        {
            OnRightTap();
        }
    }

    /// <summary>
    /// Raises OnUpgrade with the chosen weapon. It neither changes levels nor charges coins;
    /// UpgradeEvent and VerifyOKUpgrade do that.
    /// </summary>
    public void GenUpgradeEvent(UserDataKit.Weapon_Type mtag)
    {
        
        if (OnUpgrade != null)
        {
            OnUpgrade(mtag);
        }
    }

    /// <summary>
    /// Moves a weapon up one level, 1 to 2 or 2 to 3. Any other stored level is left as it is, so 3
    /// is the highest level this method reaches. Example: a Deagle at level 2 becomes 3, and a
    /// second call then changes nothing.
    /// </summary>
    public void UpgradeEvent(UserDataKit.Weapon_Type mtag)
    {
        if (UserDataKit.GetWeaponLevel(mtag) == 1)
        {
            UserDataKit.SetWeaponLevel(mtag, 2);
        }
        else if (UserDataKit.GetWeaponLevel(mtag) == 2)
        {
            UserDataKit.SetWeaponLevel(mtag, 3);
        }
    }

    /// <summary>
    /// Listens to OnVerifyOK: charges the price that Label(Verify) states ("Cost 800 coins to
    /// upgrade?") and upgrades the weapon that SetWeaponType stored.
    /// </summary>
    void VerifyOKUpgrade()
    {
        // With the label "Cost 3000 coins to upgrade?", Split(' ')[1] is "3000" and AddCoins gets
        // -3000. int.Parse throws if the second word is not a number. The coins are taken before
        // UpgradeEvent runs.
        UserDataKit.AddCoins(-int.Parse(verifyLabel.GetComponent<UILabel>().text.Split(' ')[1]));
        UpgradeEvent(wTag);
    }

    public void GenCancelEvent()
    {
        
        if (OnCancel != null)
        {
            OnCancel();
        }
    }
    
    /// <summary>
    /// While this component is alive, VerifyOKUpgrade is among OnVerifyOK's handlers. Raising the
    /// event therefore charges and upgrades in addition to whatever other scripts do.
    /// </summary>
    public void GenVerifyOKEvent()
    {
        
        if (OnVerifyOK != null)
        {
            OnVerifyOK();
        }
    }
    
    public void GenTipsOKEvent()
    {
        
        if (OnTipsOK != null)
        {
            OnTipsOK();
        }
    }

    public void GenAddBulletEvent()
    {
        
        if (OnAddBullet != null)
        {
            OnAddBullet();
        }
    }

    /// <summary>
    /// Logs on every call and logs again only when a respawn handler exists, so the log shows
    /// whether anything was listening.
    /// </summary>
    public void GenRespawnEvent()
    {
        
        Debug.Log("GenRespawnEvent");
        if (OnRespawn != null)
        {
            Debug.Log("GenRespawnEvent  aaa");
            OnRespawn();
        }
    }

    public void GenCRRestartEvent()
    {
        if (OnCRRestart != null)
        {
            OnCRRestart();
        }
    }
    
    public void GenSoundSettingEvent()
    {
        if (OnSoundSetting != null)
        {
            OnSoundSetting();
        }
    }

    /// <summary>
    /// Always makes the chat text visible again and resets the push button's sprites to
    /// "PopChatText", even for an empty message. OnSendMsg is raised only when str is not
    /// string.Empty; a null str is not filtered out.
    /// </summary>
    public void GenSendMsgEvent(string str)
    {
        // Passing false fades the chat text panel in to alpha 1; true would fade it out.
        PushChatTextEvent(false);
        isShowChatText = true;
        pushChatTextBtn.GetComponent<UIImageButton>().normalSprite = "PopChatText";
        pushChatTextBtn.GetComponentInChildren<UISprite>().spriteName = "PopChatText";
        
        if (OnSendMsg != null)
        {
            if(str != string.Empty)
                OnSendMsg(str);
        }
    }
    #endregion

    /// <summary>
    /// Shifts the chat text up 0.7 world units. ResetChatTextPosition subtracts the same amount, so
    /// calls must pair up: two Up calls and one Reset leave it 0.7 higher than where it started.
    /// </summary>
    public void UpChatTextPosition()
    {
        chatText.transform.position = new Vector3(chatText.transform.position.x, chatText.transform.position.y + 0.7f, chatText.transform.position.z);
    }

    public void ResetChatTextPosition()
    {
        chatText.transform.position = new Vector3(chatText.transform.position.x, chatText.transform.position.y - 0.7f, chatText.transform.position.z);
    }
    
    /// <summary>
    /// Slides the chat bar to (0,0,0) over 0.2 s and hides the bottom-up button at once.
    /// BottomDownEvent brings that button back.
    /// </summary>
    public void BottomUpEvent()
    {
        TweenPosition.Begin(chatBar, 0.2f, new Vector3(0, 0, 0)).method = UITweener.Method.EaseOut;
        if (bottomUpBtn != null)
        {
            bottomUpBtn.SetActive(false);
        }
        
    }

    public void BottomDownEvent()
    {
        // Slides the chat bar to y = -240 over 0.2 s. The bottom-up button comes back after the
        // same 0.2 s, once the slide has finished.
        TweenPosition.Begin(chatBar, 0.2f, new Vector3(0, -240, 0)).method = UITweener.Method.EaseOut;
        StartCoroutine(PoPBottomUpBtn(0.2f));
    }
    
    /// <summary>
    /// Pushes the top panel up 200 and the side panels out 400 to each side over 0.4 s. The
    /// top-down button appears after 0.3 s, while the slide is still running. TopDownEvent undoes
    /// this.
    /// </summary>
    public void TopUpEvent()
    {
        TweenPosition.Begin(topPanel, 0.4f, new Vector3(0, 200, 0)).method = UITweener.Method.EaseOut;
        TweenPosition.Begin(leftPanel, 0.4f, new Vector3(-400, 0, 0)).method = UITweener.Method.EaseOut;
        TweenPosition.Begin(rightPanel, 0.4f, new Vector3(400, 0, 0)).method = UITweener.Method.EaseOut;
        StartCoroutine(PoPTopDownBtn(0.3f));
    }

    /// <summary>
    /// Returns the top, left and right panels to (0,0,0) over 0.4 s and hides the top-down button
    /// at once. This mirrors TopUpEvent.
    /// </summary>
    public void TopDownEvent()
    {
        TweenPosition.Begin(topPanel, 0.4f, new Vector3(0, 0, 0)).method = UITweener.Method.EaseOut;
        TweenPosition.Begin(leftPanel, 0.4f, new Vector3(0, 0, 0)).method = UITweener.Method.EaseOut;
        TweenPosition.Begin(rightPanel, 0.4f, new Vector3(0, 0, 0)).method = UITweener.Method.EaseOut;

        if (topDownBtn != null)
        {
            topDownBtn.SetActive(false);
        }
    }
    
    /// <summary>
    /// Changes only the alpha of the chat text panel, over 0.05 s: true fades it to 0 and false to
    /// 1. The active state of its objects is not touched.
    /// </summary>
    public void PushChatTextEvent(bool hide)
    {
        if (hide)
        {
            TweenAlpha.Begin(chatTextPanel, 0.05f, 0);
        }
        else
        {
            TweenAlpha.Begin(chatTextPanel, 0.05f, 1);
        }
    }
    
    #region Scene

    /// <summary>
    /// ToScene and StartSingleScene pass the returned name straight to Application.LoadLevel. Nil
    /// and unknown tags give null.
    /// </summary>
    string GetSceneNameByTag(SceneTag sTag)
    {
        switch(sTag)
        {
            case SceneTag.MainMenu:
                return "MainMenu";
            case SceneTag.FreeRun:
                return "FreeRun";
            case SceneTag.FreeRun2:
                return "FreeRun2";
            case SceneTag.MultiplayerLocal:
                return "MultiplayerSelect";
            case SceneTag.SinglePlayer:
                return "SingleplayerSelect";
            case SceneTag.CNR:
                return "CRScene1";
            case SceneTag.Store:
                return "StoreScene";
            case SceneTag.Nil:
                return null;
            default: return null;
        }
    }

    /// <summary>
    /// FreeRun and FreeRun2 first raise a mod-select event with tag 1 or 2 and then load at once.
    /// CNR records the tag and returns early, loading through StartSingleScene's loading screen and
    /// delay. Every other tag loads directly by name, and curSceneTag is recorded after the load
    /// call.
    /// </summary>
    public void ToScene(SceneTag sTag)
    {
        switch (sTag)
        {
            case SceneTag.FreeRun:
                GenGameModSelectEvent(SceneModTag.SceneModTag_1);
                break;
            case SceneTag.FreeRun2:
                GenGameModSelectEvent(SceneModTag.SceneModTag_2); 
                break;
            case SceneTag.CNR:
                curSceneTag = sTag;
                StartCoroutine(StartSingleScene());
                return;
            default: break;
        }
        Application.LoadLevel(GetSceneNameByTag(sTag));
        curSceneTag = sTag;
    }

    /// <summary>
    /// Tags 1 and 2 set the scene and start loading. Tags 4, 5 and 6 only record curSceneTag, so a
    /// later load picks it up. Other tags leave everything unchanged.
    /// </summary>
    public void ToSelectedModPic(SceneModTag sTag)
    {
        switch (sTag)
        {
            case SceneModTag.SceneModTag_1:
                curSceneTag = SceneTag.FreeRun;
                StartCoroutine(StartSingleScene());
                break;
            case SceneModTag.SceneModTag_2:
                curSceneTag = SceneTag.FreeRun2;
                StartCoroutine(StartSingleScene());
                break;
            case SceneModTag.SceneModTag_4:
                curSceneTag = SceneTag.MultiplayerLocal;
                break;
            case SceneModTag.SceneModTag_5:
                curSceneTag = SceneTag.SinglePlayer;
                break;
            case SceneModTag.SceneModTag_6:
                curSceneTag = SceneTag.CNR;
                break;
            default: break;
        }
    }
    /// <summary>
    /// Hides the lUIRootLoading contents and shows mUIRootLoading, then waits 0.5 s. WaitForSeconds
    /// counts scaled time, so with Time.timeScale at 0 the load would not begin. curSceneTag is
    /// read only after the wait.
    /// </summary>
    IEnumerator StartSingleScene()
    {
        PushPanel(PanelTag.LUIRootLoading);
        PopPanel(PanelTag.UIRootLoading);
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(GetSceneNameByTag(curSceneTag));
    }
    public void ToSubScene(MenuSubSceneTag mssTag)
    {
        switch (mssTag)
        {
            case MenuSubSceneTag.MenuSubSceneTag_2:
                
                break;
            case MenuSubSceneTag.Nil:
                
                break;
            default: break;
        }
    }
    #endregion

    #region UIPanel

    /// <summary>
    /// Shows a panel by activating its root and every descendant. Any child meant to stay hidden is
    /// switched on too, unless something switches it off afterwards.
    /// </summary>
    public void PopPanel(PanelTag pTag)
    {
        switch (pTag)
        {
            case PanelTag.PausePanel:
                if (pausePanel != null)
                {
                    pausePanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.GameOverPanel:
                if (gameOverPanel != null)
                {
                    gameOverPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.ToolBarPanel:
                if (toolBarPanel != null)
                {
                    toolBarPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.CtrlPanel:
                if (ctrlPanel != null)
                {
                    ctrlPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.VerifyPanel:
                if (verifyPanel != null)
                {
                    Debug.Log("verifyPanel != null");
                    // The panel is activated before its label text is set.
                    verifyPanel.SetActiveRecursively(true);
                    // The price depends on wTag, so SetWeaponType must be called before this panel
                    // is shown. At any level other than 1 or 2, or for a weapon type not listed,
                    // the label keeps whatever text it already had.
                    if (wTag == UserDataKit.Weapon_Type.Deagle)
                    {
                        if (UserDataKit.GetWeaponLevel(wTag) == 1)
                        {
                            // The prices shown here are label text; VerifyOKUpgrade charges what the
                            // label states.
                            verifyLabel.GetComponent<UILabel>().text = "Cost 800 coins to upgrade?";
                        }
                        else if (UserDataKit.GetWeaponLevel(wTag) == 2)
                        {
                            verifyLabel.GetComponent<UILabel>().text = "Cost 3000 coins to upgrade?";
                        }
                    }
                    else if (wTag == UserDataKit.Weapon_Type.M4)
                    {
                        if (UserDataKit.GetWeaponLevel(wTag) == 1)
                        {
                            verifyLabel.GetComponent<UILabel>().text = "Cost 2000 coins to upgrade?";
                        }
                        else if (UserDataKit.GetWeaponLevel(wTag) == 2)
                        {
                            verifyLabel.GetComponent<UILabel>().text = "Cost 10000 coins to upgrade?";
                        }
                    }
                    else if (wTag == UserDataKit.Weapon_Type.AK)
                    {
                        if (UserDataKit.GetWeaponLevel(wTag) == 1)
                        {
                            verifyLabel.GetComponent<UILabel>().text = "Cost 4000 coins to upgrade?";
                        }
                        else if (UserDataKit.GetWeaponLevel(wTag) == 2)
                        {
                            verifyLabel.GetComponent<UILabel>().text = "Cost 20000 coins to upgrade?";
                        }
                    }
                    else if (wTag == UserDataKit.Weapon_Type.Rifle)
                    {
                        if (UserDataKit.GetWeaponLevel(wTag) == 1)
                        {
                            verifyLabel.GetComponent<UILabel>().text = "Cost 1000 coins to upgrade?";
                        }
                        else if (UserDataKit.GetWeaponLevel(wTag) == 2)
                        {
                            verifyLabel.GetComponent<UILabel>().text = "Cost 5000 coins to upgrade?";
                        }
                    }
                }
                break;
            case PanelTag.TipsPanel:
                if (tipsPanel != null)
                {
                    Debug.Log("tipsPanel != null");
                    tipsPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.CoinsPanel:
                if (coinsPanel != null)
                {
                    coinsPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.WeaponsPanel:
                if (weaponsPanel != null)
                {
                    weaponsPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.AddBulletTipsPanel:
                if (addBulletTipsPanel != null)
                {
                    addBulletTipsPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.UIRootLoading:
                if (mUIRootLoading != null)
                {
                    mUIRootLoading.SetActiveRecursively(true);
                }
                break;
            case PanelTag.CoinTipsPanel:
                if (coinTipsPanel != null)
                {
                    coinTipsPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.YouWinPanel:
                if (youwinPanel != null)
                {
                    youwinPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.YouLosePanel:
                if (youlosePanel != null)
                {
                    youlosePanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.YouDiePanel:
                if (youdiePanel != null)
                {
                    youdiePanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.LobbyPanel:
                if (lobbyPanel != null)
                {
                    lobbyPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.ChatPanel:
                if (chatPanel != null)
                {
                    // isChat is set only when the chat panel exists, so it stays false in scenes
                    // without one.
                    isChat = true;
                    chatPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.LostConnection:
                if (lostConnectionPanel != null)
                {
                    lostConnectionPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.ChatTextPanel:
                if (chatTextPanel != null)
                {
                    chatTextPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.ResultPanel:
                if (resultPanel != null)
                {
                    // The new-round button is disabled before the result panel appears. It stays
                    // disabled until EnableNewRoundBtn runs.
                    DisableBtn(newRoundBtn);
                    resultPanel.SetActiveRecursively(true);
                }
                break;
            case PanelTag.Nil:
                break;
            default: break;
        }
    }

    /// <summary>
    /// Hides a panel by turning off its root and every descendant, then turning the root alone back
    /// on. The panel object stays active, so its scripts and tweens keep running, while its
    /// contents are hidden. PopPanel later turns the contents back on.
    /// </summary>
    public void PushPanel(PanelTag pTag)
    {
        switch (pTag)
        {
            case PanelTag.PausePanel:
                if (pausePanel !=  null)
                {
                    pausePanel.SetActiveRecursively(false);
                    pausePanel.SetActive(true);
                }
                break;
            case PanelTag.GameOverPanel:
                if (gameOverPanel !=  null)
                {
                    gameOverPanel.SetActiveRecursively(false);
                    gameOverPanel.SetActive(true);
                }
                break;
            case PanelTag.ToolBarPanel:
                if (toolBarPanel !=  null)
                {
                    toolBarPanel.SetActiveRecursively(false);
                    toolBarPanel.SetActive(true);
                }
                break;
            case PanelTag.CtrlPanel:
                if (ctrlPanel !=  null)
                {
                    ctrlPanel.SetActiveRecursively(false);
                    ctrlPanel.SetActive(true);
                }
                break;
            case PanelTag.VerifyPanel:
                if (verifyPanel !=  null)
                {
                    verifyPanel.SetActiveRecursively(false);
                    verifyPanel.SetActive(true);
                }
                break;
            case PanelTag.TipsPanel:
                if (tipsPanel !=  null)
                {
                    tipsPanel.SetActiveRecursively(false);
                    tipsPanel.SetActive(true);
                }
                break;
            case PanelTag.CoinsPanel:
                if (coinsPanel !=  null)
                {
                    coinsPanel.SetActiveRecursively(false);
                    coinsPanel.SetActive(true);
                }
                break;
            case PanelTag.WeaponsPanel:
                if (weaponsPanel !=  null)
                {
                    weaponsPanel.SetActiveRecursively(false);
                    weaponsPanel.SetActive(true);
                }
                break;
            case PanelTag.AddBulletTipsPanel:
                if (addBulletTipsPanel !=  null)
                {
                    addBulletTipsPanel.SetActiveRecursively(false);
                    addBulletTipsPanel.SetActive(true);
                }
                break;
            case PanelTag.UIRootLoading:
                if (mUIRootLoading !=  null)
                {
                    mUIRootLoading.SetActiveRecursively(false);
                    mUIRootLoading.SetActive(true);
                }
                break;
            case PanelTag.LUIRootLoading:
                if (lUIRootLoading !=  null)
                {
                    lUIRootLoading.SetActiveRecursively(false);
                    lUIRootLoading.SetActive(true);
                }
                break;
            case PanelTag.CoinTipsPanel:
                if (coinTipsPanel !=  null)
                {
                    coinTipsPanel.SetActiveRecursively(false);
                    coinTipsPanel.SetActive(true);
                }
                break;
            case PanelTag.YouWinPanel:
                if (youwinPanel !=  null)
                {
                    youwinPanel.SetActiveRecursively(false);
                    youwinPanel.SetActive(true);
                }
                break;

            case PanelTag.YouLosePanel:
                if (youlosePanel !=  null)
                {
                    youlosePanel.SetActiveRecursively(false);
                    youlosePanel.SetActive(true);
                }
                break;
            case PanelTag.YouDiePanel:
                if (youdiePanel !=  null)
                {
                    youdiePanel.SetActiveRecursively(false);
                    youdiePanel.SetActive(true);
                }
                break;
            case PanelTag.LobbyPanel:
                if (lobbyPanel !=  null)
                {
                    lobbyPanel.SetActiveRecursively(false);
                    lobbyPanel.SetActive(true);
                }
                break;
            case PanelTag.ChatPanel:
                if (chatPanel != null)
                {
                    // isChat is cleared only when the chat panel exists.
                    isChat = false;
                    chatPanel.SetActiveRecursively(false);
                    chatPanel.SetActive(true);
                }
                break;
            case PanelTag.LostConnection:
                if (lostConnectionPanel != null)
                {
                    lostConnectionPanel.SetActiveRecursively(false);
                    lostConnectionPanel.SetActive(true);
                }
                break;
            case PanelTag.ChatTextPanel:
                if (chatTextPanel != null)
                {
                    chatTextPanel.SetActiveRecursively(false);
                    chatTextPanel.SetActive(true);
                }
                break;
            case PanelTag.ResultPanel:
                if (resultPanel != null)
                {
                    resultPanel.SetActiveRecursively(false);
                    resultPanel.SetActive(true);
                }
                break;
            case PanelTag.Nil:
                break;
            default: break;
        }        
    }
    #endregion
  
    /// <summary>
    /// Only stores the weapon. Nothing is shown or charged until PopPanel(VerifyPanel) and OK. The
    /// value persists, so reopening the verify panel without a new call offers and applies an
    /// upgrade to the same weapon.
    /// </summary>
    public void SetWeaponType(UserDataKit.Weapon_Type mtag)
    {
        wTag = mtag;
    }
    
    #region UnityFun
    /// <summary>
    /// mInstance and the OnVerifyOK subscription are set up before any lookups. GameObject.Find
    /// returns only active objects, so the panels must be active in the scene when Awake runs,
    /// before they are hidden below.
    /// </summary>
    void Awake()
    {
        
        mInstance = this; 
        // OK on the verify panel applies the upgrade that it offered.
        OnVerifyOK += VerifyOKUpgrade;
        
        // Each lookup matches the exact object name. A renamed object leaves its field null, and
        // the null checks then skip it silently.
        pausePanel = GameObject.Find("Panel(Pause)");
        gameOverPanel = GameObject.Find("Panel(GameOver)");
        toolBarPanel = GameObject.Find("Panel(ToolBar)");
        ctrlPanel = GameObject.Find("Panel(Control)");
        backSprite = GameObject.Find("Sprite(Background)");
        
        verifyPanel = GameObject.Find("Panel(Verify)");
        tipsPanel = GameObject.Find("Panel(Tips)");
        coinsPanel = GameObject.Find("Panel(Coins)");
        weaponsPanel = GameObject.Find("Panel(Weapons)");
        
        youwinPanel = GameObject.Find("Panel(YouWin)");
        youlosePanel = GameObject.Find("Panel(YouLose)");
        youdiePanel = GameObject.Find("Panel(YouDie)");
        lobbyPanel = GameObject.Find("Panel(Lobby)");
        
        chatPanel = GameObject.Find("Panel(Chat)");
        addBulletBtn = GameObject.Find("Image Button(AddBullet)");
        
        addBulletTipsPanel = GameObject.Find("Panel(AddBulletTips)");
        addBulletTipsLabel = GameObject.Find("Label(AddBulletTips)");
        coinTipsPanel = GameObject.Find("Panel(CoinTips)");
        
        verifyLabel = GameObject.Find("Label(Verify)");
        
        leftPanel =  GameObject.Find("Panel(LeftMenu)");
        rightPanel = GameObject.Find("Panel(RightMenu)");
        topPanel =  GameObject.Find("Panel(Top)");
        
        chatBar = GameObject.Find("Panel(ChatBar)");
        bottomUpBtn = GameObject.Find("Image Button(BottomUp)");
        topDownBtn = GameObject.Find("Image Button(TopDown)");

        lostConnectionPanel = GameObject.Find("Panel(LostConnection)");
        
        chatTextPanel = GameObject.Find("Panel(ChatText)");
        chatText = GameObject.Find("ChatText");
        pushChatTextBtn = GameObject.Find("Image Button(PushChatText)");
        
        resultPanel = GameObject.Find("Panel(Result)");
        newRoundBtn = GameObject.Find("Image Button(NewRound)");
        
        AimBtn = GameObject.Find("Image Button(Aim)");
        
        // The pause panel's alpha is set to 0 here, so GenGamePauseEvent's fade starts from
        // transparent. Its contents are then hidden the same way PushPanel does it.
        if (pausePanel != null)
        {
            TweenAlpha.Begin(pausePanel, 0.05f, 0);
            pausePanel.SetActiveRecursively(false);
            pausePanel.SetActive(true);
        }
        
        // The remaining panels are hidden as in PushPanel: the contents are off and the root stays
        // active.
        if (gameOverPanel != null)
        {
            gameOverPanel.SetActiveRecursively(false);
            gameOverPanel.SetActive(true);
        }

        if (chatPanel != null)
        {
            chatPanel.SetActiveRecursively(false);
            chatPanel.SetActive(true);
        }
        
        if (verifyPanel != null)
        {
            verifyPanel.SetActiveRecursively(false);
            verifyPanel.SetActive(true);
        }

        if (tipsPanel != null)
        {
            tipsPanel.SetActiveRecursively(false);
            tipsPanel.SetActive(true);
        }
        
        if (coinsPanel != null)
        {
            coinsPanel.SetActiveRecursively(false);
            coinsPanel.SetActive(true);
        }
        
        if (addBulletTipsPanel != null)
        {
            addBulletTipsPanel.SetActiveRecursively(false);
            addBulletTipsPanel.SetActive(true);
        }
        if (mUIRootLoading != null)
        {
            mUIRootLoading.SetActiveRecursively(false);
            mUIRootLoading.SetActive(true);
        }
        
        if (coinTipsPanel != null)
        {
            coinTipsPanel.SetActiveRecursively(false);
            coinTipsPanel.SetActive(true);
        }
        
        if (youwinPanel != null)
        {
            youwinPanel.SetActiveRecursively(false);
            youwinPanel.SetActive(true);
        }

        if (youlosePanel != null)
        {
            youlosePanel.SetActiveRecursively(false);
            youlosePanel.SetActive(true);
        }
        
        if (youdiePanel != null)
        {
            youdiePanel.SetActiveRecursively(false);
            youdiePanel.SetActive(true);
        }

        if (lobbyPanel != null)
        {
        }
        
        // The top-down button starts hidden. TopUpEvent reveals it later.
        if (topDownBtn != null)
        {
            topDownBtn.SetActive(false);
        }

        if (lostConnectionPanel != null)
        {
            lostConnectionPanel.SetActiveRecursively(false);
            lostConnectionPanel.SetActive(true);
        }
        
        // The aim button starts hidden. EquipAWP shows it.
        if (AimBtn != null)
        {
            AimBtn.SetActive(false);
        }

        // This is the default scene tag until ToScene or ToSelectedModPic changes it.
        curSceneTag = SceneTag.SinglePlayer;
    }

    /// <summary>
    /// The event is static and outlives this component. Removing the handler stops a destroyed
    /// instance's VerifyOKUpgrade from still running, and from running beside the next instance's
    /// handler, when OK is pressed after a scene change.
    /// </summary>
    void OnDestroy()
    {
        OnVerifyOK -= VerifyOKUpgrade;
        mInstance = null;
    }

    /// <summary>
    /// Runs after every Awake. It resets the stored "FpsOnFire" preference to 0 each time this
    /// component starts, and hides the result panel's contents while keeping its root active.
    /// </summary>
    void Start()
    {
        isChat = false;
        PlayerPrefs.SetInt("FpsOnFire", 0);
        
        if (resultPanel != null)
        {
            resultPanel.SetActiveRecursively(false);
            resultPanel.SetActive(true);
        }
        
        // The new-round button starts disabled. PopPanel(ResultPanel) disables it again, and
        // EnableNewRoundBtn turns it on.
        if (newRoundBtn != null)
        {
            DisableBtn(newRoundBtn);
        }
    }

    /// <summary>
    /// Runs every frame while a multiplayer manager exists. When disconnected, it shows the
    /// lost-connection panel and hides the pause panel's contents; any PopPanel(PausePanel) is
    /// undone on the next frame until the connection returns. When connected, it keeps the
    /// lost-connection panel hidden.
    /// </summary>
    void Update()
    {
        if (CNRMultiplayerManager.mInstance != null)
        {
            if (!CNRMultiplayerManager.mInstance.isPhotonConnected)
            {
                PopPanel(PanelTag.LostConnection);
                PushPanel(PanelTag.PausePanel);
            }
            else
            {
                PushPanel(PanelTag.LostConnection);
            }
        }
    }

    /// <summary>
    /// Hides the ammo tip after the given delay and gives back the add-bullet button that
    /// AddBulletCallBack hid.
    /// </summary>
    IEnumerator PushAddBulletTipsPanel(float seconds)
    {
        // The delay uses scaled time. AddBulletCallBack starts this with 1 second.
        yield return new WaitForSeconds(seconds);
        PushPanel(PanelTag.AddBulletTipsPanel);
        
        if (addBulletBtn != null)
        {
            addBulletBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the coin tip after the given number of scaled seconds.
    /// </summary>
    IEnumerator PushCoinTipsPanel(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        PushPanel(PanelTag.CoinTipsPanel);
    }

    IEnumerator PoPBottomUpBtn(float seconds)
    {
        // AddBulletCallBack passes 1 here. BottomDownEvent passes 0.2, the same length as its
        // chat-bar slide, so the button returns once the bar has gone down.
        yield return new WaitForSeconds(seconds);
        if (bottomUpBtn != null)
        {
            bottomUpBtn.SetActive(true);
        }
    }

    IEnumerator PoPTopDownBtn(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (topDownBtn != null)
        {
            topDownBtn.SetActive(true);
        }
    } 
    
    #endregion
    
    #region ResultInfo
    
    /// <summary>
    /// Assumes btn has a UIImageButton; GetComponent returns null otherwise, and the assignment
    /// then throws. A disabled UIImageButton ignores presses.
    /// </summary>
    public void DisableBtn(GameObject btn)
    {
        btn.GetComponent<UIImageButton>().isEnabled = false;
    }
    
    public void EnableBtn(GameObject btn)
    {
        btn.GetComponent<UIImageButton>().isEnabled = true;
    }

    /// <summary>
    /// Called from outside once a new round may start. It undoes the disabling done by Start and
    /// PopPanel(ResultPanel).
    /// </summary>
    public void EnableNewRoundBtn()
    {
        EnableBtn(newRoundBtn);
    }
    
    /// <summary>
    /// Reads the current mode from CNRMultiplayerManager.mInstance with no null check, so that
    /// manager must exist whenever resultInfoList is set. Only the stronghold and
    /// killing-competition modes forward the data; any other mode shows nothing.
    /// </summary>
    public void ReadResult(TeamType winTeam, PlayerInfo myPInfo, GrowthGameRatingTag myRating, List<GrowthGameRatingTag> copRatingList, List<GrowthGameRatingTag> robberRatingList, List<PlayerInfo> copRankInfoList, List<PlayerInfo> robberRankInfoList)
    {
        if (resultInfoList != null)
        {
            if (CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tStronghold)
            {
                resultInfoList.GetComponent<ResultInfoListDataReader>().ShowStrongholdModeResult(winTeam, myPInfo, myRating, copRatingList, robberRatingList, copRankInfoList, robberRankInfoList);
            }
            else if (CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tKillingCompetition)
            {
                resultInfoList.GetComponent<ResultInfoListDataReader>().ShowKillingCompetitionModeResult(winTeam, myPInfo, myRating, copRatingList, robberRatingList, copRankInfoList, robberRankInfoList);
            }
        }
    }
    #endregion
    
    #region AWP
    /// <summary>
    /// Shows the aim button. NoEquipAWP hides it again, which is also its state after Awake.
    /// </summary>
    private void EquipAWP()
    {
        if (AimBtn != null)
        {
            AimBtn.SetActive(true);
        }
    }

    private void NoEquipAWP()
    {
        if (AimBtn != null)
        {
            AimBtn.SetActive(false);
        }
    }
    #endregion
    
    #region CallBack

    /// <summary>
    /// Shows the ammo tip for 1 second and hides the add-bullet button until PushAddBulletTipsPanel
    /// brings it back. A second call within that second starts another coroutine, and the earlier
    /// one hides the tip early.
    /// </summary>
    public void AddBulletCallBack(int cost)
    {
        // A positive cost shows as a deduction; for example, cost 50 gives " - 50". A cost of 0 or
        // less shows "  Lack".
        if (cost > 0)
        {
            addBulletTipsLabel.GetComponent<UILabel>().text = " - " + cost;
        }
        else
        {
            addBulletTipsLabel.GetComponent<UILabel>().text = "  Lack";
        }
        
        PopPanel(PanelTag.AddBulletTipsPanel);
        StartCoroutine(PushAddBulletTipsPanel(1));
        
        if (addBulletBtn != null)
        {
            addBulletBtn.SetActive(false);
        }
    }
    #endregion
}
