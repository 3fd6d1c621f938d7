/*
 * Drives one NGUI widget from live game state. The enum value chosen in the inspector picks which
 * label text or sprite this component rewrites every frame in Update. Most cases read singletons
 * (player health, kill counts, coins, team, props list, round timer) and write the value straight
 * into the UILabel or UISprite on the same GameObject. The two chat-feed cases keep state: each
 * frame they take at most one queued message from a multiplayer manager, wrap it into 30-character
 * lines in an eight-slot scrolling cache with per-line frame counters, then rebuild the label and
 * resize a background sprite. Start must run first so those caches hold empty strings rather than
 * null.
 */
using UnityEngine;

public class UIDataReader : MonoBehaviour
{
	/// <summary>
	/// Number of slots in the chat cache. The newest text always lands in the highest slots, and
	/// older lines shift toward index 0.
	/// </summary>
	private const int MSG_MAX_LINE = 8;
	/// <summary>
	/// A cached line is cleared once its counter, which rises by one each Update, exceeds this
	/// value. Because it counts frames, the time a line stays on screen depends on the frame rate.
	/// </summary>
	private const int MSG_MAX_TIMECOUNT = 256;
	/// <summary>
	/// Width in characters of each wrapped chunk. The CNR feed also uses this width, even though it
	/// has its own slot count.
	/// </summary>
	private const int MSG_MAX_LINELENGTH = 30;
	private int msgCount;
	/// <summary>
	/// Wrapped lines of the chat feed, oldest at index 0. An entry equal to string.Empty counts as
	/// a blank slot.
	/// </summary>
	private string[] msgLineCacheList = new string[UIDataReader.MSG_MAX_LINE];
	/// <summary>
	/// Frames elapsed since the line at the same index of msgLineCacheList was written. The counter
	/// moves together with its line whenever lines shift.
	/// </summary>
	private int[] msgCountList = new int[UIDataReader.MSG_MAX_LINE];
	
	private const int FPS_MSG_MAX_LINE = 8;
	/// <summary>
	/// Same layout as the chat cache, but used only by the IntData_CNRMsg feed, so the two feeds
	/// never share lines.
	/// </summary>
	private string[] fpsMsgLineCacheList = new string[UIDataReader.FPS_MSG_MAX_LINE];
	private int[] fpsMsgCountList = new int[UIDataReader.FPS_MSG_MAX_LINE];
	
	public enum IntDataName
	{
		Nil = 0,		
		IntData_1,
		IntData_2,
		IntData_3,
		IntData_4,
		IntData_Team,
		IntData_Msg,
		IntData_TeamLogo,
		IntData_11,
		IntData_12,
		IntData_13,
		IntData_14,
		IntData_15,
		IntData_16,
		IntData_21,
		IntData_22,
		IntData_23,
		IntData_24,
		IntData_25,
		IntData_26,
		IntData_5,
		IntData_6,
		IntData_7,
		IntData_31,
		IntData_32,
		IntData_33,
		IntData_34,
		IntData_35,
		IntData_36,
		IntData_8,
		IntData_9,
		IntData_CRMsg,
		IntData_CNRMsg,
		IntData_Blood,
		IntData_CopTime,
		IntData_RobTime,				
	} ;
	/// <summary>
	/// Inspector choice that selects which case of Start and Update this component runs. Nil leaves
	/// the widget untouched.
	/// </summary>
	public IntDataName intDataRefresh = IntDataName.Nil;
		
	public enum LongDataName
	{
		Nil = 0,		
		LongData_1,				
	} ;
	public LongDataName longDataRefresh = LongDataName.Nil;
	
	public enum StringDataName
	{
		Nil = 0,		
		StringData_1,				
	} ;
	public StringDataName stringDataRefresh = StringDataName.Nil;
	
	/// <summary>
	/// Background sprite behind a chat feed. Its alpha and vertical scale follow the number of
	/// visible lines.
	/// </summary>
	public GameObject TextBackSprite;
	/// <summary>
	/// Prepares the widget once, before the first Update. The prop-count labels start blank, and
	/// the chat caches are filled with string.Empty and zero counters. The fill matters because new
	/// arrays hold null, and null compares unequal to string.Empty, so without it every unused slot
	/// would be counted and appended as a visible line.
	/// </summary>
	void Start () {
    	// ... specifically at game statup
    	switch(intDataRefresh)
		{						
			case IntDataName.IntData_21 :
				this.gameObject.GetComponent<UILabel>().text = null;
				break;
			case IntDataName.IntData_22 :
				this.gameObject.GetComponent<UILabel>().text = null;
				break;
			case IntDataName.IntData_23 :
				this.gameObject.GetComponent<UILabel>().text = null;
				break;
			case IntDataName.IntData_24 :
				this.gameObject.GetComponent<UILabel>().text = null;
				break;
			case IntDataName.IntData_25 :
				this.gameObject.GetComponent<UILabel>().text = null;
				break;
			case IntDataName.IntData_26 :
				this.gameObject.GetComponent<UILabel>().text = null;
				break;
			case IntDataName.IntData_CRMsg :
				for (int i = 0; i < UIDataReader.MSG_MAX_LINE; i++)
				{
					msgLineCacheList[i] = string.Empty;
				}
				for (int i = 0; i < UIDataReader.MSG_MAX_LINE; i++)
				{
					msgCountList[i] = 0;
				}
				break;
			case IntDataName.IntData_Msg :
				for (int i = 0; i < UIDataReader.MSG_MAX_LINE; i++)
				{
					msgLineCacheList[i] = string.Empty;
				}
				for (int i = 0; i < UIDataReader.MSG_MAX_LINE; i++)
				{
					msgCountList[i] = 0;
				}
				break;
			case IntDataName.IntData_CNRMsg :
				for (int i = 0; i < UIDataReader.FPS_MSG_MAX_LINE; i++)
				{
					fpsMsgLineCacheList[i] = string.Empty;
				}
				for (int i = 0; i < UIDataReader.FPS_MSG_MAX_LINE; i++)
				{
					fpsMsgCountList[i] = 0;
				}
				break;
			default :					
				break;
		}   	
	}
	
	// Update is called once per frame
	void Update () {
		// Every frame, the selected case overwrites the widget from the current value in the
		// singleton it reads. Only the two chat-feed cases keep anything between frames.
		switch(intDataRefresh)
		{			
			case IntDataName.IntData_1 :
				// Shows health against a fixed maximum of 100; for example, blood 75 gives "
				// 75/100".
				this.gameObject.GetComponent<UILabel>().text = " "+PlayerLogic.mInstance.blood.ToString()+"/100";				
				break;
			case IntDataName.IntData_2 :
				// In LocalOnline mode the kill count comes from the player object; in any other
				// mode it comes from the game-wide counter.
				if(Game.mInstance.gameMode == Game.Mode.LocalOnline)
				{
					this.gameObject.GetComponent<UILabel>().text = " x "+PlayerLogic.mInstance.killedNum.ToString();
				}
				else
				{
					this.gameObject.GetComponent<UILabel>().text = " x "+Game.mInstance.IKillEnemyNum.ToString();
				}					
				break;
			case IntDataName.IntData_3 :
				this.gameObject.GetComponent<UILabel>().text = " x "+PlayerLogic.mInstance.PeopleNum.ToString();
				break;
			case IntDataName.IntData_4 :
				this.gameObject.GetComponent<UILabel>().text = " x "+Game.mInstance.IKillEnemyNum.ToString();
				break;
			case IntDataName.IntData_5 :
				this.gameObject.GetComponent<UILabel>().text = " x "+UserDataKit.GetCoins().ToString();
				break;
			case IntDataName.IntData_6 :
				this.gameObject.GetComponent<UILabel>().text = "Killed : "+Game.mInstance.IKillEnemyNum.ToString();
				break;
			case IntDataName.IntData_7 :
				this.gameObject.GetComponent<UILabel>().text = " x "+UserDataKit.GetCoins().ToString();
				break;				
			case IntDataName.IntData_Team:
                this.gameObject.GetComponent<UILabel>().text = "-"+CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam.ToString()+"-";
				break;
			case IntDataName.IntData_Msg:
				// Returning here ends Update for this frame, so the long and string switches below
				// are not reached either.
				return;
			case IntDataName.IntData_CRMsg:
				// At most one queued message is consumed per frame, so a burst of messages appears
				// over successive frames.
				if(CRMultiplayerManager.mInstance.mMessageList.Count>0)
				{
					string msg = CRMultiplayerManager.mInstance.mMessageList[0];
					// Number of 30-character chunks, rounded up. Trace: a length of 65 gives col 2
					// and rem 5, so col becomes 3 and the last chunk holds 5 characters. When the
					// length is an exact multiple, such as 60, rem is set to 30 so the last chunk
					// is full width.
					int col = msg.Length/UIDataReader.MSG_MAX_LINELENGTH;
					int rem = msg.Length%UIDataReader.MSG_MAX_LINELENGTH; 
					if(rem != 0)
					{
						col++;
					}
					else
					{
						rem = UIDataReader.MSG_MAX_LINELENGTH;
					}
					// Shifts existing lines toward index 0 by col slots to make room at the end,
					// overwriting the col oldest lines. With col 3, slots 3 to 7 move to 0 to 4,
					// and slots 5 to 7 are refilled below. An empty message gives col 0, which
					// leaves the cache unchanged.
					for(int i=0; i<UIDataReader.MSG_MAX_LINE; i++)
					{							
						if((i+1) > col)
						{
							msgLineCacheList[i-col] = msgLineCacheList[i];
							msgCountList[i-col] = msgCountList[i];
						}								
					}
					
					// Writes chunks backward from the last slot so the message reads top to
					// bottom. For a length of 65, slot 7 gets characters 60 to 64, slot 6 gets 30
					// to 59, and slot 5 gets 0 to 29. Each written slot's counter restarts at 0.
					for(int i=0; i<col && i < UIDataReader.MSG_MAX_LINE; i++)
					{							
						if(i == 0)
						{							
							msgLineCacheList[UIDataReader.MSG_MAX_LINE-i-1] = msg.Substring((col-i-1)*UIDataReader.MSG_MAX_LINELENGTH,rem);
						}
						else
						{
							msgLineCacheList[UIDataReader.MSG_MAX_LINE-i-1] = msg.Substring((col-i-1)*UIDataReader.MSG_MAX_LINELENGTH,UIDataReader.MSG_MAX_LINELENGTH);
						}
						msgCountList[UIDataReader.MSG_MAX_LINE-i-1] = 0;
					}					
					// The message is removed from the queue only after it has been copied into the
					// cache.
					CRMultiplayerManager.mInstance.mMessageList.RemoveAt(0);
				}				
				
				// Rebuilds the label from scratch each frame while ageing every line. Each line is
				// prefixed with a newline, and all but the last slot add another newline, so
				// visible lines are separated by a blank line.
				this.gameObject.GetComponent<UILabel>().text = string.Empty;
				for(int i=0; i<UIDataReader.MSG_MAX_LINE; i++)
				{					
					msgCountList[i]++;
					// A line written with counter 0 rises to 1 in the same frame, and it is
					// cleared on the frame its counter reaches 257.
					if(msgCountList[i] > UIDataReader.MSG_MAX_TIMECOUNT)
					{
						msgLineCacheList[i] = string.Empty;
						msgCountList[i] = 0;
					}
					if(msgLineCacheList[i] != string.Empty)
					{												
						this.gameObject.GetComponent<UILabel>().text +="\n"+msgLineCacheList[i];
						if(i != (UIDataReader.MSG_MAX_LINE-1))
						{
							this.gameObject.GetComponent<UILabel>().text += "\n";
						}
					}
				}
				// Counted after expiry so the background matches the lines actually shown this
				// frame.
				int visibleLineCount = 0;
				for(int i=0; i<UIDataReader.MSG_MAX_LINE; i++)
				{
					if(msgLineCacheList[i] != string.Empty)
					{
						visibleLineCount++;
					}					
				}
				if(visibleLineCount == 0)
				{
					TextBackSprite.GetComponent<UISprite>().alpha = 0;						
				}				
				else
				{					
					if(TextBackSprite != null)
					{
						TextBackSprite.GetComponent<UISprite>().alpha = 1;						
						// The background is 32 units tall per visible line, so 3 lines give a y
						// scale of 96. The x and z scales are kept.
						TextBackSprite.transform.localScale = new Vector3(TextBackSprite.transform.localScale.x,32*visibleLineCount,TextBackSprite.transform.localScale.z);						
					}
				}					
				break;
			case IntDataName.IntData_CNRMsg:
				// Same pipeline as the chat feed, plus a filter: the head message is classified
				// and either reduced to its content before wrapping or dropped from the queue.
				if(CNRMultiplayerManager.mInstance.mMessageList.Count>0)
				{
					string msg = CNRMultiplayerManager.mInstance.mMessageList[0];
                    MsgType msgType = CNRMultiplayerManager.mInstance.GetReceiveMsgType(msg);
                    switch ( msgType )
                    {
                        // System messages are discarded when the user has closed system messages
                        // in chat. Each drop returns early, so in that frame no lines age and the
                        // label is not rebuilt.
                        case MsgType.System:
                            if (UserDataController.IsSystemMessageInChatClosed())
                            {
                                CNRMultiplayerManager.mInstance.mMessageList.RemoveAt(0);
                                return;
                            }
                            msg = CNRMultiplayerManager.mInstance.GetReceiveMsgContent(msg);
                            break;
                        // Messages to all players are kept only when the user's receive setting is
                        // AllPlayers.
                        case MsgType.AllPlayers:
                            if (UserDataController.GetChatMessageReceiveType() == MsgType.AllPlayers)
                            {
                                msg = CNRMultiplayerManager.mInstance.GetReceiveMsgContent(msg);
                            }
                            else
                            {
                                CNRMultiplayerManager.mInstance.mMessageList.RemoveAt(0);
                                return;
                            }
                            break;
                        // Team messages are kept only when the message's team matches this
                        // player's team.
                        case MsgType.TeamOnly:
                            if (CNRMultiplayerManager.mInstance.GetMsgTeam(msg) == CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam)
                            {
                                msg = CNRMultiplayerManager.mInstance.GetReceiveMsgContent(msg);
                            }
                            else
                            {
                                CNRMultiplayerManager.mInstance.mMessageList.RemoveAt(0);
                                return;
                            }
                            break;
                        default:
                            return;
                    }

					// The wrapping, shifting, ageing and background sizing below mirror the
					// IntData_CRMsg case, but use the fps arrays.
					int col = msg.Length/UIDataReader.MSG_MAX_LINELENGTH;
					int rem = msg.Length%UIDataReader.MSG_MAX_LINELENGTH; 
					if(rem != 0)
					{
						col++;
					}
					else
					{
						rem = UIDataReader.MSG_MAX_LINELENGTH;
					}
					for(int i=0; i<UIDataReader.FPS_MSG_MAX_LINE; i++)
					{							
						if((i+1) > col)
						{
							fpsMsgLineCacheList[i-col] = fpsMsgLineCacheList[i];
							fpsMsgCountList[i-col] = fpsMsgCountList[i];
						}								
					}
					
					for(int i=0; i<col && i < UIDataReader.FPS_MSG_MAX_LINE; i++)
					{							
						if(i == 0)
						{							
							fpsMsgLineCacheList[UIDataReader.FPS_MSG_MAX_LINE-i-1] = msg.Substring(
                                        (col-i-1)* UIDataReader.MSG_MAX_LINELENGTH,rem);							
						}
						else
						{
							fpsMsgLineCacheList[UIDataReader.FPS_MSG_MAX_LINE-i-1] = msg.Substring(
                                        (col-i-1)* UIDataReader.MSG_MAX_LINELENGTH,UIDataReader.MSG_MAX_LINELENGTH);							
						}
						fpsMsgCountList[UIDataReader.FPS_MSG_MAX_LINE-i-1] = 0;
					}					
					CNRMultiplayerManager.mInstance.mMessageList.RemoveAt(0);
				}				
				
				this.gameObject.GetComponent<UILabel>().text = string.Empty;
				for(int i=0; i<UIDataReader.FPS_MSG_MAX_LINE; i++)
				{					
					fpsMsgCountList[i]++;
					if(fpsMsgCountList[i] > UIDataReader.MSG_MAX_TIMECOUNT)
					{
						fpsMsgLineCacheList[i] = string.Empty;
						fpsMsgCountList[i] = 0;
					}
					if(fpsMsgLineCacheList[i] != string.Empty)
					{												
						this.gameObject.GetComponent<UILabel>().text +="\n"+fpsMsgLineCacheList[i];
						if(i != (UIDataReader.FPS_MSG_MAX_LINE-1))
						{
							this.gameObject.GetComponent<UILabel>().text += "\n";
						}
					}
				}
				int fpsVisibleLineCount = 0;
				for(int i=0; i<UIDataReader.FPS_MSG_MAX_LINE; i++)
				{
					if(fpsMsgLineCacheList[i] != string.Empty)
					{
						fpsVisibleLineCount++;
					}					
				}
				if(fpsVisibleLineCount == 0)
				{
					TextBackSprite.GetComponent<UISprite>().alpha = 0;						
				}				
				else
				{					
					if(TextBackSprite != null)
					{
						TextBackSprite.GetComponent<UISprite>().alpha = 1;						
						TextBackSprite.transform.localScale = new Vector3(
							TextBackSprite.transform.localScale.x,32*fpsVisibleLineCount,
							TextBackSprite.transform.localScale.z);						
					}
				}						
				break;				
			case IntDataName.IntData_TeamLogo:
				// Cop and Robber select different sprites; any other team value leaves the current
				// sprite as it is.
				if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
				{
					this.gameObject.GetComponent<UISprite>().spriteName = "player2";
				}
				
				if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber)
				{
					this.gameObject.GetComponent<UISprite>().spriteName = "player";
				}							
				break;
			// Slots 11 to 16 show the icon of the prop at index 0 to 5. When the list is shorter,
			// they fall back to a sprite named "Null".
			case IntDataName.IntData_11 :
				if (CRPlayer.mInstance.m_Propslist.Count > 0)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = CRPlayer.mInstance.m_Propslist[0].PropIconName;
                }
                else
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "Null";
                }
				break;
			case IntDataName.IntData_12 :
				if (CRPlayer.mInstance.m_Propslist.Count > 1)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = CRPlayer.mInstance.m_Propslist[1].PropIconName;
                }
                else
                {
					this.gameObject.GetComponent<UISprite>().spriteName = "Null";
                }
				break;
			case IntDataName.IntData_13 :
				if (CRPlayer.mInstance.m_Propslist.Count > 2)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = CRPlayer.mInstance.m_Propslist[2].PropIconName;
                }
                else
                {
					this.gameObject.GetComponent<UISprite>().spriteName = "Null";
                }
				break;
			case IntDataName.IntData_14 :
				if (CRPlayer.mInstance.m_Propslist.Count > 3)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = CRPlayer.mInstance.m_Propslist[3].PropIconName;
                }
                else
                {
					this.gameObject.GetComponent<UISprite>().spriteName = "Null";
                }
				break;
			case IntDataName.IntData_15 :
				if (CRPlayer.mInstance.m_Propslist.Count > 4)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = CRPlayer.mInstance.m_Propslist[4].PropIconName;
                }
                else
                {
					this.gameObject.GetComponent<UISprite>().spriteName = "Null";
                }
				break;
			case IntDataName.IntData_16 :
				if (CRPlayer.mInstance.m_Propslist.Count > 5)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = CRPlayer.mInstance.m_Propslist[5].PropIconName;
                }
                else
                {
					this.gameObject.GetComponent<UISprite>().spriteName = "Null";
                }
				break;					
			// Slots 21 to 26 show the count of the prop at index 0 to 5, or no text when that
			// index does not exist.
			case IntDataName.IntData_21 :
				if (CRPlayer.mInstance.m_Propslist.Count > 0)
                {
					this.gameObject.GetComponent<UILabel>().text = CRPlayer.mInstance.m_Propslist[0].PropNum.ToString();
                }
                else
                {
					this.gameObject.GetComponent<UILabel>().text = null;
                }
				break;
			case IntDataName.IntData_22 :
				if (CRPlayer.mInstance.m_Propslist.Count > 1)
                {
					this.gameObject.GetComponent<UILabel>().text = CRPlayer.mInstance.m_Propslist[1].PropNum.ToString();
                }
                else
                {
					this.gameObject.GetComponent<UILabel>().text = null;
                }
				break;
			case IntDataName.IntData_23 :
				if (CRPlayer.mInstance.m_Propslist.Count > 2)
                {
					this.gameObject.GetComponent<UILabel>().text = CRPlayer.mInstance.m_Propslist[2].PropNum.ToString();
                }
                else
                {
					this.gameObject.GetComponent<UILabel>().text = null;
                }
				break;
			case IntDataName.IntData_24 :
				if (CRPlayer.mInstance.m_Propslist.Count > 3)
                {
					this.gameObject.GetComponent<UILabel>().text = CRPlayer.mInstance.m_Propslist[3].PropNum.ToString();
                }
                else
                {
					this.gameObject.GetComponent<UILabel>().text = null;
                }
				break;
			case IntDataName.IntData_25 :
				if (CRPlayer.mInstance.m_Propslist.Count > 4)
                {
					this.gameObject.GetComponent<UILabel>().text = CRPlayer.mInstance.m_Propslist[4].PropNum.ToString();
                }
                else
                {
					this.gameObject.GetComponent<UILabel>().text = null;
                }
				break;
			case IntDataName.IntData_26 :
				if (CRPlayer.mInstance.m_Propslist.Count > 5)
                {
					this.gameObject.GetComponent<UILabel>().text = CRPlayer.mInstance.m_Propslist[5].PropNum.ToString();
                }
                else
                {
					this.gameObject.GetComponent<UILabel>().text = null;
                }
				break;
			// Slots 31 to 36 show the highlighted frame sprite when the prop at index 0 to 5 is
			// selected. The Count check runs first, so a missing index is never read.
			case IntDataName.IntData_31 :
				if (CRPlayer.mInstance.m_Propslist.Count > 0
                && CRPlayer.mInstance.m_Propslist[0].PropSelected == true)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuangS";
                }
                else
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuang";
                }				
				break;
			case IntDataName.IntData_32 :
				if (CRPlayer.mInstance.m_Propslist.Count > 1
                && CRPlayer.mInstance.m_Propslist[1].PropSelected == true)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuangS";
                }
                else
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuang";
                }								
				break;
			case IntDataName.IntData_33 :
				if (CRPlayer.mInstance.m_Propslist.Count > 2
                && CRPlayer.mInstance.m_Propslist[2].PropSelected == true)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuangS";
                }
                else
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuang";
                }												
				break;
			case IntDataName.IntData_34 :
				if (CRPlayer.mInstance.m_Propslist.Count > 3
                && CRPlayer.mInstance.m_Propslist[3].PropSelected == true)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuangS";
                }
                else
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuang";
                }
				break;
			case IntDataName.IntData_35 :
				if (CRPlayer.mInstance.m_Propslist.Count > 4
                && CRPlayer.mInstance.m_Propslist[4].PropSelected == true)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuangS";
                }
                else
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuang";
                }								
				break;
			case IntDataName.IntData_36 :
				if (CRPlayer.mInstance.m_Propslist.Count > 5
                && CRPlayer.mInstance.m_Propslist[5].PropSelected == true)
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuangS";
                }
                else
                {
                    this.gameObject.GetComponent<UISprite>().spriteName = "PropKuang";
                }								
				break;
			case IntDataName.IntData_8:				
				// The lobby hint switches on whether the portal door is open.
				if (CRMultiplayerManager.mInstance.mEDoorOpenOrClose == CRDoorState.DoorOpen)
                {
                    this.gameObject.GetComponent<UILabel>().text = "Enter the portal to start the game.";
                }
                else
                {
                    this.gameObject.GetComponent<UILabel>().text = "Wait at least 4 players until the portal appear.";
                }
				break;
			case IntDataName.IntData_9:
				// The cast binds before the division, so whole seconds are split into minutes and
				// seconds without zero padding; 125.7 gives "2 : 5".
				this.gameObject.GetComponent<UILabel>().text = ((int)CRMultiplayerManager.mInstance.mGameRoundTimeRest/60).ToString()+" : "
														 + ((int)CRMultiplayerManager.mInstance.mGameRoundTimeRest%60).ToString();
				break;
			case IntDataName.IntData_Blood:	
				// Maps health from 0–100 to a fill of 0–1; for example, 75 gives 0.75.
				transform.GetComponent<UISprite>().fillAmount = PlayerLogic.mInstance.blood*0.01f;
				break;
			default :						
				break;
		}
		
		switch(longDataRefresh)
		{						
			case LongDataName.LongData_1 :
				
				break;
			default :						
				break;
		}
		
		switch(stringDataRefresh)
		{						
			case StringDataName.StringData_1 :
				
				break;
			default :						
				break;
		}
	}
}
