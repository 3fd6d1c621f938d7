// Stand-in for Prime31's GameKit plug-in (local Wi-Fi peers): one session in memory, no network; the host plays the peers.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameKitSessionMode
{
    Server,
    Client,
    Peer
}

/// <summary>The plug-in's events and connection state.</summary>
public static class GameKitManager
{
#pragma warning disable 67, 414 // raised by a real device only (peer picker, discovery, voice chat)
    public static event Action<string> peerConnected;
    public static event Action<string> peerDisconnected;
    public static event Action peerPickerCancelled;
    public static event Action<string> peerBecameAvailable;
    public static event Action<string> peerBecameUnavailable;
    public static event Action<string> receivedConnectionRequestFromPeer;
    public static event Action<string> peerConnectedForVoiceChat;
    public static event Action<string> peerDisconnectedFromVoiceChat;
#pragma warning restore 67, 414

    /// <summary>Peer ids connected to the session, in connection order.</summary>
    public static readonly List<string> connectedPeers = new List<string>();

    /// <summary>True while at least one peer is connected.</summary>
    public static bool isConnected()
    {
        return connectedPeers.Count > 0;
    }

    internal static void RaisePeerConnected(string peerId)
    {
        if (peerConnected != null) peerConnected(peerId);
    }

    internal static void RaisePeerDisconnected(string peerId)
    {
        if (peerDisconnected != null) peerDisconnected(peerId);
    }

    internal static void ClearEvents()
    {
        peerConnected = null;
        peerDisconnected = null;
        peerPickerCancelled = null;
        peerBecameAvailable = null;
        peerBecameUnavailable = null;
        receivedConnectionRequestFromPeer = null;
        peerConnectedForVoiceChat = null;
        peerDisconnectedFromVoiceChat = null;
    }
}

/// <summary>The calls the game makes into the plug-in. What it sends goes into GameKitSession's outbox.</summary>
public static class GameKitBinding
{
    /// <summary>This device's peer id (no '_', which PlayerInfo's wire string uses as separator).</summary>
    private const string LocalPeerId = "LocalPeer";

    /// <summary>Ends the session: the peers are gone (no events, as the game ends it itself).</summary>
    public static void invalidateSession()
    {
        GameKitManager.connectedPeers.Clear();
    }

    public static void setSessionMode(GameKitSessionMode mode)
    {
        GameKitSession.mode = mode;
    }

    public static void setAutoConnectPeers(bool autoConnect)
    {
    }

    public static void initializeSessionForOnlineOnly(string sessionId, string peerId)
    {
        Debug.Log("GameKit session " + sessionId + " opened as " + peerId + " (" + GameKitSession.mode + ")");
    }

    public static string getPeerId()
    {
        return LocalPeerId;
    }

    /// <summary>Outbox line: ALL OBJECT METHOD "PARAM".</summary>
    public static void sendData(string gameObjectName, string method, string param, bool reliably)
    {
        GameKitSession.outbox.Add("ALL " + gameObjectName + " " + method + " \"" + param + "\"");
    }

    /// <summary>Outbox line: TO ID,ID OBJECT METHOD "PARAM".</summary>
    public static void sendMessageToPeers(string[] peerIds, string gameObjectName, string method, string param, bool reliably)
    {
        GameKitSession.outbox.Add("TO " + string.Join(",", peerIds ?? new string[0]) + " " + gameObjectName + " " + method + " \"" + param + "\"");
    }

    /// <summary>Outbox line: RAW OBJECT METHOD BASE64.</summary>
    public static void sendRawMessageToAllPeers(string gameObjectName, string method, byte[] bytes, bool reliably)
    {
        GameKitSession.outbox.Add("RAW " + gameObjectName + " " + method + " " + Convert.ToBase64String(bytes ?? new byte[0]));
    }
}

/// <summary>Host-facing control of the GameKit stand-in (not Prime31 API): the host and tests play the other peers.</summary>
public static class GameKitSession
{
    internal static GameKitSessionMode mode = GameKitSessionMode.Peer;
    internal static readonly List<string> outbox = new List<string>();

    /// <summary>A peer joins: added to connectedPeers, then peerConnected. A peer already connected is ignored.</summary>
    public static void ConnectPeer(string id)
    {
        if (GameKitManager.connectedPeers.Contains(id)) return;
        GameKitManager.connectedPeers.Add(id);
        GameKitManager.RaisePeerConnected(id);
    }

    /// <summary>A peer leaves: removed from connectedPeers, then peerDisconnected. An unknown peer is ignored.</summary>
    public static void DropPeer(string id)
    {
        if (!GameKitManager.connectedPeers.Remove(id)) return;
        GameKitManager.RaisePeerDisconnected(id);
    }

    /// <summary>Data from a peer: GameObject.Find(objectName).SendMessage(method, param); logged when no such object is active.</summary>
    public static void Deliver(string objectName, string method, string param)
    {
        GameObject go = GameObject.Find(objectName);
        if (go == null)
        {
            Debug.Log("GameKit: no active object '" + objectName + "' to receive " + method);
            return;
        }
        go.SendMessage(method, param);
    }

    /// <summary>What the game sent since the last take, one line per send.</summary>
    public static List<string> TakeOutbox()
    {
        List<string> lines = new List<string>(outbox);
        outbox.Clear();
        return lines;
    }

    /// <summary>"Restart the device": no session, no peers, empty outbox, no subscribers.</summary>
    public static void Reset()
    {
        mode = GameKitSessionMode.Peer;
        outbox.Clear();
        GameKitManager.connectedPeers.Clear();
        GameKitManager.ClearEvents();
    }
}
