/*
 * Runs one player's side of a team cop-versus-robber match, either in a Photon room or in a local
 * GameKit peer session, as chosen by multiplayerMode. Each frame the local character is copied
 * into myPlayerInfo, and a coroutine sends it as a string to the other peers. Incoming strings
 * land in a fixed 20-slot table that UpdateOtherPlayersObject turns into spawned, updated or
 * destroyed cop and robber avatars. In Stronghold and Killing Competition modes, the online peer
 * with the lowest numeric id acts as server: it alone advances the mode score, picks the winner,
 * and resends ratings and a new-round signal until every ranked peer acknowledges. Peer commands
 * travel as '@'-joined strings through sendMessageToPeersAdapt and are dispatched by method name
 * on the receiver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// Deriving from Photon.MonoBehaviour provides photonView for the RPC calls. Methods marked [RPC]
/// are invoked by name through Photon. GameKit sendData reaches methods by name as well, and
/// TransMessageToObject or SendMessage reaches those listed in relayedMethods.
/// </summary>
public class CNRMultiplayerManager : Photon.MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy only while it still points to this instance.
    /// </summary>
    public static CNRMultiplayerManager mInstance;

    /// <summary>
    /// Size of every per-peer array. When all slots are taken, AddPlayer finds no free slot and a
    /// further peer is not listed.
    /// </summary>
    public const int MAX_PLAYER_NUM = 20;
    /// <summary>
    /// Number of frames without an info packet before TimeOutCheckLoop drops a WLAN peer; the
    /// online check allows three times as many.
    /// </summary>
    public const int TIME_OUT_COUNT = 300;
    /// <summary>
    /// Round length in seconds; SynGameRoundTimeLocal derives mGameRoundTimeRest from it.
    /// </summary>
    public const float MAX_GAME_ROUND_TIME = 600f;

    public GameObject copPrefab;
    public GameObject robberPrefab;

    public Transform myPlayerCharacterBody;
    public Transform myPlayerCharacterGun;
    /// <summary>
    /// Found in Awake by the object name ExampleCharacter. Its health, weapon, status and kill
    /// counts, together with the two transforms above, are sampled every frame into myPlayerInfo.
    /// </summary>
    public PlayerLogic myPlayerLogic;

    /// <summary>
    /// The local player's state. It is rebuilt by InitMyPlayerInfo or InitMyPlayerInfoOnline and
    /// turned into the wire string by PlayerInfo.PlayerInfoToString.
    /// </summary>
    public PlayerInfo myPlayerInfo = new PlayerInfo();
    /// <summary>
    /// Index i here, in otherPlayerObject and in otherPlayerTimeOutCount describes the same remote
    /// peer. A slot whose mId is the string "null" is treated as free by every scan in this class.
    /// </summary>
    public PlayerInfo[] otherPlayersInfoList = new PlayerInfo[MAX_PLAYER_NUM];
    GameObject[] otherPlayerObject = new GameObject[MAX_PLAYER_NUM];
    /// <summary>
    /// Per-slot frame counters, reset to 0 whenever that slot's peer delivers fresh info.
    /// </summary>
    int[] otherPlayerTimeOutCount = new int[MAX_PLAYER_NUM];
    /// <summary>
    /// Set while an info-sending coroutine runs, so that only one is started. StopAllCoroutines
    /// does not clear it; only the init and refresh methods and a lost GameKit session do.
    /// </summary>
    public bool keepSendingFlag;

    public GameObject mLobbyPanel;
    public int ttttCount;
    public float mGameRoundTimeRest = MAX_GAME_ROUND_TIME;
    /// <summary>
    /// Time.time at the moment the local player entered InGame; it keeps moving until then.
    /// </summary>
    public float mGameRoundTimeStart;

    /// <summary>
    /// Chat and system lines in the "type@team@text" form built by ParseSendingMsgWithType.
    /// </summary>
    public List<string> mMessageList = new List<string>();

    public MultiMode multiplayerMode;
    /// <summary>
    /// Team sizes including the local player, recounted every 32 frames by SynTeamNumber and used
    /// as team sizes in the rating input.
    /// </summary>
    public int mCopTeamPlayers = 0;
    public int mRobberTeamPlayers = 0;

    /// <summary>
    /// Counts consecutive 64-frame checks that found Photon disconnected. Three in a row clear
    /// isPhotonConnected.
    /// </summary>
    public int connectChkDelay = 0;
    public bool isPhotonConnected = true;

    /// <summary>
    /// Seconds between Stronghold resource drains in StrongholdResourcesChk.
    /// </summary>
    public readonly float SH_MODE_CUT_RATE = 1f;
    public CNRModeInfo myModeInfo = new CNRModeInfo(GrowthGameModeTag.tTeamDeathMatch);
    /// <summary>
    /// Id of the peer acting as server, as chosen by UpdateServerIdOnline. Every peer compares it
    /// with its own mId to decide whether to run server-only logic.
    /// </summary>
    public string serverId;
    /// <summary>
    /// Seconds gathered since the last resource drain; reset to 0 after each drain.
    /// </summary>
    public float shTimeCount = 0f;

    /// <summary>
    /// Result tables filled by the CalcRoundResult methods. Index i in a team's rank list, its
    /// rating list and its two verify lists all describe the same player, and that index is what
    /// gets sent and acknowledged.
    /// </summary>
    private List<GrowthGameRatingTag> copRatingList = new List<GrowthGameRatingTag>();
    private List<GrowthGameRatingTag> robberRatingList = new List<GrowthGameRatingTag>();
    private List<PlayerInfo> copRankInfoList = new List<PlayerInfo>();
    private List<PlayerInfo> robberRankInfoList = new List<PlayerInfo>();
    /// <summary>
    /// The local player's rating on the server path. Clients use myRoundRating, received from the
    /// server, instead.
    /// </summary>
    private GrowthGameRatingTag myRating;
    /// <summary>
    /// Winner chosen by the server; sent as the fourth field of each rating message.
    /// </summary>
    private TeamType winTeam;

    /// <summary>
    /// Server round-end stage: 0 while the round runs, 1 while ratings are being resent, 2 while
    /// the new-round signal is being resent, 3 when finished.
    /// </summary>
    private int roundOverChkStatusFlag = 0; //0,1,2,3

    /// <summary>
    /// An entry is true once it is acknowledged, belongs to the local player, or its player has
    /// left. The server keeps resending to entries that are still false.
    /// </summary>
    private List<bool> copRatingBroadcastVerifyList = new List<bool>();
    private List<bool> robberRatingBroadcastVerifyList = new List<bool>();
    private List<bool> copNewRoundEnableBroadcastVerifyList = new List<bool>();
    private List<bool> robberNewRoundEnableBroadcastVerifyList = new List<bool>();
    /// <summary>
    /// Seconds between resend passes while roundOverChkStatusFlag is 1 or 2.
    /// </summary>
    public readonly float SH_MODE_VERIFY_RATE = 0.3f;
    /// <summary>
    /// Time gathered toward the next resend pass; reset after each pass.
    /// </summary>
    public float shVerifyTimeCount = 0f;
    public GArmorItemInfo myArmorInfo;

    /// <summary>
    /// When set, OnDisable leaves the Photon connection open instead of disconnecting.
    /// </summary>
    public bool isNewRoundLogic = false;

    /// <summary>
    /// Guards the payout and result panel so they happen once per round, whether a server message
    /// or the server's own stage-1 completion triggers them.
    /// </summary>
    public bool isClacedResult = false;

    /// <summary>
    /// Rating the server sent to this client in a SetMyRoundRating message.
    /// </summary>
    private GrowthGameRatingTag myRoundRating;

    /// <summary>
    /// Grants the amounts locally, then asks every other room member to grant the same through
    /// ReceiveGMOffer, using a "coins@gems" string.
    /// </summary>
    public void GMOffer(int coinsAdd, int gemsAdd)
    {
        GrowthManagerKit.AddCoins(coinsAdd);
        GrowthManagerKit.AddGems(gemsAdd);
        this.photonView.RPC("ReceiveGMOffer", PhotonTargets.Others, coinsAdd.ToString() + '@' + gemsAdd.ToString());
    }

    [RPC]
    public void ReceiveGMOffer(string param)
    {
        // Expects exactly the "coins@gems" form. A missing field or non-numeric text makes
        // indexing or int.Parse throw before anything is added.
        string[] paramSet = param.Split('@');
        int coinsAdd = int.Parse(paramSet[0]);
        int gemsAdd = int.Parse(paramSet[1]);
        GrowthManagerKit.AddCoins(coinsAdd);
        GrowthManagerKit.AddGems(gemsAdd);
    }

    public void GMReset(int coinsSet, int gemsSet, int levelSet, int wwKillingSet)
    {
        // Goes only to others, so the local player's own values are not changed. Field order is
        // coins, gems, level, then worldwide kill count.
        this.photonView.RPC("ReceiveGMReset", PhotonTargets.Others, coinsSet.ToString() + '@' + gemsSet.ToString() + '@' + levelSet.ToString() + '@' + wwKillingSet.ToString());
    }

    [RPC]
    public void ReceiveGMReset(string param)
    {
        // Reads the four fields in the order GMReset writes them and overwrites the stored values
        // instead of adding to them.
        string[] paramSet = param.Split('@');
        int coinsSet = int.Parse(paramSet[0]);
        int gemsSet = int.Parse(paramSet[1]);
        int levelSet = int.Parse(paramSet[2]);
        int wwKillingSet = int.Parse(paramSet[3]);

        UserDataController.SetCoins(coinsSet);
        UserDataController.SetGems(gemsSet);
        UserDataController.SetCharacterLevel(levelSet);
        UserDataController.SetFightingStatisticsValue(FightingStatisticsTag.tTotalKillInWorldwideMultiplayer, wwKillingSet);
    }

    public void Awake()
    {
        // Published first so that other scripts can reach the manager as soon as possible.
        mInstance = this;

        // GameObject.Find returns null when no object of that name exists, so the scene must
        // contain ExampleCharacter with a PlayerLogic component.
        myPlayerLogic = GameObject.Find("ExampleCharacter").GetComponent<PlayerLogic>();

        // Every slot gets a fresh PlayerInfo, so later scans can read mId and mTeam without null
        // checks.
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            otherPlayersInfoList[i] = new PlayerInfo();
            otherPlayerObject[i] = null;
            otherPlayerTimeOutCount[i] = 0;
        }

        // Online only. The room's "mode" custom property holds a number as a string, and it
        // selects the mode. Any value not matched below keeps the Team Deathmatch info set by the
        // field initializer.
        if (multiplayerMode == MultiMode.PhotonCloudOnline && PhotonNetwork.connected)
        {
            if (int.Parse((string)PhotonNetwork.room.customProperties["mode"]) == (int)GrowthGameModeTag.tStronghold)
            {
                myModeInfo = new CNRModeInfo(GrowthGameModeTag.tStronghold);
            }
            else if (int.Parse((string)PhotonNetwork.room.customProperties["mode"]) == (int)GrowthGameModeTag.tTeamDeathMatch)
            {
                myModeInfo = new CNRModeInfo(GrowthGameModeTag.tTeamDeathMatch);
            }
            else if (int.Parse((string)PhotonNetwork.room.customProperties["mode"]) == (int)GrowthGameModeTag.tKillingCompetition)
            {
                myModeInfo = new CNRModeInfo(GrowthGameModeTag.tKillingCompetition);

                // The kill target scales with room capacity: up to 2 players gives 20, 4 gives 40,
                // 6 gives 60, 8 gives 80, 10 gives 100, and anything larger gives 150. A 5-player
                // room falls in the up-to-6 band and needs 60 kills.
                int maxPlayerCount = PhotonNetwork.room.maxPlayers;
                if (maxPlayerCount <= 2)
                {
                    myModeInfo.mKillingCompetitionInfo.MAXKilling = 20;
                }
                else if (maxPlayerCount <= 4)
                {
                    myModeInfo.mKillingCompetitionInfo.MAXKilling = 40;
                }
                else if (maxPlayerCount <= 6)
                {
                    myModeInfo.mKillingCompetitionInfo.MAXKilling = 60;
                }
                else if (maxPlayerCount <= 8)
                {
                    myModeInfo.mKillingCompetitionInfo.MAXKilling = 80;
                }
                else if (maxPlayerCount <= 10)
                {
                    myModeInfo.mKillingCompetitionInfo.MAXKilling = 100;
                }
                else
                {
                    myModeInfo.mKillingCompetitionInfo.MAXKilling = 150;
                }
            }
        }

        // Armor that still has auto-supply time left resumes in auto-supply status; Update then
        // counts that time down each frame.
        myArmorInfo = GrowthManagerKit.GetCurSettedArmorInfo();

        if (myArmorInfo.GetAutoSupplyTimeRest() > 0)
        {
            myArmorInfo.mIsInAutoSupplyStatus = true;
        }
    }

    public void Start()
    {

        // Each subscription is paired with an unsubscription in OnDisable, so a disabled manager
        // receives no more peer or chat events.
        GameKitManager.peerConnected += onPeerConnected;
        GameKitManager.peerDisconnected += onPeerDisconnect;
        GameKitManager.peerPickerCancelled += onPeerPickerCanceled;

        GameKitManager.peerBecameAvailable += peerBecameAvailable;
        GameKitManager.peerBecameUnavailable += peerBecameUnavailable;
        GameKitManager.receivedConnectionRequestFromPeer += receivedConnectionRequestFromPeer;

        GameKitManager.peerConnectedForVoiceChat += onPeerConnectedForVoiceChat;
        GameKitManager.peerDisconnectedFromVoiceChat += onPeerDisconnectedFromVoiceChat;
        UIMenuDirector.OnSendMsg += BroadcastMessageOnline;

        // Online mode only builds myPlayerInfo with a placeholder id. WLAN mode first restarts the
        // GameKit session, then builds it with the GameKit peer id.
        if (multiplayerMode == MultiMode.PhotonCloudOnline)
        {
            OnlineRefresh();
        }
        else
        {
            Refresh();
        }
    }

    public void OnDisable()
    {
        GameKitManager.peerConnected -= onPeerConnected;
        GameKitManager.peerDisconnected -= onPeerDisconnect;
        GameKitManager.peerPickerCancelled -= onPeerPickerCanceled;

        GameKitManager.peerBecameAvailable -= peerBecameAvailable;
        GameKitManager.peerBecameUnavailable -= peerBecameUnavailable;
        GameKitManager.receivedConnectionRequestFromPeer -= receivedConnectionRequestFromPeer;

        GameKitManager.peerConnectedForVoiceChat -= onPeerConnectedForVoiceChat;
        GameKitManager.peerDisconnectedFromVoiceChat -= onPeerDisconnectedFromVoiceChat;
        UIMenuDirector.OnSendMsg -= BroadcastMessageOnline;

        // Leaving the room open when isNewRoundLogic is set lets a new round start without
        // reconnecting.
        if (multiplayerMode == MultiMode.PhotonCloudOnline && (!isNewRoundLogic))
        {
            PhotonNetwork.Disconnect();
        }

        // A WLAN session that is still connected is invalidated so peers see this player leave.
        if (multiplayerMode == MultiMode.WLANMode && GameKitManager.isConnected())
        {
            GameKitBinding.invalidateSession();
        }

        // Ends the info-sending coroutines.
        StopAllCoroutines();
    }
    public void OnDestroy()
    {
        // Only clears the static reference if a newer instance has not already replaced it in
        // Awake.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    /// <summary>
    /// Per-frame driver. It refreshes the local state and connection status, keeps the round clock
    /// and remote avatars current, and runs the server-side mode logic online.
    /// </summary>
    void Update()
    {
        if (multiplayerMode == MultiMode.PhotonCloudOnline)
        {
            UpdateMyPlayerInfoOnline();
            // Every 64 frames, a connected check resets the counter. Three failed checks in a row,
            // about 192 frames, mark the connection lost, and any later connected check sets it
            // back.
            if (Time.frameCount % 64 == 0)
            {
                if (PhotonNetwork.connected)
                {
                    isPhotonConnected = true;
                    connectChkDelay = 0;
                }
                else
                {
                    connectChkDelay++;
                }
                if (connectChkDelay >= 3)
                {
                    isPhotonConnected = false;
                }
            }
        }
        else
        {
            // Each occupied WLAN slot ages one frame per Update and is dropped at TIME_OUT_COUNT
            // unless that peer's info keeps arriving.
            TimeOutCheckLoop();
            UpdateMyPlayerInfo();
        }

        // A player waiting to join is placed at a random spot, switched to InGame, and the lobby
        // panel is hidden, all in one frame.
        if (myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers)
        {
            myPlayerLogic.RandomPosition();
            myPlayerInfo.mConnnectStatus = ConnectStatus.InGame;
            mLobbyPanel.SetActive(false);
        }

        SynGameRoundTimeLocal();
        UpdateOtherPlayersObject();

        // Team counts are recomputed only every 32 frames.
        if (Time.frameCount % 32 == 0)
        {
            SynTeamNumber();
        }

        // Mode processing runs only online, so in WLAN mode scores and round ends are never
        // advanced here.
        if (multiplayerMode == MultiMode.PhotonCloudOnline && myModeInfo.mCurMode == GrowthGameModeTag.tStronghold)
        {
            StrongholdModeAllFrameProcess();
        }
        else if (multiplayerMode == MultiMode.PhotonCloudOnline && myModeInfo.mCurMode == GrowthGameModeTag.tKillingCompetition)
        {
            KillingCompetitionModeAllFrameProcess();
        }

        // Counts down armor auto-supply time by the length of this frame.
        myArmorInfo.AutoSupplyTimeDecreaseUpdate(Time.deltaTime);
    }

    void receivedConnectionRequestFromPeer(string peerId)
    {
        Debug.Log("receivedConnectionRequestFromPeer: " + peerId);
    }


    void peerBecameAvailable(string peerId)
    {
        Debug.Log("peerBecameAvailable: " + peerId);
    }


    void peerBecameUnavailable(string peerId)
    {
        Debug.Log("peerBecameUnavailable: " + peerId);
    }
    /// <summary>
    /// Each GameKit connection claims a slot for the peer. Only the first connection starts the
    /// 0.01-second sending loop, because keepSendingFlag blocks later starts.
    /// </summary>
    public void onPeerConnected(string peerId)
    {
        Debug.Log("PeerConnected event fired with peerId: " + peerId);
        AddPlayer(peerId);

        if ((keepSendingFlag == false))
        {
            keepSendingFlag = true;
            StartCoroutine(sendMyPlayerInfoToPeer());
        }

    }

    public void onPeerDisconnect(string peerId)
    {
        Debug.Log("PeerDisconnected event fired with peerId: " + peerId);
        RemovePlayer(peerId);

        // Only when GameKit reports no connection left is the loop stopped and the flag cleared,
        // so the next connection starts it again.
        if (!GameKitManager.isConnected())
        {
            StopAllCoroutines();
            keepSendingFlag = false;
        }

    }

    public void onPeerPickerCanceled()
    {
        Debug.Log("PeerPickerCancelled event fired ");
    }

    public void onPeerConnectedForVoiceChat(string peerId)
    {
        Debug.Log("Peer connected for voice chat: " + peerId);
    }


    public void onPeerDisconnectedFromVoiceChat(string peerId)
    {
        Debug.Log("Peer disconnected from voice chat: " + peerId);
    }

    /// <summary>
    /// WLAN sends directly to the listed GameKit peers. Otherwise the call goes by RPC to every
    /// other room member, and each receiver's TransMessageToObject acts only if the first listed id
    /// is its own. Callers here always pass a single id.
    /// </summary>
    public void sendMessageToPeersAdapt(string[] peerIds, string gameObjectStr, string method, string param, bool reliably)
    {
        if (multiplayerMode == MultiMode.WLANMode)
        {
            GameKitBinding.sendMessageToPeers(peerIds, gameObjectStr, method, param, reliably);
        }
        else
        {
            photonView.RPC("TransMessageToObject", PhotonTargets.Others, peerIds, gameObjectStr, method, param, reliably);
        }
    }

    /// <summary>
    /// Takes the first slot whose mId is "null". Only the id is set, so the slot's other fields
    /// keep PlayerInfo defaults until a full info packet for that id arrives. With all 20 slots
    /// taken, nothing is added.
    /// </summary>
    public void AddPlayer(string peerId)
    {
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId == "null")
            {
                otherPlayersInfoList[i] = new PlayerInfo(peerId);
                string broadcastMsg = ParseSendingMsgWithType(MsgType.System, "New Player(id-" + peerId + ") Connected!");
                mMessageList.Add(broadcastMsg);

                return;
            }
        }
    }

    /// <summary>
    /// Frees the first slot with a matching id by putting a fresh PlayerInfo in it.
    /// UpdateOtherPlayersObject then destroys the avatar on a later frame. An unknown id does
    /// nothing.
    /// </summary>
    public void RemovePlayer(string peerId)
    {
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId == peerId)
            {
                string broadcastMsg = ParseSendingMsgWithType(MsgType.System, otherPlayersInfoList[i].mNickName + " Disconnected!");
                mMessageList.Add(broadcastMsg);

                otherPlayersInfoList[i] = new PlayerInfo();
                return;
            }
        }
    }

    /// <summary>
    /// Brings the avatars in line with the slot table, but only once the local player is InGame.
    /// </summary>
    public void UpdateOtherPlayersObject()
    {
        if (myPlayerInfo.mConnnectStatus != ConnectStatus.InGame)
        {
            return;
        }
        
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {

            // An avatar's team is read from its object name, so the cop and robber prefab names
            // must contain the TeamType names. A mismatch destroys the avatar and ends this
            // frame's pass; the next pass spawns the right prefab.
            if (otherPlayerObject[i] != null
                && otherPlayersInfoList[i].mId != "null"
                && otherPlayersInfoList[i].mTeam != TeamType.Nil
                && (!otherPlayerObject[i].name.Contains(otherPlayersInfoList[i].mTeam.ToString()))
                )
            {
                Destroy(otherPlayerObject[i]);
                otherPlayerObject[i] = null;
                break;
            }

            // Pushes the latest received info to an existing avatar every frame.
            if (otherPlayerObject[i] != null && otherPlayersInfoList[i].mId != "null")
            {
                otherPlayerObject[i].GetComponent<NetPlayerController>().SetMyInfo(otherPlayersInfoList[i]);
            }

            // Spawns at the reported position and body rotation once the peer reports InGame with
            // a Cop or Robber team. A Nil team gets no avatar yet.
            if (otherPlayersInfoList[i].mId != "null" && otherPlayerObject[i] == null && otherPlayersInfoList[i].mConnnectStatus == ConnectStatus.InGame)
            {
                if (otherPlayersInfoList[i].mTeam == TeamType.Cop)
                {
                    otherPlayerObject[i] = Instantiate(copPrefab, otherPlayersInfoList[i].mPosition, otherPlayersInfoList[i].mBodyRotation) as GameObject;
                    otherPlayerObject[i].GetComponent<NetPlayerController>().SetMyInfo(otherPlayersInfoList[i]);
                }
                else if (otherPlayersInfoList[i].mTeam == TeamType.Robber)
                {
                    otherPlayerObject[i] = Instantiate(robberPrefab, otherPlayersInfoList[i].mPosition, otherPlayersInfoList[i].mBodyRotation) as GameObject;
                    otherPlayerObject[i].GetComponent<NetPlayerController>().SetMyInfo(otherPlayersInfoList[i]);
                }
            }

            // A freed slot takes its avatar with it.
            if (otherPlayersInfoList[i].mId == "null" && otherPlayerObject[i] != null)
            {
                Destroy(otherPlayerObject[i]);
                otherPlayerObject[i] = null;
            }
        }
    }

    /// <summary>
    /// Joins (int)type, (int) of the local team and the text with '@'. The readers below rely on
    /// the first two fields being plain numbers.
    /// </summary>
    public string ParseSendingMsgWithType(MsgType type, string srcMsg)
    {
        return (((int)type).ToString() + '@' + ((int)myPlayerInfo.mTeam).ToString() + '@' + srcMsg);
    }

    public MsgType GetReceiveMsgType(string msg)
    {
        return (MsgType)int.Parse(msg.Split('@')[0]);
    }

    /// <summary>
    /// Skips the first two fields and their two separators, so the text may itself contain '@'. For
    /// "1@2@a@b", each part is one character long and Substring(4) returns "a@b".
    /// </summary>
    public string GetReceiveMsgContent(string msg)
    {
        string part1 = msg.Split('@')[0];
        string part2 = msg.Split('@')[1];
        return msg.Substring(part1.Length + part2.Length + 2);
    }

    public TeamType GetMsgTeam(string msg)
    {
        return (TeamType)int.Parse(msg.Split('@')[1]);
    }

    /// <summary>
    /// Looks up the victim's nickname among the remote slots. It is empty if no slot matches, and
    /// the last match wins if several do. The "X Kill Y" line is added locally, then sent to peers;
    /// online it is skipped while Photon is disconnected.
    /// </summary>
    public void BroadcastKillEventMessageOnlineAdapt(string killTargetId)
    {
        string targetNickName = string.Empty;
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId == killTargetId)
            {
                targetNickName = otherPlayersInfoList[i].mNickName;
            }
        }

        string message = myPlayerInfo.mNickName + " Kill " + targetNickName;

        message = ParseSendingMsgWithType(MsgType.System, message);
        mMessageList.Add(message);


        if (multiplayerMode == MultiMode.WLANMode)
        {
            GameKitBinding.sendData("CNRMultiplayerManager", "AddMessageOnline", message, false);
        }
        else
        {
            if (PhotonNetwork.connected)
            {
                photonView.RPC("AddMessageOnline", PhotonTargets.Others, message);
            }
        }
    }


    /// <summary>
    /// True only when targetId is a listed remote player on the local team. An unknown id, or the
    /// local player's own id, returns false.
    /// </summary>
    public bool CheckIfInOneTeam(string targetId)
    {
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId == targetId && otherPlayersInfoList[i].mTeam == myPlayerInfo.mTeam)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The round clock follows the longest-running player. The local elapsed time is replaced by
    /// the maximum over all slots, so the value sent next pulls every peer toward the same clock.
    /// Example: local 100 s while a peer reports 250 s gives mGameRoundTimeRest = 600 − 250 = 350.
    /// </summary>
    public void SynGameRoundTimeLocal()
    {
        // Until InGame, the start time keeps moving with Time.time, so elapsed time starts from
        // zero on entry.
        if (myPlayerInfo.mConnnectStatus != ConnectStatus.InGame)
        {
            myPlayerInfo.mGameRoundTime = 0f;
            mGameRoundTimeStart = Time.time;
        }
        else
        {
            myPlayerInfo.mGameRoundTime = Time.time - mGameRoundTimeStart;
        }

        float maxTime = 0f;
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            maxTime = Mathf.Max(maxTime, otherPlayersInfoList[i].mGameRoundTime);
        }
        maxTime = Mathf.Max(maxTime, myPlayerInfo.mGameRoundTime);
        mGameRoundTimeRest = CNRMultiplayerManager.MAX_GAME_ROUND_TIME - maxTime;
        myPlayerInfo.mGameRoundTime = maxTime;

        // A round past 600 seconds shows 0 remaining rather than a negative value.
        if (mGameRoundTimeRest <= 0f)
        {
            mGameRoundTimeRest = 0f;
        }
    }

    /// <summary>
    /// Adds to the stored counter; a key that was never written reads as 0 from PlayerPrefs.GetInt.
    /// </summary>
    public void WorldwideMultiplayerKillDataAdd(int addNum)
    {
        int lastKillNum = PlayerPrefs.GetInt("WorldwideMultiplayerKill");
        PlayerPrefs.SetInt("WorldwideMultiplayerKill", lastKillNum + addNum);
    }

    public int GetWorldwideMultiplayerKillData()
    {
        return PlayerPrefs.GetInt("WorldwideMultiplayerKill");
    }

    /// <summary>
    /// Same read-add-write pattern for the local multiplayer counter.
    /// </summary>
    public void LocalMultiplayerKillDataAdd(int addNum)
    {
        int lastKillNum = PlayerPrefs.GetInt("LocalMultiplayerKill");
        PlayerPrefs.SetInt("LocalMultiplayerKill", lastKillNum + addNum);
    }

    public int GetLocalMultiplayerKillData()
    {
        return PlayerPrefs.GetInt("LocalMultiplayerKill");
    }

    /// <summary>
    /// Sets the name for this session and stores it. GetMyNickName returns the stored value, or
    /// "New Player" if none was stored.
    /// </summary>
    public void SetMyNickName(string name)
    {
        myPlayerInfo.mNickName = name;
        PlayerPrefs.SetString("LocalMultiplayerNickName", name);
    }

    public string GetMyNickName()
    {
        return PlayerPrefs.GetString("LocalMultiplayerNickName", "New Player");
    }

    /// <summary>
    /// Counts occupied slots per team, then adds the local player. Nil-team entries count toward
    /// neither team.
    /// </summary>
    public void SynTeamNumber()
    {
        int tempCop = 0;
        int tempRobber = 0;
        for (int i = 0; i < MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId != "null")
            {
                if (otherPlayersInfoList[i].mTeam == TeamType.Cop)
                {
                    tempCop++;
                }
                if (otherPlayersInfoList[i].mTeam == TeamType.Robber)
                {
                    tempRobber++;
                }
            }
        }

        if (myPlayerInfo.mTeam == TeamType.Cop)
        {
            tempCop++;
        }
        if (myPlayerInfo.mTeam == TeamType.Robber)
        {
            tempRobber++;
        }

        mCopTeamPlayers = tempCop;
        mRobberTeamPlayers = tempRobber;
    }

    /// <summary>
    /// Menu chat arrives here through UIMenuDirector.OnSendMsg, and stronghold notices come in as
    /// well. The message type comes from the user's chat setting. The line is stored locally first,
    /// then sent by GameKit or, if connected, by Photon RPC.
    /// </summary>
    public void BroadcastMessageOnline(string msg)
    {
        msg = ParseSendingMsgWithType(UserDataController.GetChatMessageSendType(), msg);
        mMessageList.Add(msg);

        if (multiplayerMode == MultiMode.WLANMode)
        {
            GameKitBinding.sendData("CNRMultiplayerManager", "AddMessageOnline", msg, false);
        }
        else
        {
            if (PhotonNetwork.connected)
            {
                photonView.RPC("AddMessageOnline", PhotonTargets.Others, msg);
            }
        }
    }

    /// <summary>
    /// Online reset. The id stays "null" until UpdateMyPlayerInfoOnline sees a room. Gun levels
    /// default to 1 when nothing is stored.
    /// </summary>
    public void InitMyPlayerInfoOnline()
    {
        myPlayerInfo = new PlayerInfo("null", GetMyNickName());
        myPlayerInfo.mHp = myPlayerLogic.blood;
        myPlayerInfo.mPosition = myPlayerCharacterBody.position;
        myPlayerInfo.mBodyRotation = myPlayerCharacterBody.rotation;
        myPlayerInfo.mGunRotation = myPlayerCharacterGun.rotation;
        myPlayerInfo.mTeam = TeamType.Nil;
        myPlayerInfo.mConnnectStatus = ConnectStatus.ConnectedToServer;
        myPlayerInfo.mGunLv_MP5KA4 = PlayerPrefs.GetInt("AK", 1);
        myPlayerInfo.mGunLv_STW25 = PlayerPrefs.GetInt("M4", 1);
        myPlayerInfo.mGunLv_Deagle = PlayerPrefs.GetInt("Deagle", 1);
        myPlayerInfo.mGunLv_M87T = PlayerPrefs.GetInt("Rifle", 1);
        myPlayerInfo.mLv = GrowthManagerKit.GetCharacterLevel();
        myPlayerInfo.mSkinName = GrowthManagerKit.GetCurSettedSkinInfo().mName;
        keepSendingFlag = false;

        // Overrides ConnectedToServer at once, so online players never go through the
        // WaitForOtherPlayers step in Update.
        myPlayerInfo.mConnnectStatus = ConnectStatus.InGame;
        // Stopping coroutines while keepSendingFlag is cleared lets UpdateMyPlayerInfoOnline start
        // a fresh sender.
        StopAllCoroutines();
    }

    /// <summary>
    /// Runs every frame online. The sender is started once, after joining a connected room, and the
    /// Photon player number becomes the id from then on.
    /// </summary>
    public void UpdateMyPlayerInfoOnline()
    {
        myPlayerInfo.mHp = myPlayerLogic.blood;
        myPlayerInfo.mWeaponType = myPlayerLogic.mWeaponType;
        myPlayerInfo.mPosition = myPlayerCharacterBody.position;
        myPlayerInfo.mBodyRotation = myPlayerCharacterBody.rotation;
        myPlayerInfo.mGunRotation = myPlayerCharacterGun.rotation;
        myPlayerInfo.mStatus = myPlayerLogic.mStatus;
        myPlayerInfo.mFirePointPos = myPlayerLogic.mFirePointPos;
        myPlayerInfo.mKillNum = myPlayerLogic.killedNum;
        myPlayerInfo.mDeadNum = myPlayerLogic.deadNum;

        if (!keepSendingFlag && PhotonNetwork.room != null && PhotonNetwork.connected)
        {
            myPlayerInfo.mId = PhotonNetwork.player.ID.ToString();

            StartCoroutine(sendMyPlayerInfoToPeerOnline());
            keepSendingFlag = true;
        }
    }

    // The methods that sendMessageToPeersAdapt's callers relay; a message naming any other is dropped.
    static readonly string[] relayedMethods = { "AddOneKill", "PlayerDamageStrOnline", "SetStrongholdGetFromClient", "SetKillingCompetitionGetFromClient",
        "SetMyRoundRatingForStrongholdMode", "SetMyRoundRatingForKillingCompetitionMode", "EnableMyNewRoundButtonForStrongholdMode",
        "EnableMyNewRoundButtonForKillingCompetitionMode", "RatingBroadcastVerifyForStrongholdMode", "RatingBroadcastVerifyForKillingCompetitionMode",
        "NewRoundEnableBroadcastVerifyForKillingCompetitionMode", "NewRoundEnableBroadcastVerifyForStrongholdMode" };

    /// <summary>
    /// Every room member receives this RPC, but only the addressed peer acts, and only for a method
    /// in relayedMethods. The call passes param to the object found by name through SendMessage,
    /// and a missing receiver method is tolerated.
    /// </summary>
    [RPC]
    public void TransMessageToObject(string[] peerIds, string gameObjectStr, string method, string param, bool reliably)
    {
        if (peerIds[0] == myPlayerInfo.mId && System.Array.IndexOf(relayedMethods, method) >= 0)
        {
            GameObject.Find(gameObjectStr).SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
    }

    /// <summary>
    /// Photon callback. It frees the departed player's slot using the same player-number string
    /// that peers use as mId.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        RemovePlayer(otherPlayer.ID.ToString());
    }

    /// <summary>
    /// While connected, sends the full local state to all others every 0.2 s. In Stronghold and
    /// Killing Competition, the server peer also sends its mode info, which receivers copy
    /// wholesale. Runs until StopAllCoroutines.
    /// </summary>
    public IEnumerator sendMyPlayerInfoToPeerOnline()
    {
        while (true)
        {
            if (PhotonNetwork.connected)
            {
                if (myModeInfo.mCurMode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    photonView.RPC("OtherPlayersInfoToLocationOnline", PhotonTargets.Others, PlayerInfo.PlayerInfoToString(myPlayerInfo));
                }
                else if (myModeInfo.mCurMode == GrowthGameModeTag.tStronghold)
                {
                    photonView.RPC("OtherPlayersInfoToLocationOnline", PhotonTargets.Others, PlayerInfo.PlayerInfoToString(myPlayerInfo));

                    if (serverId == myPlayerInfo.mId)
                    {
                        photonView.RPC("ServerModeInfoToLocationOnline", PhotonTargets.Others, myModeInfo.ParseModeInfoToString());
                    }
                }
                else if (myModeInfo.mCurMode == GrowthGameModeTag.tKillingCompetition)
                {
                    photonView.RPC("OtherPlayersInfoToLocationOnline", PhotonTargets.Others, PlayerInfo.PlayerInfoToString(myPlayerInfo));

                    if (serverId == myPlayerInfo.mId)
                    {
                        photonView.RPC("ServerModeInfoToLocationOnline", PhotonTargets.Others, myModeInfo.ParseModeInfoToString());
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }


    public void OnlineRefresh()
    {
        InitMyPlayerInfoOnline();
        keepSendingFlag = false;
    }

    /// <summary>
    /// Online version of TimeOutCheckLoop, with a limit of 3 × 300 = 900 frames.
    /// </summary>
    public void TimeOutCheckLoopOnline()
    {
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId != "null")
            {
                otherPlayerTimeOutCount[i]++;
            }

            if (otherPlayerTimeOutCount[i] >= CNRMultiplayerManager.TIME_OUT_COUNT * 3)
            {
                RemovePlayer(otherPlayersInfoList[i].mId);
                otherPlayerTimeOutCount[i] = 0;
            }
        }
    }

    /// <summary>
    /// A known sender's slot is replaced and its timeout is reset. An unknown sender only gets a
    /// slot reserved, so its state is used from its next packet onward.
    /// </summary>
    [RPC]
    public void OtherPlayersInfoToLocationOnline(string param)
    {
        PlayerInfo newPlayerInfo = PlayerInfo.StringToPlayerInfo(param);
        if (newPlayerInfo == null)
        {
            return;
        }

        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId == newPlayerInfo.mId)
            {
                otherPlayersInfoList[i] = newPlayerInfo;
                otherPlayerTimeOutCount[i] = 0;
                return;
            }
        }

        // Always reject new players after this round is over.
        if (myModeInfo.mCurMode == GrowthGameModeTag.tStronghold && StrongholdRoundOverChk())
        {
            return;
        }
        if (myModeInfo.mCurMode == GrowthGameModeTag.tKillingCompetition && KillingCompetitionRoundOverChk())
        {
            return;
        }

        AddPlayer(newPlayerInfo.mId);// As a new Player, not in the local list yet.
    }

    /// <summary>
    /// Clients overwrite their whole mode state, such as hold states, resources or kill counts,
    /// with the server's.
    /// </summary>
    [RPC]
    public void ServerModeInfoToLocationOnline(string param)
    {
        myModeInfo.ParseStringToModeInfo(param);
    }

    /// <summary>
    /// Sends a fixed UTF-8 string as raw bytes to every GameKit peer, addressed to an object named
    /// GameKitTestObject.
    /// </summary>
    public void sendRawBytes()
    {
        string message = "im a string that will be encoded to a byte array and sent across the wire using GameKit";
        byte[] bytes = Encoding.UTF8.GetBytes(message);
        GameKitBinding.sendRawMessageToAllPeers("GameKitTestObject", "receivedRawBytes", bytes, true);
    }


    /// <summary>
    /// Decodes raw bytes as UTF-8 and only logs them.
    /// </summary>
    public static void receivedRawBytes(byte[] bytes)
    {
        string result = Encoding.UTF8.GetString(bytes);
        Debug.Log("receivedRawBytes: " + result);
    }

    /// <summary>
    /// Reached by Photon RPC or GameKit sendData. The string is stored as received, still in
    /// "type@team@text" form.
    /// </summary>
    [RPC]
    public void AddMessageOnline(string msg)
    {
        mMessageList.Add(msg);
    }


    /// <summary>
    /// WLAN sender. It sends every 0.01 s, unreliably, while GameKit is connected, and stops on its
    /// own when the session drops.
    /// </summary>
    public IEnumerator sendMyPlayerInfoToPeer()
    {
        while (GameKitManager.isConnected())
        {
            GameKitBinding.sendData("CNRMultiplayerManager", "OtherPlayersInfoToLocation", PlayerInfo.PlayerInfoToString(myPlayerInfo), false);
            yield return new WaitForSeconds(0.01f);
        }
    }


    /// <summary>
    /// Only updates peers that already have a slot; WLAN peers get slots from onPeerConnected.
    /// Parse errors are logged instead of thrown.
    /// </summary>
    public void OtherPlayersInfoToLocation(string param)
    {
        try
        {
            PlayerInfo newPlayerInfo = PlayerInfo.StringToPlayerInfo(param);

            if (newPlayerInfo == null)
            {
                return;
            }


            for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
            {
                if (otherPlayersInfoList[i].mId == newPlayerInfo.mId)
                {
                    otherPlayersInfoList[i] = newPlayerInfo;
                    otherPlayerTimeOutCount[i] = 0;
                    return;
                }

            }
        }

        catch (System.Exception E)
        {
            Debug.Log("Exception: " + E);
        }
    }



    /// <summary>
    /// Restarts GameKit as a peer session with auto-connect. The session id is picked by the loaded
    /// scene name, so only players in the same scene meet, and unlisted scenes share one fallback
    /// id.
    /// </summary>
    public void Refresh()
    {
        GameKitBinding.invalidateSession();
        GameKitBinding.setSessionMode(GameKitSessionMode.Peer);
        GameKitBinding.setAutoConnectPeers(true);

        if (Application.loadedLevelName == "FreeRun3")
        {
            GameKitBinding.initializeSessionForOnlineOnly("13141001003", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun4")
        {
            GameKitBinding.initializeSessionForOnlineOnly("13141001004", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun5")
        {
            GameKitBinding.initializeSessionForOnlineOnly("13141001005", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun6")
        {
            GameKitBinding.initializeSessionForOnlineOnly("13141001006", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun7")
        {
            GameKitBinding.initializeSessionForOnlineOnly("13141001007", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun8")
        {
            GameKitBinding.initializeSessionForOnlineOnly("13141001008", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun9")
        {
            GameKitBinding.initializeSessionForOnlineOnly("13141001009", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun10")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010010", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun11")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010011", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun12")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010012", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun13")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010013", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun14")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010014", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun15")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010015", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun16")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010016", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun17")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010017", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun18")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010018", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun19")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010019", GameKitBinding.getPeerId());
        }
        else if (Application.loadedLevelName == "FreeRun20")
        {
            GameKitBinding.initializeSessionForOnlineOnly("131410010020", GameKitBinding.getPeerId());
        }
        else
        {
            GameKitBinding.initializeSessionForOnlineOnly("13141001099", GameKitBinding.getPeerId());
        }

        // The local state is rebuilt after the session call, so the peer id read in
        // InitMyPlayerInfo comes from the new session.
        InitMyPlayerInfo();
        keepSendingFlag = false;
    }

    /// <summary>
    /// WLAN reset. The id is the GameKit peer id, and the status stays ConnectedToServer until
    /// Update's join step changes it.
    /// </summary>
    public void InitMyPlayerInfo()
    {
        myPlayerInfo = new PlayerInfo(GameKitBinding.getPeerId(), GetMyNickName());
        myPlayerInfo.mHp = myPlayerLogic.blood;
        myPlayerInfo.mPosition = myPlayerCharacterBody.position;
        myPlayerInfo.mBodyRotation = myPlayerCharacterBody.rotation;
        myPlayerInfo.mGunRotation = myPlayerCharacterGun.rotation;
        myPlayerInfo.mTeam = TeamType.Nil;
        myPlayerInfo.mConnnectStatus = ConnectStatus.ConnectedToServer;
        myPlayerInfo.mGunLv_MP5KA4 = PlayerPrefs.GetInt("AK", 1);
        myPlayerInfo.mGunLv_STW25 = PlayerPrefs.GetInt("M4", 1);
        myPlayerInfo.mGunLv_Deagle = PlayerPrefs.GetInt("Deagle", 1);
        myPlayerInfo.mGunLv_M87T = PlayerPrefs.GetInt("Rifle", 1);
        myPlayerInfo.mLv = GrowthManagerKit.GetCharacterLevel();
        myPlayerInfo.mSkinName = GrowthManagerKit.GetCurSettedSkinInfo().mName;
    }

    /// <summary>
    /// Unlike the online version, the id is read again every frame.
    /// </summary>
    public void UpdateMyPlayerInfo()
    {
        myPlayerInfo.mId = GameKitBinding.getPeerId();
        myPlayerInfo.mHp = myPlayerLogic.blood;
        myPlayerInfo.mWeaponType = myPlayerLogic.mWeaponType;
        myPlayerInfo.mPosition = myPlayerCharacterBody.position;
        myPlayerInfo.mBodyRotation = myPlayerCharacterBody.rotation;
        myPlayerInfo.mGunRotation = myPlayerCharacterGun.rotation;
        myPlayerInfo.mStatus = myPlayerLogic.mStatus;
        myPlayerInfo.mFirePointPos = myPlayerLogic.mFirePointPos;
        myPlayerInfo.mKillNum = myPlayerLogic.killedNum;
        myPlayerInfo.mDeadNum = myPlayerLogic.deadNum;
    }

    /// <summary>
    /// Each occupied slot gains one per frame, and reaching 300 frees it. At 60 frames per second,
    /// that is five seconds without info.
    /// </summary>
    public void TimeOutCheckLoop()
    {
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId != "null")
            {
                otherPlayerTimeOutCount[i]++;
            }

            if (otherPlayerTimeOutCount[i] >= CNRMultiplayerManager.TIME_OUT_COUNT)
            {
                RemovePlayer(otherPlayersInfoList[i].mId);
                otherPlayerTimeOutCount[i] = 0;
            }
        }
    }

    /// <summary>
    /// The server is the lowest numeric id among the local player and occupied slots, with 2555 as
    /// the starting ceiling. Example: own id "3" with peers "5" and "2" gives serverId "2". Every
    /// id must parse as an integer.
    /// </summary>
    public void UpdateServerIdOnline()
    {
        int lowestId = 2555;

        if (myPlayerInfo.mId != "null")
        {
            lowestId = int.Parse(myPlayerInfo.mId);
        }

        for (int i = 0; i < MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId != "null")
            {
                lowestId = Math.Min(lowestId, int.Parse(otherPlayersInfoList[i].mId));
            }
        }

        // With an id assigned and no lower one found, the local id is used.
        if (lowestId == 2555 && myPlayerInfo.mId != "null")
        {
            serverId = myPlayerInfo.mId;
        }
        else
        {
            serverId = lowestId.ToString();
        }
    }

    /// <summary>
    /// Only in Stronghold mode. The server applies the capture directly and announces it. A client
    /// instead sends "strongholdId@ownId" to the server. Only ids 1 and 2 and the Cop or Robber
    /// teams change any state.
    /// </summary>
    public void SendStrongholdGetMessage(int strongholdId)
    {
        if (myModeInfo.mCurMode != GrowthGameModeTag.tStronghold)
        {
            return;
        }

        if (myPlayerInfo.mId == serverId)  // if it's local server
        {
            if (strongholdId == 1)
            {
                if (myPlayerInfo.mTeam == TeamType.Cop)
                {
                    myModeInfo.mStrongholdInfo.holdState_1 = StrongholdHoldState.copHold;
                }
                else if (myPlayerInfo.mTeam == TeamType.Robber)
                {
                    myModeInfo.mStrongholdInfo.holdState_1 = StrongholdHoldState.robberHold;
                }
            }

            if (strongholdId == 2)
            {
                if (myPlayerInfo.mTeam == TeamType.Cop)
                {
                    myModeInfo.mStrongholdInfo.holdState_2 = StrongholdHoldState.copHold;
                }
                else if (myPlayerInfo.mTeam == TeamType.Robber)
                {
                    myModeInfo.mStrongholdInfo.holdState_2 = StrongholdHoldState.robberHold;
                }
            }

            BroadcastMessageOnline(myPlayerInfo.mNickName + " occupy a stronghold!");
        }
        else
        {
            string[] peerIdList = new string[1];
            peerIdList[0] = serverId;
            sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "SetStrongholdGetFromClient", strongholdId.ToString() + '@' + myPlayerInfo.mId, false);
        }
    }

    /// <summary>
    /// The server counts the kill for its own team. A client sends its team number, and any non-Cop
    /// team is sent as Robber.
    /// </summary>
    public void SendKillingCompetitionGetMessage()
    {
        if (myModeInfo.mCurMode != GrowthGameModeTag.tKillingCompetition)
        {
            return;
        }

        if (myPlayerInfo.mId == serverId)  // if it's local server
        {
            if (myPlayerInfo.mTeam == TeamType.Cop)
            {
                myModeInfo.mKillingCompetitionInfo.copKilling++;
            }
            else if (myPlayerInfo.mTeam == TeamType.Robber)
            {
                myModeInfo.mKillingCompetitionInfo.robberKilling++;
            }
        }
        else
        {
            string[] peerIdList = new string[1];

            peerIdList[0] = serverId;

            int teamParam = 0;
            if (myPlayerInfo.mTeam == TeamType.Cop)
            {
                teamParam = (int)TeamType.Cop;
            }
            else
            {
                teamParam = (int)TeamType.Robber;
            }
            sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "SetKillingCompetitionGetFromClient", teamParam.ToString(), false);
        }
    }

    /// <summary>
    /// Server side of a client capture. The team comes from the slot matching the id in the second
    /// field. An unlisted sender leaves the team at Nil, so no hold state changes and the notice
    /// carries an empty name. The notice is sent whether or not this peer is server.
    /// </summary>
    public void SetStrongholdGetFromClient(string strongholdIdStr)
    {
        if (myModeInfo.mCurMode != GrowthGameModeTag.tStronghold)
        {
            return;
        }

        string[] paramSet = strongholdIdStr.Split('@');

        int strongholdId = int.Parse(paramSet[0]);

        string sourName = string.Empty;
        TeamType sourTeam = TeamType.Nil;
        for (int i = 0; i < CNRMultiplayerManager.MAX_PLAYER_NUM; i++)
        {
            if (otherPlayersInfoList[i].mId == paramSet[1])
            {
                sourName = otherPlayersInfoList[i].mNickName;
                sourTeam = otherPlayersInfoList[i].mTeam;
                break;
            }
        }


        if (myPlayerInfo.mId == serverId)  // if it's local server
        {
            if (strongholdId == 1)
            {
                if (sourTeam == TeamType.Cop)
                {
                    myModeInfo.mStrongholdInfo.holdState_1 = StrongholdHoldState.copHold;
                }
                else if (sourTeam == TeamType.Robber)
                {
                    myModeInfo.mStrongholdInfo.holdState_1 = StrongholdHoldState.robberHold;
                }
            }

            if (strongholdId == 2)
            {
                if (sourTeam == TeamType.Cop)
                {
                    myModeInfo.mStrongholdInfo.holdState_2 = StrongholdHoldState.copHold;
                }
                else if (sourTeam == TeamType.Robber)
                {
                    myModeInfo.mStrongholdInfo.holdState_2 = StrongholdHoldState.robberHold;
                }
            }
        }

        BroadcastMessageOnline(sourName + " occupy a stronghold!");
    }

    /// <summary>
    /// Counts one kill for the team number a client sent. Non-server peers and any other number
    /// leave the counts alone.
    /// </summary>
    public void SetKillingCompetitionGetFromClient(string clientTeam)
    {
        if (myModeInfo.mCurMode != GrowthGameModeTag.tKillingCompetition)
        {
            return;
        }

        if (myPlayerInfo.mId == serverId)  // if it's local server
        {
            if (int.Parse(clientTeam) == (int)TeamType.Cop)
            {
                myModeInfo.mKillingCompetitionInfo.copKilling++;
            }
            else if (int.Parse(clientTeam) == (int)TeamType.Robber)
            {
                myModeInfo.mKillingCompetitionInfo.robberKilling++;
            }
        }
    }

    /// <summary>
    /// Runs on the server every frame and drains once per second. If both strongholds are copHold,
    /// robbers lose 3; any other shared state costs cops 3; split control costs each side 1. Values
    /// are clamped at 0, so robbers at 2 under cop control drop to 0, not −1.
    /// </summary>
    public void StrongholdResourcesChk()
    {
        shTimeCount += Time.deltaTime;

        if (shTimeCount >= SH_MODE_CUT_RATE)
        {
            if (myModeInfo.mStrongholdInfo.holdState_1 == myModeInfo.mStrongholdInfo.holdState_2)
            {
                if (myModeInfo.mStrongholdInfo.holdState_1 == StrongholdHoldState.copHold)
                {
                    if (myModeInfo.mStrongholdInfo.robberResource > 0)
                    {
                        myModeInfo.mStrongholdInfo.robberResource -= 3;
                        if (myModeInfo.mStrongholdInfo.robberResource < 0)
                        {
                            myModeInfo.mStrongholdInfo.robberResource = 0;
                        }
                    }
                }
                else
                {
                    if (myModeInfo.mStrongholdInfo.copResource > 0)
                    {
                        myModeInfo.mStrongholdInfo.copResource -= 3;
                        if (myModeInfo.mStrongholdInfo.copResource < 0)
                        {
                            myModeInfo.mStrongholdInfo.copResource = 0;
                        }
                    }
                }
            }
            else
            {
                myModeInfo.mStrongholdInfo.robberResource -= 1;
                myModeInfo.mStrongholdInfo.copResource -= 1;

                if (myModeInfo.mStrongholdInfo.robberResource < 0)
                {
                    myModeInfo.mStrongholdInfo.robberResource = 0;
                }
                if (myModeInfo.mStrongholdInfo.copResource < 0)
                {
                    myModeInfo.mStrongholdInfo.copResource = 0;
                }
            }
            shTimeCount = 0;
        }
    }

    /// <summary>
    /// The round ends once either side's resource is 0 or lower.
    /// </summary>
    public bool StrongholdRoundOverChk()
    {
        if (myModeInfo.mStrongholdInfo.robberResource <= 0 || myModeInfo.mStrongholdInfo.copResource <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The round ends once either team reaches MAXKilling, for example 60 cop kills in a 5-player
    /// room.
    /// </summary>
    public bool KillingCompetitionRoundOverChk()
    {
        if (myModeInfo.mKillingCompetitionInfo.robberKilling >= myModeInfo.mKillingCompetitionInfo.MAXKilling
            || myModeInfo.mKillingCompetitionInfo.copKilling >= myModeInfo.mKillingCompetitionInfo.MAXKilling)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds team rankings and ratings. The local player goes first in its team list. Each remote
    /// player is then inserted before the first entry it beats on 2×kills − deaths, with ties going
    /// to the higher numeric id; otherwise it is appended. Example: A with 5 kills and 2 deaths and
    /// B with 4 kills and 0 deaths both score 8, so if A's id is 7 and B's is 4, A ranks above B.
    /// </summary>
    public void CalcRoundResultForStrongholdMode(TeamType winTeam)
    {
        if (myPlayerInfo.mTeam == TeamType.Cop)
        {
            copRankInfoList.Add(myPlayerInfo);
        }
        else
        {
            robberRankInfoList.Add(myPlayerInfo);
        }

        for (int i = 0; i < otherPlayersInfoList.Length; i++)
        {
            if (otherPlayersInfoList[i].mTeam == TeamType.Cop)
            {
                if (copRankInfoList.Count == 0)
                {
                    copRankInfoList.Add(otherPlayersInfoList[i]);
                }
                else
                {
                    int count = copRankInfoList.Count;
                    for (int j = 0; j < count; j++)
                    {
                        if ((otherPlayersInfoList[i].mKillNum * 2 - otherPlayersInfoList[i].mDeadNum * 1) > (copRankInfoList[j].mKillNum * 2 - copRankInfoList[j].mDeadNum * 1))
                        {
                            copRankInfoList.Insert(j, otherPlayersInfoList[i]);
                            break;
                        }
                        else if ((otherPlayersInfoList[i].mKillNum * 2 - otherPlayersInfoList[i].mDeadNum * 1) == (copRankInfoList[j].mKillNum * 2 - copRankInfoList[j].mDeadNum * 1)
                            && (int.Parse(otherPlayersInfoList[i].mId) > int.Parse(copRankInfoList[j].mId)))
                        {
                            copRankInfoList.Insert(j, otherPlayersInfoList[i]);
                            break;
                        }
                        else
                        {
                            if (j == count - 1)//last one
                            {
                                copRankInfoList.Add(otherPlayersInfoList[i]);
                            }
                        }
                    }
                }
            }
            else if (otherPlayersInfoList[i].mTeam == TeamType.Robber)
            {
                if (robberRankInfoList.Count == 0)
                {
                    robberRankInfoList.Add(otherPlayersInfoList[i]);
                }
                else
                {
                    int count = robberRankInfoList.Count;
                    for (int j = 0; j < count; j++)
                    {
                        if ((otherPlayersInfoList[i].mKillNum * 2 - otherPlayersInfoList[i].mDeadNum * 1) > (robberRankInfoList[j].mKillNum * 2 - robberRankInfoList[j].mDeadNum * 1))
                        {
                            robberRankInfoList.Insert(j, otherPlayersInfoList[i]);
                            break;
                        }
                        else if ((otherPlayersInfoList[i].mKillNum * 2 - otherPlayersInfoList[i].mDeadNum * 1) == (robberRankInfoList[j].mKillNum * 2 - robberRankInfoList[j].mDeadNum * 1)
                            && (int.Parse(otherPlayersInfoList[i].mId) > int.Parse(robberRankInfoList[j].mId)))
                        {
                            robberRankInfoList.Insert(j, otherPlayersInfoList[i]);
                            break;
                        }
                        else
                        {
                            if (j == count - 1)//last one
                            {
                                robberRankInfoList.Add(otherPlayersInfoList[i]);
                            }
                        }
                    }
                }
            }
        }

        // Rank is the 1-based list position. Team sizes come from the latest SynTeamNumber counts.
        // The local entry's verify flags start true because it needs no message.
        for (int i = 0; i < copRankInfoList.Count; i++)
        {
            GameValueForRatingCalc temp = new GameValueForRatingCalc(GrowthGameModeTag.tStronghold);
            temp.mShModeValue.DeadNum = copRankInfoList[i].mDeadNum;
            temp.mShModeValue.enemyTeamTotalPlayerNum = mRobberTeamPlayers;
            temp.mShModeValue.isWinner = (winTeam == copRankInfoList[i].mTeam);
            temp.mShModeValue.killNum = copRankInfoList[i].mKillNum;
            temp.mShModeValue.myTeamTotalPlayerNum = mCopTeamPlayers;
            temp.mShModeValue.rankInMyTeam = i + 1;
            copRatingList.Add(GrowthManagerKit.GetOncePlayRating(temp));
            if (copRankInfoList[i].mId == myPlayerInfo.mId)
            {
                copRatingBroadcastVerifyList.Add(true);
                copNewRoundEnableBroadcastVerifyList.Add(true);
                myRating = GrowthManagerKit.GetOncePlayRating(temp);
            }
            else
            {
                copRatingBroadcastVerifyList.Add(false);
                copNewRoundEnableBroadcastVerifyList.Add(false);
            }
        }

        for (int i = 0; i < robberRankInfoList.Count; i++)
        {
            GameValueForRatingCalc temp = new GameValueForRatingCalc(GrowthGameModeTag.tStronghold);
            temp.mShModeValue.DeadNum = robberRankInfoList[i].mDeadNum;
            temp.mShModeValue.enemyTeamTotalPlayerNum = mCopTeamPlayers;
            temp.mShModeValue.isWinner = (winTeam == robberRankInfoList[i].mTeam);
            temp.mShModeValue.killNum = robberRankInfoList[i].mKillNum;
            temp.mShModeValue.myTeamTotalPlayerNum = mRobberTeamPlayers;
            temp.mShModeValue.rankInMyTeam = i + 1;
            robberRatingList.Add(GrowthManagerKit.GetOncePlayRating(temp));
            if (robberRankInfoList[i].mId == myPlayerInfo.mId)
            {
                robberRatingBroadcastVerifyList.Add(true);
                robberNewRoundEnableBroadcastVerifyList.Add(true);
                myRating = GrowthManagerKit.GetOncePlayRating(temp);
            }
            else
            {
                robberRatingBroadcastVerifyList.Add(false);
                robberNewRoundEnableBroadcastVerifyList.Add(false);
            }
        }
    }

    /// <summary>
    /// Same ranking and verify-list setup as the Stronghold version, filling the Killing
    /// Competition rating input instead.
    /// </summary>
    public void CalcRoundResultForKillingCompetitionMode(TeamType winTeam)
    {
        if (myPlayerInfo.mTeam == TeamType.Cop)
        {
            copRankInfoList.Add(myPlayerInfo);
        }
        else
        {
            robberRankInfoList.Add(myPlayerInfo);
        }

        for (int i = 0; i < otherPlayersInfoList.Length; i++)
        {
            if (otherPlayersInfoList[i].mTeam == TeamType.Cop)
            {
                if (copRankInfoList.Count == 0)
                {
                    copRankInfoList.Add(otherPlayersInfoList[i]);
                }
                else
                {
                    int count = copRankInfoList.Count;
                    for (int j = 0; j < count; j++)
                    {
                        if ((otherPlayersInfoList[i].mKillNum * 2 - otherPlayersInfoList[i].mDeadNum * 1) > (copRankInfoList[j].mKillNum * 2 - copRankInfoList[j].mDeadNum * 1))
                        {
                            copRankInfoList.Insert(j, otherPlayersInfoList[i]);
                            break;
                        }
                        else if ((otherPlayersInfoList[i].mKillNum * 2 - otherPlayersInfoList[i].mDeadNum * 1) == (copRankInfoList[j].mKillNum * 2 - copRankInfoList[j].mDeadNum * 1)
                            && (int.Parse(otherPlayersInfoList[i].mId) > int.Parse(copRankInfoList[j].mId)))
                        {
                            copRankInfoList.Insert(j, otherPlayersInfoList[i]);
                            break;
                        }
                        else
                        {
                            if (j == count - 1)//last one
                            {
                                copRankInfoList.Add(otherPlayersInfoList[i]);
                            }
                        }
                    }
                }
            }
            else if (otherPlayersInfoList[i].mTeam == TeamType.Robber)
            {
                if (robberRankInfoList.Count == 0)
                {
                    robberRankInfoList.Add(otherPlayersInfoList[i]);
                }
                else
                {
                    int count = robberRankInfoList.Count;
                    for (int j = 0; j < count; j++)
                    {
                        if ((otherPlayersInfoList[i].mKillNum * 2 - otherPlayersInfoList[i].mDeadNum * 1) > (robberRankInfoList[j].mKillNum * 2 - robberRankInfoList[j].mDeadNum * 1))
                        {
                            robberRankInfoList.Insert(j, otherPlayersInfoList[i]);
                            break;
                        }
                        else if ((otherPlayersInfoList[i].mKillNum * 2 - otherPlayersInfoList[i].mDeadNum * 1) == (robberRankInfoList[j].mKillNum * 2 - robberRankInfoList[j].mDeadNum * 1)
                            && (int.Parse(otherPlayersInfoList[i].mId) > int.Parse(robberRankInfoList[j].mId)))
                        {
                            robberRankInfoList.Insert(j, otherPlayersInfoList[i]);
                            break;
                        }
                        else
                        {
                            if (j == count - 1)//last one
                            {
                                robberRankInfoList.Add(otherPlayersInfoList[i]);
                            }
                        }
                    }
                }
            }
        }

        for (int i = 0; i < copRankInfoList.Count; i++)
        {
            GameValueForRatingCalc temp = new GameValueForRatingCalc(GrowthGameModeTag.tKillingCompetition);
            temp.mKCModeValue.DeadNum = copRankInfoList[i].mDeadNum;
            temp.mKCModeValue.enemyTeamTotalPlayerNum = mRobberTeamPlayers;
            temp.mKCModeValue.isWinner = (winTeam == copRankInfoList[i].mTeam);
            temp.mKCModeValue.killNum = copRankInfoList[i].mKillNum;
            temp.mKCModeValue.myTeamTotalPlayerNum = mCopTeamPlayers;
            temp.mKCModeValue.rankInMyTeam = i + 1;
            copRatingList.Add(GrowthManagerKit.GetOncePlayRating(temp));
            if (copRankInfoList[i].mId == myPlayerInfo.mId)
            {
                copRatingBroadcastVerifyList.Add(true);
                copNewRoundEnableBroadcastVerifyList.Add(true);
                myRating = GrowthManagerKit.GetOncePlayRating(temp);
            }
            else
            {
                copRatingBroadcastVerifyList.Add(false);
                copNewRoundEnableBroadcastVerifyList.Add(false);
            }
        }

        for (int i = 0; i < robberRankInfoList.Count; i++)
        {
            GameValueForRatingCalc temp = new GameValueForRatingCalc(GrowthGameModeTag.tKillingCompetition);
            temp.mKCModeValue.DeadNum = robberRankInfoList[i].mDeadNum;
            temp.mKCModeValue.enemyTeamTotalPlayerNum = mCopTeamPlayers;
            temp.mKCModeValue.isWinner = (winTeam == robberRankInfoList[i].mTeam);
            temp.mKCModeValue.killNum = robberRankInfoList[i].mKillNum;
            temp.mKCModeValue.myTeamTotalPlayerNum = mRobberTeamPlayers;
            temp.mKCModeValue.rankInMyTeam = i + 1;
            robberRatingList.Add(GrowthManagerKit.GetOncePlayRating(temp));
            if (robberRankInfoList[i].mId == myPlayerInfo.mId)
            {
                robberRatingBroadcastVerifyList.Add(true);
                robberNewRoundEnableBroadcastVerifyList.Add(true);
                myRating = GrowthManagerKit.GetOncePlayRating(temp);
            }
            else
            {
                robberRatingBroadcastVerifyList.Add(false);
                robberNewRoundEnableBroadcastVerifyList.Add(false);
            }
        }
    }

    /// <summary>
    /// True when id appears in no remote slot, which includes the local player's own id.
    /// </summary>
    public bool isPlayerDisconnected(string id)
    {
        bool ret = true;
        for (int i = 0; i < otherPlayersInfoList.Length; i++)
        {
            if (otherPlayersInfoList[i].mId == id)
            {
                ret = false;
                return ret;
            }
        }
        return ret;
    }

    /// <summary>
    /// One resend pass. Each unacknowledged entry is sent "rating@index@team@winTeam" again, and an
    /// entry whose player has left is marked done without an answer. Returns true only when a pass
    /// finds nothing to send, so completion shows one pass after the last acknowledgement.
    /// </summary>
    public bool RatingBroadcastAndVerifyForStrongholdMode()
    {
        bool ret = true;
        string[] peerIdList = new string[1];

        for (int i = 0; i < copRankInfoList.Count; i++)
        {
            peerIdList[0] = copRankInfoList[i].mId;
            if (copRatingBroadcastVerifyList[i] == false)
            {
                sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "SetMyRoundRatingForStrongholdMode", ((int)(copRatingList[i])).ToString() + '@' + i.ToString() + '@' + ((int)TeamType.Cop).ToString() + '@' + ((int)(winTeam)).ToString(), false);
                ret = false;

                if (isPlayerDisconnected(peerIdList[0]))
                {
                    copRatingBroadcastVerifyList[i] = true;
                }
            }
        }

        for (int i = 0; i < robberRankInfoList.Count; i++)
        {
            peerIdList[0] = robberRankInfoList[i].mId;
            if (robberRatingBroadcastVerifyList[i] == false)
            {
                sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "SetMyRoundRatingForStrongholdMode", ((int)(robberRatingList[i])).ToString() + '@' + i.ToString() + '@' + ((int)TeamType.Robber).ToString() + '@' + ((int)(winTeam)).ToString(), false);
                ret = false;

                if (isPlayerDisconnected(peerIdList[0]))
                {
                    robberRatingBroadcastVerifyList[i] = true;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Killing Competition form of the same resend pass; the message fields are the same.
    /// </summary>
    public bool RatingBroadcastAndVerifyForKillingCompetitionMode()
    {
        bool ret = true;
        string[] peerIdList = new string[1];

        for (int i = 0; i < copRankInfoList.Count; i++)
        {
            peerIdList[0] = copRankInfoList[i].mId;
            if (copRatingBroadcastVerifyList[i] == false)
            {
                sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "SetMyRoundRatingForKillingCompetitionMode", ((int)(copRatingList[i])).ToString() + '@' + i.ToString() + '@' + ((int)TeamType.Cop).ToString() + '@' + ((int)(winTeam)).ToString(), false);
                ret = false;

                if (isPlayerDisconnected(peerIdList[0]))
                {
                    copRatingBroadcastVerifyList[i] = true;
                }
            }
        }

        for (int i = 0; i < robberRankInfoList.Count; i++)
        {
            peerIdList[0] = robberRankInfoList[i].mId;
            if (robberRatingBroadcastVerifyList[i] == false)
            {
                sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "SetMyRoundRatingForKillingCompetitionMode", ((int)(robberRatingList[i])).ToString() + '@' + i.ToString() + '@' + ((int)TeamType.Robber).ToString() + '@' + ((int)(winTeam)).ToString(), false);
                ret = false;
                if (isPlayerDisconnected(peerIdList[0]))
                {
                    robberRatingBroadcastVerifyList[i] = true;
                }
            }
        }

        return ret;
    }


    /// <summary>
    /// Same resend pattern for the new-round signal, sending "index@team" so the reply can name its
    /// entry.
    /// </summary>
    public bool NewRoundEnableBroadcastAndVerifyForStrongholdMode()
    {
        bool ret = true;
        string[] peerIdList = new string[1];

        for (int i = 0; i < copRankInfoList.Count; i++)
        {
            peerIdList[0] = copRankInfoList[i].mId;
            if (copNewRoundEnableBroadcastVerifyList[i] == false)
            {
                sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "EnableMyNewRoundButtonForStrongholdMode", i.ToString() + '@' + ((int)TeamType.Cop).ToString(), false);
                ret = false;
                if (isPlayerDisconnected(peerIdList[0]))
                {
                    copNewRoundEnableBroadcastVerifyList[i] = true;
                }
            }
        }

        for (int i = 0; i < robberRankInfoList.Count; i++)
        {
            peerIdList[0] = robberRankInfoList[i].mId;
            if (robberNewRoundEnableBroadcastVerifyList[i] == false)
            {
                sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "EnableMyNewRoundButtonForStrongholdMode", i.ToString() + '@' + ((int)TeamType.Robber).ToString(), false);
                ret = false;
                if (isPlayerDisconnected(peerIdList[0]))
                {
                    robberNewRoundEnableBroadcastVerifyList[i] = true;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Killing Competition form of the new-round resend pass.
    /// </summary>
    public bool NewRoundEnableBroadcastAndVerifyForKillingCompetitionMode()
    {
        bool ret = true;
        string[] peerIdList = new string[1];

        for (int i = 0; i < copRankInfoList.Count; i++)
        {
            peerIdList[0] = copRankInfoList[i].mId;
            if (copNewRoundEnableBroadcastVerifyList[i] == false)
            {
                sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "EnableMyNewRoundButtonForKillingCompetitionMode", i.ToString() + '@' + ((int)TeamType.Cop).ToString(), false);
                ret = false;
                if (isPlayerDisconnected(peerIdList[0]))
                {
                    copNewRoundEnableBroadcastVerifyList[i] = true;
                }
            }
        }

        for (int i = 0; i < robberRankInfoList.Count; i++)
        {
            peerIdList[0] = robberRankInfoList[i].mId;
            if (robberNewRoundEnableBroadcastVerifyList[i] == false)
            {
                sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "EnableMyNewRoundButtonForKillingCompetitionMode", i.ToString() + '@' + ((int)TeamType.Robber).ToString(), false);
                ret = false;
                if (isPlayerDisconnected(peerIdList[0]))
                {
                    robberNewRoundEnableBroadcastVerifyList[i] = true;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Server-side acknowledgement. It marks the entry named by "index@team", and any non-Cop team
    /// marks the robber list. The index must be within the list built by CalcRoundResult.
    /// </summary>
    public void RatingBroadcastVerifyForStrongholdMode(string param)
    {
        string[] paramSet = param.Split('@');
        int index = int.Parse(paramSet[0]);
        TeamType team = (TeamType)(int.Parse(paramSet[1]));

        if (team == TeamType.Cop)
        {
            copRatingBroadcastVerifyList[index] = true;
        }
        else
        {
            robberRatingBroadcastVerifyList[index] = true;
        }
    }

    public void RatingBroadcastVerifyForKillingCompetitionMode(string param)
    {
        string[] paramSet = param.Split('@');
        int index = int.Parse(paramSet[0]);
        TeamType team = (TeamType)(int.Parse(paramSet[1]));

        if (team == TeamType.Cop)
        {
            copRatingBroadcastVerifyList[index] = true;
        }
        else
        {
            robberRatingBroadcastVerifyList[index] = true;
        }
    }
    /// <summary>
    /// Marks a new-round acknowledgement the same way rating acknowledgements are marked.
    /// </summary>
    public void NewRoundEnableBroadcastVerifyForStrongholdMode(string param)
    {
        string[] paramSet = param.Split('@');
        int index = int.Parse(paramSet[0]);
        TeamType team = (TeamType)(int.Parse(paramSet[1]));

        if (team == TeamType.Cop)
        {
            copNewRoundEnableBroadcastVerifyList[index] = true;
        }
        else
        {
            robberNewRoundEnableBroadcastVerifyList[index] = true;
        }
    }

    public void NewRoundEnableBroadcastVerifyForKillingCompetitionMode(string param)
    {
        string[] paramSet = param.Split('@');
        int index = int.Parse(paramSet[0]);
        TeamType team = (TeamType)(int.Parse(paramSet[1]));

        if (team == TeamType.Cop)
        {
            copNewRoundEnableBroadcastVerifyList[index] = true;
        }
        else
        {
            robberNewRoundEnableBroadcastVerifyList[index] = true;
        }
    }
    /// <summary>
    /// Client handling of the server's rating. The first call computes the local rankings, pays out
    /// and shows results; every call acknowledges, so the server stops resending. Coins are the
    /// mode reward for the rating, plus max(0, kills − deaths), plus 10; 7 kills and 3 deaths add
    /// 14 to the reward.
    /// </summary>
    public void SetMyRoundRatingForStrongholdMode(string param)
    {
        string[] paramSet = param.Split('@');
        int index = int.Parse(paramSet[1]);
        TeamType ackTeam = (TeamType)(int.Parse(paramSet[2]));

        myRoundRating = (GrowthGameRatingTag)(int.Parse(paramSet[0]));
        // The winner from the message is used here; the winTeam field is left to the server path.
        TeamType winTeam = (TeamType)(int.Parse(paramSet[3]));

        if (isClacedResult == false)
        {
            CalcRoundResultForStrongholdMode(winTeam);

            if (winTeam == myPlayerInfo.mTeam)
            {
                int oldValue = GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalStrongholdModeVictory);
                GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalStrongholdModeVictory, 1 + oldValue);
            }

            int killPoint = myPlayerInfo.mKillNum - myPlayerInfo.mDeadNum;
            if (killPoint <= 0)
            {
                killPoint = 0;
            }
            GrowthManagerKit.AddCoins(GrowthManagerKit.GetOncePlayCoinsReward(GrowthGameModeTag.tStronghold, myRoundRating) + killPoint + 10);


            GrowthManagerKit.AddCharacterExp(GrowthManagerKit.GetOncePlayExpReward(GrowthGameModeTag.tStronghold, myRoundRating));

            UIMenuDirectorExt.mInstance.PopResultPanelEvent(winTeam, myPlayerInfo, myRoundRating, copRatingList, robberRatingList, copRankInfoList, robberRankInfoList);

            isClacedResult = true;
        }

        string[] peerIdList = new string[1];
        peerIdList[0] = serverId;
        sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "RatingBroadcastVerifyForStrongholdMode", index.ToString() + '@' + ((int)(ackTeam)).ToString(), false);

        // Reporting idle and stopping coroutines makes this idle state the last one sent.
        // keepSendingFlag stays set, so the sender is not restarted.
        myPlayerInfo.mStatus = PlayerStatus.idle;
        this.photonView.RPC("OtherPlayersInfoToLocationOnline", PhotonTargets.Others, PlayerInfo.PlayerInfoToString(myPlayerInfo));
        StopAllCoroutines();
    }

    /// <summary>
    /// Killing Competition counterpart, with the same field order, payout formula and
    /// acknowledgement.
    /// </summary>
    public void SetMyRoundRatingForKillingCompetitionMode(string param)
    {
        string[] paramSet = param.Split('@');
        int index = int.Parse(paramSet[1]);
        TeamType ackTeam = (TeamType)(int.Parse(paramSet[2]));

        myRoundRating = (GrowthGameRatingTag)(int.Parse(paramSet[0]));
        TeamType winTeam = (TeamType)(int.Parse(paramSet[3]));

        if (isClacedResult == false)
        {
            CalcRoundResultForKillingCompetitionMode(winTeam);

            if (winTeam == myPlayerInfo.mTeam)
            {
                int oldValue = GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalKillingCompetitionModeVictory);
                GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalKillingCompetitionModeVictory, 1 + oldValue);
            }

            int killPoint = myPlayerInfo.mKillNum - myPlayerInfo.mDeadNum;
            if (killPoint <= 0)
            {
                killPoint = 0;
            }
            GrowthManagerKit.AddCoins(GrowthManagerKit.GetOncePlayCoinsReward(GrowthGameModeTag.tKillingCompetition, myRoundRating) + killPoint + 10);

            GrowthManagerKit.AddCharacterExp(GrowthManagerKit.GetOncePlayExpReward(GrowthGameModeTag.tKillingCompetition, myRoundRating));

            UIMenuDirectorExt.mInstance.PopResultPanelEvent(winTeam, myPlayerInfo, myRoundRating, copRatingList, robberRatingList, copRankInfoList, robberRankInfoList);

            isClacedResult = true;
        }

        string[] peerIdList = new string[1];
        peerIdList[0] = serverId;
        sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "RatingBroadcastVerifyForKillingCompetitionMode", index.ToString() + '@' + ((int)(ackTeam)).ToString(), false);

        myPlayerInfo.mStatus = PlayerStatus.idle;
        this.photonView.RPC("OtherPlayersInfoToLocationOnline", PhotonTargets.Others, PlayerInfo.PlayerInfoToString(myPlayerInfo));
        StopAllCoroutines();
    }



    /// <summary>
    /// Enables the local new-round button and acknowledges with the same index and team it
    /// received.
    /// </summary>
    public void EnableMyNewRoundButtonForKillingCompetitionMode(string param)
    {
        string[] paramSet = param.Split('@');
        int myIndex = int.Parse(paramSet[0]);
        TeamType myTeam = (TeamType)(int.Parse(paramSet[1]));

        UIMenuDirectorExt.mInstance.EnableNewRoundBtn();

        string[] peerIdList = new string[1];

        peerIdList[0] = serverId;
        sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "NewRoundEnableBroadcastVerifyForKillingCompetitionMode", myIndex.ToString() + '@' + ((int)myTeam).ToString(), false);
    }

    public void EnableMyNewRoundButtonForStrongholdMode(string param)
    {
        string[] paramSet = param.Split('@');
        int myIndex = int.Parse(paramSet[0]);
        TeamType myTeam = (TeamType)(int.Parse(paramSet[1]));

        UIMenuDirectorExt.mInstance.EnableNewRoundBtn();

        string[] peerIdList = new string[1];
        peerIdList[0] = serverId;
        sendMessageToPeersAdapt(peerIdList, this.gameObject.name, "NewRoundEnableBroadcastVerifyForStrongholdMode", myIndex.ToString() + '@' + ((int)myTeam).ToString(), false);
    }


    /// <summary>
    /// Every peer re-elects the server every 32 frames. Only the server drains resources and moves
    /// roundOverChkStatusFlag from 0 to 3.
    /// </summary>
    public void StrongholdModeAllFrameProcess()
    {
        if (Time.frameCount % 32 == 0)
        {
            UpdateServerIdOnline();
        }

        if (serverId == myPlayerInfo.mId) // if it's local server
        {
            StrongholdResourcesChk();

            if (roundOverChkStatusFlag == 0 && StrongholdRoundOverChk())
            {
                roundOverChkStatusFlag = 1;

                int ran;
                // When both sides empty on the same tick, Random.Range with int bounds 1 and 3
                // returns 1 or 2, so robbers and cops each win with equal chance.
                if (myModeInfo.mStrongholdInfo.copResource <= 0 && myModeInfo.mStrongholdInfo.robberResource <= 0)
                {
                    ran = UnityEngine.Random.Range(1, 1 + 2);
                    switch (ran)
                    {
                        case 1:
                            CalcRoundResultForStrongholdMode(TeamType.Robber);
                            winTeam = TeamType.Robber;
                            break;
                        case 2:
                            CalcRoundResultForStrongholdMode(TeamType.Cop);
                            winTeam = TeamType.Cop;
                            break;
                    }
                }
                else if (myModeInfo.mStrongholdInfo.copResource <= 0)
                {
                    CalcRoundResultForStrongholdMode(TeamType.Robber);
                    winTeam = TeamType.Robber;
                }
                else if (myModeInfo.mStrongholdInfo.robberResource <= 0)
                {
                    CalcRoundResultForStrongholdMode(TeamType.Cop);
                    winTeam = TeamType.Cop;
                }
            }

            // Stage 1 resends ratings every 0.3 s. Once all are acknowledged, the server reports
            // idle, stops sending, and pays itself using myRating.
            if (roundOverChkStatusFlag == 1)
            {
                shVerifyTimeCount += Time.deltaTime;

                if (shVerifyTimeCount >= SH_MODE_VERIFY_RATE)
                {
                    bool result = RatingBroadcastAndVerifyForStrongholdMode();

                    if (result == true)
                    {
                        roundOverChkStatusFlag = 2;
                        myPlayerInfo.mStatus = PlayerStatus.idle;
                        this.photonView.RPC("OtherPlayersInfoToLocationOnline", PhotonTargets.Others, PlayerInfo.PlayerInfoToString(myPlayerInfo));
                        StopAllCoroutines();

                        //Popup the Local Result:
                        if (isClacedResult == false)
                        {
                            if (winTeam == myPlayerInfo.mTeam)
                            {
                                int oldValue = GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalStrongholdModeVictory);
                                GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalStrongholdModeVictory, 1 + oldValue);
                            }

                            int killPoint = myPlayerInfo.mKillNum - myPlayerInfo.mDeadNum;
                            if (killPoint <= 0)
                            {
                                killPoint = 0;
                            }

                            GrowthManagerKit.AddCoins(GrowthManagerKit.GetOncePlayCoinsReward(GrowthGameModeTag.tStronghold, myRating) + killPoint + 10);


                            GrowthManagerKit.AddCharacterExp(GrowthManagerKit.GetOncePlayExpReward(GrowthGameModeTag.tStronghold, myRating));
                            UIMenuDirectorExt.mInstance.PopResultPanelEvent(winTeam, myPlayerInfo, myRating, copRatingList, robberRatingList, copRankInfoList, robberRankInfoList);
                            isClacedResult = true;
                        }
                    }
                    shVerifyTimeCount = 0f;

                }
            }

            // Stage 2 resends the new-round signal. Stage 3 enables the server's own button and
            // ends the sequence.
            if (roundOverChkStatusFlag == 2)
            {
                shVerifyTimeCount += Time.deltaTime;
                if (shVerifyTimeCount >= SH_MODE_VERIFY_RATE)
                {
                    bool result = NewRoundEnableBroadcastAndVerifyForStrongholdMode();

                    if (result == true)
                    {
                        roundOverChkStatusFlag = 3;
                        UIMenuDirectorExt.mInstance.EnableNewRoundBtn();
                    }
                    shVerifyTimeCount = 0f;
                }
            }
        }
    }


    /// <summary>
    /// Same staged round-end sequence as Stronghold mode, without resource draining.
    /// </summary>
    public void KillingCompetitionModeAllFrameProcess()
    {
        if (Time.frameCount % 32 == 0)
        {
            UpdateServerIdOnline();
        }

        if (serverId == myPlayerInfo.mId) // if it's local server
        {
            if (roundOverChkStatusFlag == 0 && KillingCompetitionRoundOverChk())
            {
                roundOverChkStatusFlag = 1;

                // If both teams reach the target on the same check, Cop is tested first and wins.
                if (myModeInfo.mKillingCompetitionInfo.copKilling >= myModeInfo.mKillingCompetitionInfo.MAXKilling)
                {
                    CalcRoundResultForKillingCompetitionMode(TeamType.Cop);
                    winTeam = TeamType.Cop;
                }
                else if (myModeInfo.mKillingCompetitionInfo.robberKilling >= myModeInfo.mKillingCompetitionInfo.MAXKilling)
                {
                    CalcRoundResultForKillingCompetitionMode(TeamType.Robber);
                    winTeam = TeamType.Robber;
                }
            }

            if (roundOverChkStatusFlag == 1)
            {
                shVerifyTimeCount += Time.deltaTime;

                if (shVerifyTimeCount >= SH_MODE_VERIFY_RATE)
                {
                    bool result = RatingBroadcastAndVerifyForKillingCompetitionMode();

                    if (result == true)
                    {
                        roundOverChkStatusFlag = 2;
                        myPlayerInfo.mStatus = PlayerStatus.idle;
                        this.photonView.RPC("OtherPlayersInfoToLocationOnline", PhotonTargets.Others, PlayerInfo.PlayerInfoToString(myPlayerInfo));
                        StopAllCoroutines();

                        //Popup the Local Result:
                        if (isClacedResult == false)
                        {
                            if (winTeam == myPlayerInfo.mTeam)
                            {
                                int oldValue = GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalKillingCompetitionModeVictory);
                                GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalKillingCompetitionModeVictory, 1 + oldValue);
                            }

                            int killPoint = myPlayerInfo.mKillNum - myPlayerInfo.mDeadNum;
                            if (killPoint <= 0)
                            {
                                killPoint = 0;
                            }

                            GrowthManagerKit.AddCoins(GrowthManagerKit.GetOncePlayCoinsReward(GrowthGameModeTag.tKillingCompetition, myRating) + killPoint + 10);

                            GrowthManagerKit.AddCharacterExp(GrowthManagerKit.GetOncePlayExpReward(GrowthGameModeTag.tKillingCompetition, myRating));

                            UIMenuDirectorExt.mInstance.PopResultPanelEvent(winTeam, myPlayerInfo, myRating, copRatingList, robberRatingList, copRankInfoList, robberRankInfoList);
                            isClacedResult = true;
                        }
                    }
                    shVerifyTimeCount = 0f;

                }
            }

            if (roundOverChkStatusFlag == 2)
            {
                shVerifyTimeCount += Time.deltaTime;
                if (shVerifyTimeCount >= SH_MODE_VERIFY_RATE)
                {
                    bool result = NewRoundEnableBroadcastAndVerifyForKillingCompetitionMode();

                    if (result == true)
                    {
                        roundOverChkStatusFlag = 3;
                        UIMenuDirectorExt.mInstance.EnableNewRoundBtn();
                    }
                    shVerifyTimeCount = 0f;
                }
            }
        }
    }

}
