/*
 * Handles clicks on lobby buttons by changing the local player's team and connect status on the
 * CNRMultiplayerManager singleton, with mButtonName picking the action. The plain buttons move the
 * player between ConnectedToServer, Ready and WaitForOtherPlayers, which LobbyDataReader shows as
 * labels. The WW buttons assign or switch a team under a balance check, then move the player and
 * sync team counts.
 */
using UnityEngine;

public class LobbyButtonEvent : MonoBehaviour {
	public enum ButtonName 
	{
		Nil,
		CopSelectButton,
		RobberSelectButton,
		StartButton,
		RefreshButton,
        WWStartButton,
        WWCopSelectButton,
		WWRobberSelectButton,
	};
	public ButtonName mButtonName;

	public UILabel mTeamChangeTipsLabel;
    
	void OnClick () 
	{
		if(!this.enabled)
		{
			return;
		}
		switch(mButtonName)
		{
		case ButtonName.CopSelectButton:
			// Team choice is locked while waiting for other players; the Start button has to
			// cancel back to Ready first.
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers)
			{
				return;
			}
			CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Cop;
			CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.Ready;
			break;
		case ButtonName.RobberSelectButton:
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers)
			{
				return;
			}
			CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Robber;
			CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.Ready;
			break;
		case ButtonName.StartButton:
			
			// Start acts as a toggle: from ConnectedToServer it picks a team and waits, from Ready
			// it waits, and from waiting it cancels to Ready, matching the "Quick Start", "Start"
			// and "Cancel" labels.
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.ConnectedToServer)
			{
				// Integer Random.Range excludes its upper bound, so this returns 1 or 2, an even
				// chance of Cop or Robber.
				if(Random.Range(1, 3) == 1)
				{
					CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Cop;
				}
				else
				{
					CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Robber;
				}
				CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.WaitForOtherPlayers;
			}
			else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.Ready)
			{
				CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.WaitForOtherPlayers;
			}
			else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers)
			{
				CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.Ready;
			}
			break;
		case ButtonName.RefreshButton:
			CNRMultiplayerManager.mInstance.Refresh();
			break;
        case ButtonName.WWStartButton:
			// A player with no team joins the smaller one, and ties go to Robber, e.g. 2 cops and
			// 2 robbers gives Robber.
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Nil)
			{
				if(CNRMultiplayerManager.mInstance.mCopTeamPlayers < CNRMultiplayerManager.mInstance.mRobberTeamPlayers)
				{
					CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Cop;
				}
				else
				{
					CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Robber;
				}
			}
			CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.WaitForOtherPlayers;
			
			break;
		case ButtonName.WWCopSelectButton:
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
			{
				break; // change to copteam failed,it is already a copteam.
			}
			// Switching is allowed only while cops do not outnumber robbers, e.g. 3 cops and 3
			// robbers passes, 4 cops and 3 robbers shows the error.
			if(CNRMultiplayerManager.mInstance.mCopTeamPlayers - CNRMultiplayerManager.mInstance.mRobberTeamPlayers <= 0)
			{
				CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Cop;
				// After the team changes, the player is given a new position and then the team
				// counts are synced.
				CNRMultiplayerManager.mInstance.myPlayerLogic.RandomPosition();
				CNRMultiplayerManager.mInstance.SynTeamNumber();
			}
			else
			{
				mTeamChangeTipsLabel.text = "Change team error: too many cops!";
			}
			break;
		case ButtonName.WWRobberSelectButton:
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber)
			{
				break; // change to robberteam failed,it is already a robberteam.
			}
			if(CNRMultiplayerManager.mInstance.mRobberTeamPlayers - CNRMultiplayerManager.mInstance.mCopTeamPlayers <= 0)
			{
				CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Robber;
				CNRMultiplayerManager.mInstance.myPlayerLogic.RandomPosition();
				CNRMultiplayerManager.mInstance.SynTeamNumber();
			}
			else
			{
				mTeamChangeTipsLabel.text = "Change team error: too many robbers!";
			}
			break;
		}
	}
	
	void Start () 
	{
	}
	void Update () 
	{
	}
}
