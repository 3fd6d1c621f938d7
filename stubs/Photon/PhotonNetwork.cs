// Stand-in for Photon Unity Networking's PhotonNetwork, ServerSettings and PhotonTargets: a plain stand-in for the game's server, no network.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum PhotonTargets { All, Others }

public class ServerSettings
{
    public string ServerAddress;    // stored only; nothing is dialled
}

public static class PhotonNetwork
{
    public static ServerSettings PhotonServerSettings = new ServerSettings();
    public static bool connected { get; internal set; }
    public static Room room { get; internal set; }
    public static PhotonPlayer player { get; internal set; } = new PhotonPlayer(-1, string.Empty);

    public static string playerName
    {
        get { return player.name; }
        set { player.name = value; }
    }

    public static void ConnectUsingSettings(string gameVersion)
    {
        connected = true;
    }

    // Leaves the room (an empty room closes) and disconnects; answers still pending are dropped.
    public static void Disconnect()
    {
        PhotonServer.LeaveRoom();
        connected = false;
    }

    // The lobby's rooms as the server lists them now (empty while offline).
    public static RoomInfo[] GetRoomList()
    {
        List<RoomInfo> list = new List<RoomInfo>();
        if (connected)
            foreach (Room r in PhotonServer.rooms)
                list.Add(new RoomInfo(r.name, r.playerCount, r.maxPlayers, new Hashtable(r.customProperties)));
        return list.ToArray();
    }

    public static int GetPing()
    {
        return PhotonServer.Ping;
    }

    // Answered in a later frame: OnJoinedRoom, or OnPhotonJoinRoomFailed when the room is missing or full.
    public static void JoinRoom(string roomName)
    {
        if (!CanEnter("JoinRoom"))
            return;
        PhotonServer.Later(delegate
        {
            Room r = PhotonServer.FindRoom(roomName);
            if (r == null || (r.maxPlayers > 0 && r.playerCount >= r.maxPlayers))
            {
                Engine.SendToAll("OnPhotonJoinRoomFailed");
                return;
            }
            PhotonServer.EnterRoom(r);
            Engine.SendToAll("OnJoinedRoom");
        });
    }

    // Answered in a later frame: OnJoinedRoom (the creator is player 1), or OnPhotonCreateRoomFailed when the name is taken.
    // isVisible, isOpen and propsToListInLobby are not modelled: every room is listed with all its properties and open.
    public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, Hashtable customRoomProperties, string[] propsToListInLobby)
    {
        if (!CanEnter("CreateRoom"))
            return;
        Hashtable props = customRoomProperties != null ? new Hashtable(customRoomProperties) : new Hashtable();
        PhotonServer.Later(delegate
        {
            if (PhotonServer.FindRoom(roomName) != null)
            {
                Engine.SendToAll("OnPhotonCreateRoomFailed");
                return;
            }
            Room r = new Room(roomName, 0, maxPlayers, props);
            PhotonServer.rooms.Add(r);
            PhotonServer.EnterRoom(r);
            Engine.SendToAll("OnJoinedRoom");
        });
    }

    static bool CanEnter(string operation)
    {
        if (!connected)
            Debug.LogError(operation + " failed: not connected.");
        else if (room != null)
            Debug.LogError(operation + " failed: already in room '" + room.name + "'.");
        else
            return true;
        return false;
    }
}
