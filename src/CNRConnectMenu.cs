/*
 * Runs a Photon lobby room browser. Awake restores the saved region and player name. Each Update
 * keeps the connection retrying, refreshes the room snapshot and reconciles it against one
 * instantiated row object per visible room. allRooms holds the latest snapshot, mCNRRoomInfoList
 * the live rows, and localRoomInfoListHash a per-frame name index into those rows. SwitchToServer
 * clears the rows and drops the connection, so the next Update reconnects to the newly chosen
 * address.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CNRConnectMenu : Photon.MonoBehaviour
{
	/// <summary>
	/// Latest snapshot from PhotonNetwork.GetRoomList. It is null until the first fetch and after
	/// RemoveAllRoomObjs, and Update skips adding rows while it is null.
	/// </summary>
	RoomInfo[] allRooms;
	List<CNRRoomInfo> mCNRRoomInfoList = new List<CNRRoomInfo>();
	/// <summary>
	/// Rebuilt every Update as a map from room name to row, so each snapshot entry can be matched
	/// to its existing row without scanning the list.
	/// </summary>
	Hashtable localRoomInfoListHash = new Hashtable();

	public GUISkin guiSKin;

	//the game per-server
	public string newRoomName;
	public WWServerList tCurServer = WWServerList.Default;

	[HideInInspector] public string playerName;
	
	public GUIStyle labelStyle;
	
	[HideInInspector] public bool connectingToRoom = false;
	private Vector2 scroll;
	public GameObject roomPrefab;
	public Transform roomObjParent;
	public UILabel connectingLabel;
	public Vector3 viewCameraInitPos;

	public UILabel searchInputLabel;
	public string searchString = string.Empty;
	public GameObject viewCamera;

	/// <summary>
	/// Inclusive bounds on a room's maxPlayers; with the defaults, only rooms allowing 2 to 6
	/// players are listed.
	/// </summary>
	public int[] playerLimitArray = new int[]{2,6};

	/// <summary>
	/// Time at or after which the next connect attempt is due; Update advances it in 3 second
	/// steps.
	/// </summary>
	private float mLastConnetcTime = 0.0f;

	public void ResetViewCameraPos()
	{
		if(viewCamera != null)
		{
			viewCamera.GetComponent<UIDraggableCamera>().Press(true);
			viewCamera.transform.localPosition = viewCameraInitPos;
		}
	}
	
	public void RemoveAllRoomObjs()
	{
		// Empty list means there is nothing to destroy; allRooms is still cleared.
		if(mCNRRoomInfoList.Count <= 0)
		{
			allRooms = null;
			return;
		}

		// Objects are copied out first, so the list is already empty when Destroy runs on them.
		GameObject[] tObjs = new GameObject[mCNRRoomInfoList.Count];
		for(int i=0;i<mCNRRoomInfoList.Count;i++)
		{
			tObjs[i] = mCNRRoomInfoList[i].gameObject;
		}

		mCNRRoomInfoList.Clear();
		for(int i=0;i<tObjs.Length;i++)
		{
			Destroy(tObjs[i]);
		}

		allRooms = null;	
	}

	/// <summary>
	/// Turns known scene names into display names, used both for display and for search matching;
	/// any other name is returned unchanged.
	/// </summary>
	public string GetRealmapName(string sceneName)
	{
		switch(sceneName)
		{
			case "FreeRun3_1":
				return "Death Platform";
			case "FreeRun4_1":
				return "Warehouse";
			case "FreeRun5_1":
				return "Snow";
			case "FreeRun6_1":
				return "Dusty";
			case "FreeRun7_1":
				return "Knife Factory";
			case "FreeRun8_1":
				return "Desert A";
			case "FreeRun9_1":
				return "Desert B";
			case "FreeRun10_1":
				return "Chess Hero";
			case "FreeRun11_1":
				return "Maze Village";
			case "FreeRun12_1":
				return "Christmas Town";
		}
		
		return sceneName;
	}

	public void SwitchToServer(WWServerList serverSelect)
	{
		// Saved before anything else so that Awake restores this region on the next launch.
		PlayerPrefs.SetInt("CurServerTagSaved",(int)serverSelect);
		tCurServer = serverSelect;

		RemoveAllRoomObjs();
		
		ResetViewCameraPos();
		
		// Each branch disconnects an open connection before changing the address, because Update
		// only calls ConnectUsingSettings while disconnected. Enum values without a case fall
		// through to the default address below.
		switch(serverSelect)
		{
		case WWServerList.Default:
					if (PhotonNetwork.connected)
						PhotonNetwork.Disconnect();
					PhotonNetwork.PhotonServerSettings.ServerAddress = "app.exitgamescloud.com";
					return;
		case WWServerList.US:
					if (PhotonNetwork.connected)
						PhotonNetwork.Disconnect();
					PhotonNetwork.PhotonServerSettings.ServerAddress = "app-us.exitgamescloud.com";
					return;
		case WWServerList.EU:
					if (PhotonNetwork.connected)
						PhotonNetwork.Disconnect();
					PhotonNetwork.PhotonServerSettings.ServerAddress = "app-eu-east.exitgamescloud.com";
					return;
		case WWServerList.ASIA:
					if (PhotonNetwork.connected)
						PhotonNetwork.Disconnect();
					PhotonNetwork.PhotonServerSettings.ServerAddress = "app-asia.exitgamescloud.com";
					return;
		case WWServerList.JP:
					if (PhotonNetwork.connected)
						PhotonNetwork.Disconnect();
					PhotonNetwork.PhotonServerSettings.ServerAddress = "app-jp.exitgamescloud.com";
					return;
		}
		if (PhotonNetwork.connected)
				PhotonNetwork.Disconnect();
			PhotonNetwork.PhotonServerSettings.ServerAddress = "app.exitgamescloud.com";
	}

	void Awake()
	{
		// A missing key yields 0; SwitchToServer then runs before viewCamera is looked up or its
		// position captured.
		tCurServer = (WWServerList)PlayerPrefs.GetInt("CurServerTagSaved",0);
		SwitchToServer(tCurServer);
		if(viewCamera == null)
			viewCamera = GameObject.Find("View Camera");
		
		// Random.Range with int arguments excludes the maximum, so the suffix is 111 to 998.
		newRoomName = "Room Name " + Random.Range(111, 999);
		playerName = PlayerPrefs.GetString("LocalMultiplayerNickName","New Player");
		// Captured here, so later server switches snap the camera back to this position.
		viewCameraInitPos = viewCamera.transform.localPosition;
	}
	
	void OnDisable()
	{
	}
	
	void OnEnable()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		MultiplayerSelectDirector.mInstance.newRoomName = newRoomName;


		float retryTime = 3.0f;
		if (!PhotonNetwork.connected)
		{
			connectingLabel.text = "Connecting...";
			// Example with deltaTime 0.02: not connected at Time 10 with the due time 0, so 7 > 0
			// resets it to 9.98. The loop then connects once and moves it to 12.98, and the next
			// attempt happens on the first frame after 12.98. This gives one attempt per 3 seconds
			// rather than one per frame.
			if (Time.time - retryTime > mLastConnetcTime)
				mLastConnetcTime = Time.time - Time.deltaTime;

			while (mLastConnetcTime < Time.time) 
			{
				PhotonNetwork.ConnectUsingSettings("v2.4");
				mLastConnetcTime += retryTime;
			}
		}
		else
		{
			connectingLabel.text = string.Empty;
			
		}
		
		if(PhotonNetwork.connected)
		{			
			// The room list is fetched only every 32nd frame; rows are still reconciled every
			// frame against the last snapshot.
			if(Time.frameCount % 32 == 0)
			{
				allRooms = PhotonNetwork.GetRoomList();
				roomObjParent.GetComponent<UITable>().Reposition();
			}
		}

		searchString = searchInputLabel.text;

		// Mark and sweep: every row is marked for removal here and unmarked below if its room is
		// still in the snapshot.
		localRoomInfoListHash.Clear();
		foreach(CNRRoomInfo item in mCNRRoomInfoList)
		{
			item.toBeDestroyed = true;
			// Hashtable.Add throws ArgumentException if two rows carry the same room name.
			localRoomInfoListHash.Add(item.mRoomInfo.name, item);
		}

		if(allRooms != null)
		{
			foreach(RoomInfo item in allRooms)
			{
				// Skips rooms whose version property differs from the local one (a missing
				// property counts as different), rooms outside the player limits, and full rooms.
				if((string)item.customProperties["version"] != UserDataController.GetStrVersion() ||
					 (item.maxPlayers < playerLimitArray[0]) || 
					 (item.maxPlayers > playerLimitArray[1]) ||
					 (item.maxPlayers == item.playerCount))
						continue;

				bool addObjTag = true;
				int rowIndex = 0;
				if(localRoomInfoListHash.Contains(item.name))
				{
					CNRRoomInfo existingRow = (CNRRoomInfo)localRoomInfoListHash[item.name];
					existingRow.toBeDestroyed = false;
					addObjTag = false;
					rowIndex = mCNRRoomInfoList.IndexOf(existingRow);
				}

				if(addObjTag)
				{
					// Every listed room must carry "mode" as an integer string and "map" as a
					// string, or int.Parse throws here.
					string modeString = ((GrowthGameModeTag)(int.Parse((string)item.customProperties["mode"]))).ToString();

					string realMapName = GetRealmapName((string)item.customProperties["map"]);

					// New rows are created only on a case-insensitive match against room name,
					// mode name or display map name. An empty search matches everything, because
					// Contains of an empty string is true.
					if(!item.name.ToLower().Contains(searchString.ToLower()) &&
					   !modeString.ToLower().Contains(searchString.ToLower()) &&
					   !realMapName.ToLower().Contains(searchString.ToLower()))
						continue;

					GameObject go = Instantiate(roomPrefab, roomPrefab.transform.position, roomPrefab.transform.rotation) as GameObject;

					go.transform.parent = roomObjParent;
					go.transform.localScale = roomPrefab.transform.localScale;
					go.transform.position = roomPrefab.transform.position;
					go.transform.rotation = roomPrefab.transform.rotation;
					go.GetComponent<CNRRoomInfo>().mRoomInfo = item;
					
					roomObjParent.GetComponent<UITable>().Reposition();
					mCNRRoomInfoList.Add(go.GetComponent<CNRRoomInfo>());
				}
				else
				{
					// Existing rows are refreshed even if they no longer match the search; the
					// sweep below removes those.
					mCNRRoomInfoList[rowIndex].playerCount = item.playerCount;
					mCNRRoomInfoList[rowIndex].mRoomInfo = item;
				}
			}
		}

		for(int i=0;i<mCNRRoomInfoList.Count;i++)
		{
			string modeString = ((GrowthGameModeTag)(int.Parse((string)mCNRRoomInfoList[i].mRoomInfo.customProperties["mode"]))).ToString();

			string realMapName = GetRealmapName((string)mCNRRoomInfoList[i].mRoomInfo.customProperties["map"]);

			// The break removes at most one row per frame, so several stale rows disappear over
			// consecutive frames. It also avoids reading past the index shift that RemoveAt
			// causes.
			if(mCNRRoomInfoList[i].toBeDestroyed ||
			   (!mCNRRoomInfoList[i].mRoomInfo.name.ToLower().Contains(searchString.ToLower()) &&
			   !modeString.ToLower().Contains(searchString.ToLower()) &&
			   !realMapName.ToLower().Contains(searchString.ToLower())))
			{
				GameObject item = mCNRRoomInfoList[i].gameObject;
				mCNRRoomInfoList.RemoveAt(i);

				Destroy(item);
				roomObjParent.GetComponent<UITable>().Reposition();
				break;
			}
		}
	}
	
	void OnGUI()
	{
	}
	
	
	/// <summary>
	/// Immediate-mode window listing the snapshot. It expects allRooms to be non-null, since the
	/// foreach and the Length check both dereference it.
	/// </summary>
	void connectMenu(int id)
	{
		GUILayout.Space(10);
		scroll = GUILayout.BeginScrollView(scroll, GUILayout.Width (620), GUILayout.Height (300));
		foreach(RoomInfo item in allRooms)
		{
			
			if(allRooms.Length >0)
			{
				GUILayout.BeginVertical();
				GUILayout.Label(
					" --------------------------------------------------------------------------------------");
				GUILayout.Box(item.name);
				GUILayout.BeginHorizontal();
				GUILayout.Label("Map - "+GetRealmapName((string)item.customProperties["map"]));
				GUILayout.FlexibleSpace();
				GUILayout.Label(item.playerCount + "/" + item.maxPlayers); 
				GUILayout.Space(100);
				GUILayout.EndHorizontal();
				if(GUILayout.Button("Join Room"))
				{
					// Joining also applies the typed player name, flags connectingToRoom and loads
					// the scene named by the room's "map" property.
					PhotonNetwork.JoinRoom(item.name); 
					PhotonNetwork.playerName = playerName;
					connectingToRoom = true;
					Application.LoadLevel((string)item.customProperties["map"]);
				}
				GUILayout.EndVertical();
			}
			
		}
		if(allRooms.Length == 0)
		{
			GUILayout.Label("No rooms created...");
			
		}
		GUILayout.EndScrollView();
		
		GUILayout.BeginHorizontal();
		// The player name field is capped at 15 characters, and the room name field below at 35.
		playerName = GUILayout.TextField(playerName, 15, GUILayout.Width(345), GUILayout.Height(25));
		
		GUILayout.Label("< Player Name" ,labelStyle);
		GUILayout.EndHorizontal();
		
		
		GUILayout.BeginHorizontal();
		
		newRoomName = GUILayout.TextField(newRoomName, 35, GUILayout.Width ( 345 ), GUILayout.Height(25));
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button("Create Room"))
		{
			MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomCreate);
		}
		
		GUILayout.EndHorizontal ();
	}
}
