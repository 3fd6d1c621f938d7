// Stand-in for Photon Unity Networking's RoomInfo, Room and PhotonPlayer: a plain stand-in for the game's server, no network.
using System.Collections;
using System.Collections.Generic;

public class RoomInfo
{
    public string name { get; internal set; }
    public int playerCount { get; internal set; }
    public int maxPlayers { get; internal set; }       // 0: no limit
    public Hashtable customProperties { get; internal set; }

    internal RoomInfo(string name, int playerCount, int maxPlayers, Hashtable customProperties)
    {
        this.name = name;
        this.playerCount = playerCount;
        this.maxPlayers = maxPlayers;
        this.customProperties = customProperties;
    }
}

// A room on the server; PhotonNetwork.room while joined.
public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> others = new List<PhotonPlayer>();    // the players the host let enter

    internal Room(string name, int playerCount, int maxPlayers, Hashtable customProperties)
        : base(name, playerCount, maxPlayers, customProperties) { }
}

public class PhotonPlayer
{
    public int ID { get; internal set; }    // actor number in the room, from 1; -1 outside a room
    public string name { get; set; }

    internal PhotonPlayer(int id, string name)
    {
        ID = id;
        this.name = name;
    }
}
