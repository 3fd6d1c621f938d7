/*
 * Drives the multiplayer selection screen: it switches between choice, local, worldwide and
 * loading panels, holds the picked map, mode and room size, and starts local play or Photon room
 * creation and joining. Map pickers step through fixed scene-name lists and swap preview textures,
 * and each worldwide map change re-checks which mode checkboxes show. Joining and creating first
 * open the loading panel, then start a single timeout coroutine; Photon callbacks either load the
 * map scene or cancel the timeout and show a tip before returning to room choice. Update refreshes
 * the max-players label and clears join tips after a hold time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiplayerSelectDirector : Photon.MonoBehaviour 
{
    public const int MAX_PLAYER_NUM = 12;
    /// <summary>
    /// Seconds a join tip stays in mJoinTipsLabel before Update clears it; the count restarts at 0
    /// each time a tip is set.
    /// </summary>
    private const float mJoinTipsHoldTime = 3f;

    /// <summary>
    /// Set in Awake and cleared in OnDisable and OnDestroy, so it is null whenever this director is
    /// disabled.
    /// </summary>
    public static MultiplayerSelectDirector mInstance;

    //root
    public GameObject mUIRootChoice;
    public GameObject mUIRootLocal;
    public GameObject mUIRootWorldWide;
    public GameObject mUIRootLoading;

    public UILabel mLoadingLabel;
    public UILabel mTipsLabel;

    public CNRConnectMenu connectMenu;

    //WW scene
    public GameObject mRoomChoicePanel;
    public GameObject mRoomCreatePanel;
    public GameObject mRoomScrollViewRoot;
    public TweenAlpha[] TweenAlphaObj;
    public Texture2D[] mWWMapTexture;
    public UITexture mWWMapUITexture;
    public UILabel mMaxNumLabel;
    public string newRoomName;
    public UILabel mJoinTipsLabel;
    /// <summary>
    /// Seconds the current join tip has been shown; it only advances while the label holds text.
    /// </summary>
    private float mJoinTipsShowTimeCount;
    public GameObject mModeCheckBoxSH;
    public GameObject mModeCheckBoxTDM;

    public MSD_SubSceneInWorldWide mCurWWSubScene;

    /// <summary>
    /// Scene name loaded on a successful worldwide join or create; it must be one of the FreeRunN_1
    /// names the switches below know, otherwise map stepping leaves it unchanged and every mode
    /// check reports false.
    /// </summary>
    public string mCurWWMapSelect = "FreeRun3_1";
    // The player's own pick while a join puts the room's map in mCurWWMapSelect; a failed or
    // timed-out join puts it back.
    private string mChosenWWMapSelect;
    /// <summary>
    /// Capacity for created rooms; Start loads the saved value, and the add and subtract buttons
    /// move it within 2 to 12 and save it back through UserDataController.
    /// </summary>
    private int mWWMaxPlayersNum = 8;

    //LWF
    public UITexture mLWFMapUITexture;
    /// <summary>
    /// Local map scene name, cycled among FreeRun3 to FreeRun7 by the LWF buttons.
    /// </summary>
    public string mCurLWFMapSelect = "FreeRun3";

    //Mode
    public GrowthGameModeTag curModeSet = GrowthGameModeTag.tKillingCompetition;

    void Awake()
    {
        mInstance = this;
    }
    
    void OnDisable()
    {
        mInstance = null;
    }
    
    void OnDestroy()
    {
        if (MultiplayerSelectDirector.mInstance == this)
        {
            MultiplayerSelectDirector.mInstance = null;
        }
    }
    
	void Start () 
    {
        // Room choice is set first and the top-level choice screen second; ToSubScene(Choice) then
        // hides mRoomScrollViewRoot again, so the screen opens with the room list hidden.
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);

        ToSubScene(MSD_SubScene.Choice);

        // Random.Range with ints excludes the top, so the default name ends in 111 to 998; it is
        // stored so later creates reuse it.
        if (UserDataController.GetMyRoomName() == string.Empty)
            UserDataController.SetMyRoomName("Room Name " + Random.Range(111, 999));

        mLoadingLabel.text = "Loading...";


        mWWMaxPlayersNum = UserDataController.GetMyRoomNumberSetting();
    }

    /// <summary>
    /// Maps are matched by exact scene name; team deathmatch and killing competition return true on
    /// all ten listed maps, Stronghold only on FreeRun6_1 and FreeRun8_1 through FreeRun12_1. An
    /// unlisted map name or any other mode gives false, e.g. FreeRun7_1 with tStronghold returns
    /// false.
    /// </summary>
    public bool isCurMapSupportThisMode(GrowthGameModeTag mode)
    {
        bool res = false;
        switch (mCurWWMapSelect)
        {
            case "FreeRun3_1":
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    res = false;
                }
                else if (mode == GrowthGameModeTag.tKillingCompetition)
                {
                    res = true;
                }
                break;
            case "FreeRun4_1":
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    res = false;
                }
                else if (mode == GrowthGameModeTag.tKillingCompetition)
                {
                    res = true;
                }
                break;
            case "FreeRun5_1":
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    res = false;
                }
                else if (mode == GrowthGameModeTag.tKillingCompetition)
                {
                    res = true;
                }
                break;
            case "FreeRun6_1":
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tKillingCompetition)
                {
                    res = true;
                }
                break;
            case "FreeRun7_1":
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    res = false;
                }
                else if (mode == GrowthGameModeTag.tKillingCompetition)
                {
                    res = true;
                }
                break;
            case "FreeRun8_1":
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tKillingCompetition)
                {
                    res = true;
                }
                break;
            case "FreeRun9_1":
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tKillingCompetition)
                {
                    res = true;
                }
                break;
            case "FreeRun10_1":
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    res = true;
                }
                else if (mode == GrowthGameModeTag.tKillingCompetition)
                {
                    res = true;
                }
                break;
			case "FreeRun11_1":
				if (mode == GrowthGameModeTag.tTeamDeathMatch)
				{
					res = true;
				}
				else if (mode == GrowthGameModeTag.tStronghold)
				{
					res = true;
				}
				else if (mode == GrowthGameModeTag.tKillingCompetition)
				{
					res = true;
				}
				break;
			case "FreeRun12_1":
				if (mode == GrowthGameModeTag.tTeamDeathMatch)
				{
					res = true;
				}
				else if (mode == GrowthGameModeTag.tStronghold)
				{
					res = true;
				}
				else if (mode == GrowthGameModeTag.tKillingCompetition)
				{
					res = true;
				}
				break;
			default:
                break;
        }

        return res;
    }

    /// <summary>
    /// Shows or hides the mode checkboxes for the current worldwide map; when Stronghold is
    /// unavailable and currently selected, the mode falls back to killing competition so the
    /// selection moves off a mode the map lacks.
    /// </summary>
    public void WWResetModeCheckBox()
    {
        if (isCurMapSupportThisMode(GrowthGameModeTag.tStronghold))
        {
            mModeCheckBoxSH.SetActive(true);
        }
        else
        {            
            if (curModeSet == GrowthGameModeTag.tStronghold)
            {
                curModeSet = GrowthGameModeTag.tKillingCompetition;
            }
            mModeCheckBoxSH.SetActive(false);
        }

        if (isCurMapSupportThisMode(GrowthGameModeTag.tTeamDeathMatch))
        {
            mModeCheckBoxTDM.SetActive(true);
        }
        else
        {
            mModeCheckBoxTDM.SetActive(false);            
        }

        if (isCurMapSupportThisMode(GrowthGameModeTag.tKillingCompetition))
        {
            mModeCheckBoxTDM.SetActive(true);
        }
        else
        {
            mModeCheckBoxTDM.SetActive(false);
        }
    }
    
    /// <summary>
    /// Calls Reset on every listed TweenAlpha, so each panel change starts its fades from the
    /// beginning; a null entry in the array would throw here.
    /// </summary>
    public void ResetAllTween()
    {
        for (var j = 0; j < TweenAlphaObj.Length; j++)
            TweenAlphaObj[j].Reset();
    }
    
    //WWMode
    public void SwitchToMode(GrowthGameModeTag mode)
    {
        curModeSet = mode;
    }

    //sub scene
    public void ToSubScene(MSD_SubScene subS)
    {
        // Each branch activates exactly one of the four root panels, and mRoomScrollViewRoot is
        // shown only for WorldWide. Going to Choice also drops the Photon connection and clears
        // the room list objects, so later worldwide play starts from a new connection.
        ResetAllTween();

        if (subS == MSD_SubScene.Choice)
        {
            if (PhotonNetwork.connected)
            {
                PhotonNetwork.Disconnect();
            }

            if (connectMenu != null)
            {
                connectMenu.RemoveAllRoomObjs();
                connectMenu.ResetViewCameraPos();
            }

            mUIRootChoice.SetActive(true);
            mUIRootLocal.SetActive(false);
            mUIRootWorldWide.SetActive(false);
            mUIRootLoading.SetActive(false);
            mRoomScrollViewRoot.SetActive(false);
        }
        else if (subS == MSD_SubScene.Local)
        {
            mUIRootChoice.SetActive(false);
            mUIRootLocal.SetActive(true);
            mUIRootWorldWide.SetActive(false);
            mUIRootLoading.SetActive(false);           
            mRoomScrollViewRoot.SetActive(false);            
        }
        else if (subS == MSD_SubScene.WorldWide)
        {
            mUIRootChoice.SetActive(false);
            mUIRootLocal.SetActive(false);
            mUIRootWorldWide.SetActive(true);
            mUIRootLoading.SetActive(false);

            mRoomScrollViewRoot.SetActive(true);
        }
        else if (subS == MSD_SubScene.Loading)
        {
            // A new tip is drawn each time the loading panel opens.
            mTipsLabel.text = UserDataController.GetRandomTips();

            mUIRootChoice.SetActive(false);
            mUIRootLocal.SetActive(false);
            mUIRootWorldWide.SetActive(false);
            mUIRootLoading.SetActive(true);
            mRoomScrollViewRoot.SetActive(false);
        }
    }

    //sub scene in WorldWide
    public void ToSubSceneInWorldWide(MSD_SubSceneInWorldWide subS)
    {
        ResetAllTween();

        if (subS == MSD_SubSceneInWorldWide.RoomChoice)
        {
            mRoomChoicePanel.SetActive(true);
            mRoomScrollViewRoot.SetActive(true);
            mRoomCreatePanel.SetActive(false);
            mCurWWSubScene = MSD_SubSceneInWorldWide.RoomChoice;
        }
        else if (subS == MSD_SubSceneInWorldWide.RoomCreate)
        {
            if (connectMenu != null)
            {
                connectMenu.RemoveAllRoomObjs();
                connectMenu.ResetViewCameraPos();
            }

            // Without a Photon connection the create panel stays closed and mCurWWSubScene keeps
            // its old value.
            if (!PhotonNetwork.connected)
            {

                return;
            }

            mRoomChoicePanel.SetActive(false);
            mRoomScrollViewRoot.SetActive(false);
            mRoomCreatePanel.SetActive(true);
            mCurWWSubScene = MSD_SubSceneInWorldWide.RoomCreate;
            // Refreshed here so the checkboxes match mCurWWMapSelect as the panel opens.
            WWResetModeCheckBox();
        }
    }

    /// <summary>
    /// Steps forward from FreeRun3_1 to FreeRun12_1 and wraps back to FreeRun3_1; the preview index
    /// is the map number minus 3, e.g. FreeRun9_1 to FreeRun10_1 shows mWWMapTexture[7], so the
    /// array needs at least 10 entries. An unlisted name leaves map and texture unchanged.
    /// </summary>
    public void ToWWNextMap()
    {
        switch (mCurWWMapSelect)
        {
            case "FreeRun3_1":
                mCurWWMapSelect = "FreeRun4_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[1];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun4_1":
                mCurWWMapSelect = "FreeRun5_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[2];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun5_1":
                mCurWWMapSelect = "FreeRun6_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[3];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun6_1":
                mCurWWMapSelect = "FreeRun7_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[4];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun7_1":
                mCurWWMapSelect = "FreeRun8_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[5];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun8_1":
                mCurWWMapSelect = "FreeRun9_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[6];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun9_1":
                mCurWWMapSelect = "FreeRun10_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[7];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun10_1":
                mCurWWMapSelect = "FreeRun11_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[8];
                mWWMapUITexture.MarkAsChanged();
                break;
			case "FreeRun11_1":
				mCurWWMapSelect = "FreeRun12_1";
				mWWMapUITexture.mainTexture = mWWMapTexture[9];
				mWWMapUITexture.MarkAsChanged();
				break;
			case "FreeRun12_1":
                mCurWWMapSelect = "FreeRun3_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[0];
                mWWMapUITexture.MarkAsChanged();
                break;
            default:
                break;
        }

        // Runs even when no case matched, so the checkboxes still reflect the current map.
        WWResetModeCheckBox();
    }

    /// <summary>
    /// Mirror of ToWWNextMap: steps backward, with FreeRun3_1 wrapping to FreeRun12_1 and texture
    /// 9.
    /// </summary>
    public void ToWWPreMap()
    {
        switch (mCurWWMapSelect)
        {
            case "FreeRun3_1":
				mCurWWMapSelect = "FreeRun12_1";
				mWWMapUITexture.mainTexture = mWWMapTexture[9];
				mWWMapUITexture.MarkAsChanged();
				break;
            case "FreeRun4_1":
				mCurWWMapSelect = "FreeRun3_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[0];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun5_1":
				mCurWWMapSelect = "FreeRun4_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[1];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun6_1":
				mCurWWMapSelect = "FreeRun5_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[2];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun7_1":
				mCurWWMapSelect = "FreeRun6_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[3];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun8_1":
				mCurWWMapSelect = "FreeRun7_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[4];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun9_1":
				mCurWWMapSelect = "FreeRun8_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[5];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun10_1":
				mCurWWMapSelect = "FreeRun9_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[6];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "FreeRun11_1":
				mCurWWMapSelect = "FreeRun10_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[7];
                mWWMapUITexture.MarkAsChanged();
                break;
			case "FreeRun12_1":
                mCurWWMapSelect = "FreeRun11_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[8];
                mWWMapUITexture.MarkAsChanged();
                break;
            default:
                break;
        }

        WWResetModeCheckBox();
    }

    /// <summary>
    /// Cycles the local map among FreeRun3 to FreeRun7, reusing the first five worldwide preview
    /// textures (FreeRunN shows mWWMapTexture[N-3]); no mode check runs for local play.
    /// </summary>
    public void ToLWFNextMap()
    {
        Debug.Log(mCurLWFMapSelect);

        switch (mCurLWFMapSelect)
        {
            case "FreeRun3":
                mCurLWFMapSelect = "FreeRun4";
                mLWFMapUITexture.mainTexture = mWWMapTexture[1];
                mLWFMapUITexture.MarkAsChanged();
                break;
            case "FreeRun4":
                mCurLWFMapSelect = "FreeRun5";
                mLWFMapUITexture.mainTexture = mWWMapTexture[2];
                mLWFMapUITexture.MarkAsChanged();
                break;
            case "FreeRun5":
                mCurLWFMapSelect = "FreeRun6";
                mLWFMapUITexture.mainTexture = mWWMapTexture[3];
                mLWFMapUITexture.MarkAsChanged();
                break;
            case "FreeRun6":
                mCurLWFMapSelect = "FreeRun7";
                mLWFMapUITexture.mainTexture = mWWMapTexture[4];
                mLWFMapUITexture.MarkAsChanged();
                break;
            case "FreeRun7":
                mCurLWFMapSelect = "FreeRun3";
                mLWFMapUITexture.mainTexture = mWWMapTexture[0];
                mLWFMapUITexture.MarkAsChanged();
                break;
            default:
                break;
        }

        Debug.Log(mCurLWFMapSelect);
    }

    /// <summary>
    /// Backward counterpart of ToLWFNextMap; FreeRun3 wraps to FreeRun7 with texture 4.
    /// </summary>
    public void ToLWFPreMap()
    {
        switch (mCurLWFMapSelect)
        {
            case "FreeRun3":
                mCurLWFMapSelect = "FreeRun7";
                mLWFMapUITexture.mainTexture = mWWMapTexture[4];
                mLWFMapUITexture.MarkAsChanged();
                break;
            case "FreeRun4":
                mCurLWFMapSelect = "FreeRun3";
                mLWFMapUITexture.mainTexture = mWWMapTexture[0];
                mLWFMapUITexture.MarkAsChanged();
                break;
            case "FreeRun5":
                mCurLWFMapSelect = "FreeRun4";
                mLWFMapUITexture.mainTexture = mWWMapTexture[1];
                mLWFMapUITexture.MarkAsChanged();
                break;
            case "FreeRun6":
                mCurLWFMapSelect = "FreeRun5";
                mLWFMapUITexture.mainTexture = mWWMapTexture[2];
                mLWFMapUITexture.MarkAsChanged();
                break;
            case "FreeRun7":
                mCurLWFMapSelect = "FreeRun6";
                mLWFMapUITexture.mainTexture = mWWMapTexture[3];
                mLWFMapUITexture.MarkAsChanged();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The check lets 11 rise to 12 and stops there, so the buttons top out at MAX_PLAYER_NUM; the
    /// value is saved even when it did not change.
    /// </summary>
    public void WWMaxPlayersAdd()
    {
        if (mWWMaxPlayersNum <= MAX_PLAYER_NUM - 1)
            mWWMaxPlayersNum++;

        UserDataController.SetMyRoomNumberSetting(mWWMaxPlayersNum);
    }

    /// <summary>
    /// Stops at 2, the smallest capacity the buttons allow.
    /// </summary>
    public void WWMaxPlayersSub()
    {
        if (mWWMaxPlayersNum > 2)
            mWWMaxPlayersNum--;

        UserDataController.SetMyRoomNumberSetting(mWWMaxPlayersNum);
    }

    /// <summary>
    /// Quick start picks one random room that is not full and whose version property equals this
    /// build's version string; when rooms exist but none qualify, including rooms of another
    /// version, the all-full tip is shown rather than the no-room tip.
    /// </summary>
    public void WWJoinRoomNQuickStart()
    {
        RoomInfo[] rooms = PhotonNetwork.GetRoomList();
        List<RoomInfo> joinableRooms = new List<RoomInfo>();

        for (int i=0; i<rooms.Length; i++)
        {
            // The version and map reads depend on rooms created through WWCreateRoomNStart, which
            // lists those keys for the lobby.
            if (rooms[i].maxPlayers != rooms[i].playerCount && (string)rooms[i].customProperties["version"] == UserDataController.GetStrVersion())
                joinableRooms.Add(rooms[i]);
        }

        if (joinableRooms.Count > 0)
        {
            int idxRandom = Random.Range(0, joinableRooms.Count);

            ToSubScene(MSD_SubScene.Loading);
            PhotonNetwork.playerName = GrowthManagerKit.GetMyNickName();
            PhotonNetwork.JoinRoom(joinableRooms[idxRandom].name);

            // The player's own pick is saved before the room's map replaces it, because
            // OnJoinedRoom loads whatever mCurWWMapSelect holds.
            mChosenWWMapSelect = mCurWWMapSelect;
            mCurWWMapSelect = (string)joinableRooms[idxRandom].customProperties["map"];
            
            // Stopping coroutines first leaves only one timeout running, even after repeated
            // clicks.
            StopAllCoroutines();
            StartCoroutine(WWRoomJoinTimeOutChk());

            joinableRooms.Clear();
        }
        else
        {
            // Resetting the count gives the new tip the full three seconds before Update clears
            // it.
            mJoinTipsShowTimeCount = 0f;
            if (rooms.Length == 0)
            {
                mJoinTipsLabel.text = "<Tips: No room created...>";
            }
            else
            {
                mJoinTipsLabel.text = "<Tips: All rooms are full...>";
            }
        }
    }

    /// <summary>
    /// Joins a room picked from the list; a full room only shows a tip, and the screen stays where
    /// it is.
    /// </summary>
    public void WWJoinRoomNStart(RoomInfo room)
    {
        if (room.maxPlayers == room.playerCount)
        {
            mJoinTipsShowTimeCount = 0f;
            mJoinTipsLabel.text = "<Tips: Selected room is full...>";
            return;
        }

        ToSubScene(MSD_SubScene.Loading);        
        PhotonNetwork.JoinRoom(room.name);
        PhotonNetwork.playerName = GrowthManagerKit.GetMyNickName();

        mChosenWWMapSelect = mCurWWMapSelect;
        mCurWWMapSelect = (string)room.customProperties["map"];

        StopAllCoroutines();
        StartCoroutine(WWRoomJoinTimeOutChk());
    }

    public void WWCreateRoomNStart()
    {
        ToSubScene(MSD_SubScene.Loading);
		
		// The same three keys go into the room properties and into the array passed to CreateRoom
		// as lobby-listed properties, which is how the room list's customProperties carry map,
		// version and mode to joining players. Mode is stored as the text of its integer value.
		string[] tables = new string[3];
		Hashtable roomProperties = new Hashtable() { { "map", mCurWWMapSelect } };
		roomProperties.Add("version", UserDataController.GetStrVersion());
        roomProperties.Add("mode", ((int)curModeSet).ToString() );
		
		tables[0] = "map";
		tables[1] = "version";
        tables[2] = "mode";


        // A failed create arrives at OnPhotonCreateRoomFailed, which reports it as an existing
        // room name.
        PhotonNetwork.CreateRoom(UserDataController.GetMyRoomName(), true, true, mWWMaxPlayersNum, roomProperties, tables);

        PhotonNetwork.playerName = GrowthManagerKit.GetMyNickName();

        StopAllCoroutines();
        StartCoroutine(WWRoomCreateTimeOutChk());
    }

    /// <summary>
    /// If no room callback stops this within 15 seconds, the connection is dropped, the timeout
    /// text shows for 3 seconds, and the screen returns to worldwide room choice.
    /// </summary>
    public IEnumerator WWRoomCreateTimeOutChk()
    {
        yield return new WaitForSeconds(15f);

        mLoadingLabel.text = "Connection timeout...";

        PhotonNetwork.Disconnect();

        yield return new WaitForSeconds(3f);

        mLoadingLabel.text = "Loading...";
        ToSubScene(MSD_SubScene.WorldWide);
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
    }

    /// <summary>
    /// Same timing as the create timeout, but it also puts back the player's own map pick that the
    /// join replaced.
    /// </summary>
    public IEnumerator WWRoomJoinTimeOutChk()
    {
        yield return new WaitForSeconds(15f);

        mLoadingLabel.text = "Connection timeout...";
        mCurWWMapSelect = mChosenWWMapSelect;

        PhotonNetwork.Disconnect();
        
        yield return new WaitForSeconds(3f);

        mLoadingLabel.text = "Loading...";
        ToSubScene(MSD_SubScene.WorldWide);
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
    }

    /// <summary>
    /// Disconnects at once, then returns to room choice after showing the text for 3 seconds.
    /// </summary>
    public IEnumerator WWTipRoomNameExist()
    {
        mLoadingLabel.text = "Room Name Already Exist!";

        PhotonNetwork.Disconnect();

        yield return new WaitForSeconds(3f);

        mLoadingLabel.text = "Loading...";
        ToSubScene(MSD_SubScene.WorldWide);
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
    }

    /// <summary>
    /// Unlike the name tip, this one keeps the Photon connection.
    /// </summary>
    public IEnumerator WWTipRoomFull()
    {
        mLoadingLabel.text = "Selected Room Is Full!";

        yield return new WaitForSeconds(3f);

        mLoadingLabel.text = "Loading...";
        ToSubScene(MSD_SubScene.WorldWide);
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
    }

    //when join room success
    void OnJoinedRoom()
    {
        // Cancels the pending timeout before loading mCurWWMapSelect, which for a join holds the
        // room's map.
        StopAllCoroutines();
        Application.LoadLevel(mCurWWMapSelect);
    }

    void OnPhotonCreateRoomFailed()
    {        
        StopAllCoroutines();
        StartCoroutine(WWTipRoomNameExist());
    }

    void OnPhotonJoinRoomFailed()
    {
        // Restores the player's map before the tip, since the join that replaced it did not
        // happen.
        mCurWWMapSelect = mChosenWWMapSelect;
        StopAllCoroutines();
        StartCoroutine(WWTipRoomFull());
    }

    //local  
    public IEnumerator StartLWFScene()
    {
        // The loading panel shows first, then after 0.5 s the scene named in mCurLWFMapSelect
        // loads.
        ToSubScene(MSD_SubScene.Loading);
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(mCurLWFMapSelect);
    }

    public void LWFStart()
    {

        // Clears any pending timeout so it cannot pull the screen back to worldwide choice during
        // the local load.
        StopAllCoroutines();
        StartCoroutine(StartLWFScene());


    }

    //ChoiceBack
    public IEnumerator StartChoiceBack()
    {
        ToSubScene(MSD_SubScene.Loading);
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevel("MainMenu");
    }

    public void ChoiceBack()
    {
        // Same pattern as LWFStart, returning to the MainMenu scene after 0.2 s.
        StopAllCoroutines();
        StartCoroutine(StartChoiceBack());
    }

    void Update()
    {
        // The label text is rebuilt every frame while enabled, so it follows button presses
        // without other calls.
        if (mMaxNumLabel.enabled)
            mMaxNumLabel.text = "Max Players: " + mWWMaxPlayersNum;

        // An empty label means no tip; any text is timed and cleared once mJoinTipsHoldTime
        // passes, so a tip lasts about 3 s at any frame rate.
        if (mJoinTipsLabel.text != string.Empty)
        {
            mJoinTipsShowTimeCount += Time.deltaTime;
            if (mJoinTipsShowTimeCount >= mJoinTipsHoldTime)
            {
                mJoinTipsLabel.text = string.Empty;
                mJoinTipsShowTimeCount = 0f;
            }
        }
    }
}
