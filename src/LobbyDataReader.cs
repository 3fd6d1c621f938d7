/*
 * Renders one piece of lobby or match state into the UI element it sits on, chosen by mData, and
 * refreshes it every frame. Values come from the CNRMultiplayerManager singleton, the GameKit peer
 * count or the current Photon room. List modes cache twenty child labels in Start, which Unity
 * runs before the first Update. The in-game and WW lists use slots 0 to 9 for cops and 10 to 19
 * for robbers. They clear every slot each frame, then write the local player first in their team's
 * block, followed by other players that are in game.
 */
using UnityEngine;

public class LobbyDataReader : Photon.MonoBehaviour {
	public enum DataName
	{
		Nil,
		ServerConnectedNum,
		CopSelectButton,
		RobberSelectButton,
		StartButton,
		MyStatusLabel,
		PlayerList,
		GameRoundTimeRest,
		PlayerListInGame,
        WWServerConnectedNum,
        WWStartButton,
        WWPlayerList
	};
	public DataName mData;

	/// <summary>
	/// Slot i holds the child label PlayerStatusLabel_(i+1).
	/// </summary>
	private UILabel[] mPlayersStatus = new UILabel[20]; //4+16=20
	
	void Start () 
	{
		if(mData == DataName.PlayerList || mData == DataName.PlayerListInGame || mData == DataName.WWPlayerList)
		{
			for(int i = 0; i < mPlayersStatus.Length; ++ i)
			{
				// A list object needs all twenty children named PlayerStatusLabel_1 to
				// PlayerStatusLabel_20, each carrying a UILabel.
				mPlayersStatus[i] = transform.FindChild("PlayerStatusLabel_"+(i+1)).GetComponent<UILabel>();
			}
		}
	}
	void Update () 
	{
		switch(mData)
		{
		case DataName.ServerConnectedNum:
			// Adds one for the local device, e.g. 3 connected peers show "(4/16)".
			gameObject.GetComponent<UILabel>().text = "Local Server - WiFi (" + (GameKitManager.connectedPeers.Count+1).ToString() + "/16)";
			break;
		case DataName.CopSelectButton:
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
			{
				// The selected team gets the "S" sprite; it is set both as the button's normal
				// sprite and on the child sprite so the two match, and MarkAsChanged below redraws
				// it.
				gameObject.GetComponent<UIImageButton>().normalSprite = "ButtonNullS_2";
				gameObject.GetComponentInChildren<UISprite>().spriteName = "ButtonNullS_2";
			}
			else
			{
				gameObject.GetComponent<UIImageButton>().normalSprite = "ButtonNull_2";
				gameObject.GetComponentInChildren<UISprite>().spriteName = "ButtonNull_2";
			}
			gameObject.GetComponentInChildren<UISprite>().MarkAsChanged();
			break;
		case DataName.RobberSelectButton:
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber)
			{
				gameObject.GetComponent<UIImageButton>().normalSprite = "ButtonNullS_2";
				gameObject.GetComponentInChildren<UISprite>().spriteName = "ButtonNullS_2";
			}
			else
			{
				gameObject.GetComponent<UIImageButton>().normalSprite = "ButtonNull_2";
				gameObject.GetComponentInChildren<UISprite>().spriteName = "ButtonNull_2";
			}
			gameObject.GetComponentInChildren<UISprite>().MarkAsChanged();
			break;
		case DataName.StartButton:
			// Statuses other than these three leave the button text as it was.
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.ConnectedToServer)
			{
				gameObject.GetComponentInChildren<UILabel>().text = "Quick Start";
			}
			else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.Ready)
			{
				gameObject.GetComponentInChildren<UILabel>().text = "Start";
			}
			else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers)
			{
				gameObject.GetComponentInChildren<UILabel>().text = "Cancel";
			}
			break;
		case DataName.MyStatusLabel:
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.ConnectedToServer)
			{
				gameObject.GetComponent<UILabel>().text = "Status: In Role Select...";
			}
			else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.Ready)
			{
				gameObject.GetComponent<UILabel>().text = "Status: Ready...";
			}
			else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers)
			{
				gameObject.GetComponent<UILabel>().text = "Status: Wait For Other Players...";
			}
			else
			{
				gameObject.GetComponent<UILabel>().text = string.Empty;
			}
			break;
		case DataName.PlayerList:
			// Slot i shows other player i with a one-based label; a status outside the listed ones
			// leaves the slot's text from earlier frames.
			for(int i = 0 ; i < CNRMultiplayerManager.mInstance.otherPlayersInfoList.Length ; ++ i)
			{
				ConnectStatus status = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mConnnectStatus;
				string teamName = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mTeam.ToString();
				if(status == ConnectStatus.Nil)
				{
					mPlayersStatus[i].enabled = true;
					mPlayersStatus[i].text = "Player_"+(i+1).ToString() + ": NA";
				}
				else if(status == ConnectStatus.ConnectedToServer)
				{
					mPlayersStatus[i].enabled = true;
					mPlayersStatus[i].text = "Player_"+(i+1).ToString() + ": Connected";
				}
				else if(status == ConnectStatus.Ready)
				{
					mPlayersStatus[i].enabled = true;
					mPlayersStatus[i].text = "Player_"+(i+1).ToString() + ": Select-" + teamName;
				}
				else if(status == ConnectStatus.WaitForOtherPlayers)
				{
					mPlayersStatus[i].enabled = true;
					mPlayersStatus[i].text = "Player_"+(i+1).ToString() + ": Ready-" + teamName;
				}
				else if(status == ConnectStatus.InGame)
				{
					mPlayersStatus[i].enabled = true;
					mPlayersStatus[i].text = "Player_"+(i+1).ToString() + ": InGame-" + teamName;
				}
				else if(status == ConnectStatus.EndGame)
				{
					mPlayersStatus[i].enabled = true;
					mPlayersStatus[i].text = "Player_"+(i+1).ToString() + ": EndGame";
				}
				else if(status == ConnectStatus.DisconnectedToServer)
				{
					mPlayersStatus[i].enabled = true;
					mPlayersStatus[i].text = "Player_"+(i+1).ToString() + ": Disconnected";
				}
			}
			break;
		case DataName.GameRoundTimeRest:
			// The cast applies before the division, so 125.7 seconds becomes 125 and shows as
			// "Time - 2 : 5", with the seconds not padded.
			gameObject.GetComponent<UILabel>().text = "Time - " + ((int)CNRMultiplayerManager.mInstance.mGameRoundTimeRest/60).ToString() + " : " + ((int)CNRMultiplayerManager.mInstance.mGameRoundTimeRest%60).ToString();
			break;
		case DataName.PlayerListInGame:
			int numC = 0;
			int numR = 10;
			for(int k = 0 ; k < mPlayersStatus.Length ; ++ k)
			{
				// Every slot is cleared first so that players who left or changed team drop off
				// the list.
				mPlayersStatus[k].text = string.Empty;
			}
			// The local player is listed whenever they have a team, whatever their status; with no
			// team they get no row.
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
			{
				mPlayersStatus[numC].text = CNRMultiplayerManager.mInstance.myPlayerInfo.mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
				numC ++;
			}
			else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber)
			{
				mPlayersStatus[numR].text = CNRMultiplayerManager.mInstance.myPlayerInfo.mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
				numR ++;
			}
			for(int i = 0 ; i < CNRMultiplayerManager.mInstance.otherPlayersInfoList.Length ; ++ i)
			{
				ConnectStatus status = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mConnnectStatus;
				TeamType team = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mTeam;
				// Other players appear only while InGame; any other status adds no row.
				if(status == ConnectStatus.Nil)
				{
					continue;
				}
				if(status == ConnectStatus.InGame)
				{
					if(team == TeamType.Cop)
					{	
						mPlayersStatus[numC].text = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mDeadNum;
						numC ++;
						// The counter is capped at 9, the last cop slot, so extra cops overwrite
						// it instead of spilling into the robber slots from 10.
						if(numC > 9)
						{
							numC = 9;
						}
					}
					else if(team == TeamType.Robber)
					{
						mPlayersStatus[numR].text = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mDeadNum;
						numR ++;
						// Same cap for robbers: once past slot 19, later robbers overwrite the
						// last row.
						if(numR > 19)
						{
							numR = 19;
						}
					}
				}
			}
			break;
		case DataName.WWServerConnectedNum:
			// Outside a room the label keeps whatever text it had before.
			if(PhotonNetwork.room != null)
			{
			    gameObject.GetComponent<UILabel>().text = PhotonNetwork.room.name + " (" + PhotonNetwork.room.playerCount.ToString() + "/" + PhotonNetwork.room.maxPlayers + ")";
			}
			break;
        case DataName.WWStartButton:
			gameObject.GetComponentInChildren<UILabel>().text = "Go";
			break;
        case DataName.WWPlayerList:
			// Same slot layout and order as PlayerListInGame, cops counting up from 0 and robbers
			// from 10.
			int numW_C = 0;
			int numW_R = 10;
			for(int k = 0 ; k < mPlayersStatus.Length ; ++ k)
			{
				mPlayersStatus[k].text = string.Empty;
			}
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
			{
				mPlayersStatus[numW_C].text = CNRMultiplayerManager.mInstance.myPlayerInfo.mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
					numW_C ++;
				}
			else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber)
			{
				mPlayersStatus[numW_R].text = CNRMultiplayerManager.mInstance.myPlayerInfo.mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
					numW_R ++;
			}
			for(int i = 0 ; i < CNRMultiplayerManager.mInstance.otherPlayersInfoList.Length ; ++ i)
			{
				ConnectStatus status = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mConnnectStatus;
				TeamType team = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mTeam;
				if(status == ConnectStatus.Nil)
				{
					continue;
				}
				if(status == ConnectStatus.InGame)
				{
					if(team == TeamType.Cop)
					{	
						mPlayersStatus[numW_C].text = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mDeadNum;
						numW_C ++;
						if(numW_C > 19)
						{
							numW_C = 19;
						}
					}
					else if(team == TeamType.Robber)
					{
						mPlayersStatus[numW_R].text = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mDeadNum;
						numW_R ++;
						if(numW_R > 19)
						{
							numW_R = 19;
						}
					}
				}
			}
			break;
		}
	}
}
