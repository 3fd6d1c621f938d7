/*
 * Fills one room-list entry from a Photon room's info and joins that room when the entry is
 * clicked. Update copies the map name, room name, map sprite and mode sprite once after mRoomInfo
 * is assigned, guarded by hasBeenSetted. The player count label is rewritten every frame from
 * playerCount and the room's maximum. Both lookup methods turn the room's "map" custom property, a
 * scene name, into a display name and a sprite name.
 */
using UnityEngine;

public class CNRRoomInfo : MonoBehaviour {
	/// <summary>
	/// Update does nothing while this is null, so the entry stays blank until a room is assigned.
	/// </summary>
	public RoomInfo mRoomInfo;
	
	private CNRRoomInfo(RoomInfo room)
	{
		this.mRoomInfo = room;
	}
	public UILabel mapNameLabel;
	public UILabel PlayerNumberLabel;
	public UILabel roomNameLabel;
	public string mapName;
	public bool toBeDestroyed = false;
	/// <summary>
	/// Set after the first fill so labels and sprites are written only once; clearing it makes the
	/// next Update refill everything from mRoomInfo.
	/// </summary>
	public bool hasBeenSetted = false;
	public UISprite mapLogoSprite;
	public UISprite modeLogoSprite;
	
	public string roomName;
	public int playerCount;

    /// <summary>
    /// Unknown scene names fall through to the default and are shown unchanged, e.g. "FreeRun2_1"
    /// displays as "FreeRun2_1".
    /// </summary>
    public string GetRealmapName(string sceneName)
    {
        switch (sceneName)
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
            default:
                return sceneName;
        }
    }

    /// <summary>
    /// Uses the same keys as GetRealmapName, so a map added to one switch needs the matching case
    /// here; an unknown name is returned unchanged and used as the sprite name.
    /// </summary>
    public string GetRealmapSpriteName(string sceneName)
    {
        switch (sceneName)
        { 
            case "FreeRun3_1":
                return "map_1";
            case "FreeRun4_1":
                return "map_2";
            case "FreeRun5_1":
                return "map_3";
            case "FreeRun6_1":
                return "map_4";
            case "FreeRun7_1":
                return "map_5";
            case "FreeRun8_1":
                return "map_6";
            case "FreeRun9_1":
                return "map_7";
            case "FreeRun10_1":
                return "map_8";
            case "FreeRun11_1":
                return "map_9";
            case "FreeRun12_1":
                return "map_10";
            default:
                return sceneName;
        }
    }



	void Start () {
		// Points this entry's drag handler at the camera found by the object name "View Camera",
		// so dragging on an entry moves that camera.
		GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("View Camera").GetComponent<UIDraggableCamera>();
	}
	// Update is called once per frame
	void Update () 
	{
		if(mRoomInfo != null && !hasBeenSetted)
		{
			mapNameLabel.text = GetRealmapName((string)mRoomInfo.customProperties["map"]);
			roomNameLabel.text = mRoomInfo.name;
			
			mapLogoSprite.spriteName = GetRealmapSpriteName((string)mRoomInfo.customProperties["map"]);
			mapLogoSprite.MarkAsChanged();
			hasBeenSetted = true;
			
			// The mode is stored as a string property and parsed here; int.Parse throws on
			// non-numeric text, and a number matching none of the three cases leaves the mode
			// sprite unchanged.
			switch(int.Parse((string)mRoomInfo.customProperties["mode"]))
			{
			case (int)GrowthGameModeTag.tTeamDeathMatch:
                modeLogoSprite.spriteName = "ModeLogoTeamDeathMatch";
                modeLogoSprite.MarkAsChanged();
				break;
			case (int)GrowthGameModeTag.tStronghold:
                modeLogoSprite.spriteName = "ModeLogoStronghold";
                modeLogoSprite.MarkAsChanged();
				break;
            case (int)GrowthGameModeTag.tKillingCompetition:
                modeLogoSprite.spriteName = "ModeLogoKillingCompetition";
                modeLogoSprite.MarkAsChanged();
                break;
			}
		}
		// Runs every frame outside the guard, so playerCount changes show at once.
		if(mRoomInfo != null)
			PlayerNumberLabel.text = playerCount+"/"+mRoomInfo.maxPlayers;
	}
	/// <summary>
	/// Clicks do nothing while this component is disabled; otherwise the director joins the room
	/// held in mRoomInfo.
	/// </summary>
	void OnClick ()
	{
		if(!this.enabled)
		{
			return;
		}
		MultiplayerSelectDirector.mInstance.WWJoinRoomNStart(mRoomInfo);
	}
}
