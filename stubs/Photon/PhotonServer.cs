// A plain stand-in for the game's Photon server, no network: the host's side (rooms, other players, arriving RPCs, ping, outbox).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class PhotonServer
{
    internal static readonly List<Room> rooms = new List<Room>();
    static readonly List<string> outbox = new List<string>();
    static readonly List<Action> pending = new List<Action>();
    static PhotonAnswers answers;

    public static int Ping { get; set; } = 50;

    // A room in the lobby with players already in it (not counting this client); replaces a lobby room of that name.
    public static void AddRoom(string name, string map, string mode, int maxPlayers, int players, string version)
    {
        Room old = FindRoom(name);
        if (old != null && old == PhotonNetwork.room)
        {
            Debug.Log("PhotonServer: room '" + name + "' is the joined room; not replaced.");
            return;
        }
        rooms.Remove(old);
        Hashtable props = new Hashtable();
        props["map"] = map;
        props["mode"] = mode;
        props["version"] = version;
        rooms.Add(new Room(name, players, maxPlayers, props));
    }

    // Another player enters the joined room: OnPhotonPlayerConnected.
    public static void PlayerEnters(int id, string nickName)
    {
        Room r = PhotonNetwork.room;
        if (r == null || (r.maxPlayers > 0 && r.playerCount >= r.maxPlayers))
        {
            Debug.Log("PhotonServer: player " + id + " cannot enter: " + (r == null ? "not in a room." : "the room is full."));
            return;
        }
        PhotonPlayer p = new PhotonPlayer(id, nickName);
        r.others.Add(p);
        r.playerCount++;
        Engine.SendToAll("OnPhotonPlayerConnected", p);
    }

    // Another player of the joined room leaves: OnPhotonPlayerDisconnected.
    public static void PlayerLeaves(int id)
    {
        Room r = PhotonNetwork.room;
        if (r == null || id == PhotonNetwork.player.ID || r.playerCount <= 1)
        {
            Debug.Log("PhotonServer: player " + id + " is not another player of the joined room.");
            return;
        }
        PhotonPlayer p = r.others.Find(delegate(PhotonPlayer o) { return o.ID == id; });
        if (p != null)
            r.others.Remove(p);
        else
            p = new PhotonPlayer(id, string.Empty);    // one of the players the room had when it was added
        r.playerCount--;
        Engine.SendToAll("OnPhotonPlayerDisconnected", p);
    }

    // An RPC from another player: the [RPC] method runs on every active PhotonView object's components that have it,
    // each string converted to the parameter type (string[] comma-separated, enums by name).
    public static void Rpc(string method, string[] args)
    {
        if (PhotonNetwork.room == null)
        {
            Debug.Log("PhotonServer: not in a room; RPC " + method + " dropped.");
            return;
        }
        int ran = 0;
        foreach (GameObject go in new List<GameObject>(Engine.SceneObjects))
            if (go != null && go.activeInHierarchy && go.GetComponent<PhotonView>() != null)
                ran += RunRpc(go, method, delegate(ParameterInfo[] ps) { return ConvertArgs(method, args, ps); });
        if (ran == 0)
            Debug.LogError("PhotonServer: RPC " + method + " ran nowhere (no active PhotonView object has an [RPC] method of that name taking these arguments).");
    }

    // The connection is lost: out of the room and offline, nothing pending.
    public static void Drop()
    {
        PhotonNetwork.Disconnect();
    }

    // What this client sent since the last take, one line per RPC: RPC <method> <target> "<arg>" ...
    public static List<string> TakeOutbox()
    {
        List<string> lines = new List<string>(outbox);
        outbox.Clear();
        return lines;
    }

    // Offline, no rooms, empty outbox, ping 50, a fresh local player.
    public static void Reset()
    {
        rooms.Clear();
        outbox.Clear();
        pending.Clear();
        answers = null;
        Ping = 50;
        PhotonNetwork.connected = false;
        PhotonNetwork.room = null;
        PhotonNetwork.player = new PhotonPlayer(-1, string.Empty);
        PhotonNetwork.PhotonServerSettings = new ServerSettings();
    }

    internal static Room FindRoom(string name)
    {
        return rooms.Find(delegate(Room r) { return r.name == name; });
    }

    internal static void EnterRoom(Room r)
    {
        r.playerCount++;
        r.others.Clear();
        PhotonNetwork.player.ID = r.playerCount;
        PhotonNetwork.room = r;
    }

    internal static void LeaveRoom()
    {
        pending.Clear();
        Room r = PhotonNetwork.room;
        if (r == null)
            return;
        r.playerCount--;
        r.others.Clear();
        if (r.playerCount <= 0)
            rooms.Remove(r);
        PhotonNetwork.room = null;
        PhotonNetwork.player.ID = -1;
    }

    internal static void Send(string method, PhotonTargets target, object[] args)
    {
        string line = "RPC " + method + " " + target;
        foreach (object a in args)
            line += " " + Format(a);
        outbox.Add(line);
    }

    static string Format(object a)
    {
        if (a == null)
            return "null";
        string s;
        if (a is string[])
            s = string.Join(",", (string[])a);
        else if (a is bool)
            s = (bool)a ? "true" : "false";
        else if (a is IFormattable)
            s = ((IFormattable)a).ToString(null, CultureInfo.InvariantCulture);
        else
            s = a.ToString();
        return "\"" + s.Replace("\"", "\\\"") + "\"";
    }

    // Runs the [RPC] method on go's components that have it; args gives the arguments for its parameters (null: skip).
    internal static int RunRpc(GameObject go, string method, Func<ParameterInfo[], object[]> args)
    {
        int ran = 0;
        foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = FindRpcMethod(c.GetType(), method);
            if (m == null)
                continue;
            ParameterInfo[] ps = m.GetParameters();
            object[] values = args(ps);
            if (values == null)
                continue;
            if (values.Length != ps.Length)
            {
                Debug.LogError("RPC " + method + " takes " + ps.Length + " argument(s), got " + values.Length + ".");
                continue;
            }
            try
            {
                m.Invoke(c, values);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;    // logged and carried on past, as the engine does
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (in RPC " + method + " on '" + c.name + "')");
            }
            ran++;
        }
        return ran;
    }

    static MethodInfo FindRpcMethod(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && m.IsDefined(typeof(RPC), true))
                    return m;
        return null;
    }

    static object[] ConvertArgs(string method, string[] args, ParameterInfo[] ps)
    {
        if (args.Length != ps.Length)
            return new object[args.Length];    // reported as a wrong count
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            try
            {
                values[i] = ConvertArg(args[i], ps[i].ParameterType);
            }
            catch (Exception e)
            {
                Debug.LogError("RPC " + method + ": '" + args[i] + "' is not a " + ps[i].ParameterType.Name + " (" + e.Message + ")");
                return null;
            }
        }
        return values;
    }

    static object ConvertArg(string s, Type t)
    {
        if (t == typeof(string))
            return s;
        if (t == typeof(string[]))
            return s.Split(',');
        if (t.IsEnum)
            return Enum.Parse(t, s, true);
        if (t == typeof(bool))
            return bool.Parse(s);
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    // Server answers come in a later frame, as over a network: a "PhotonMono" scene object (made on demand, gone when done) delivers them in its Update.
    internal static void Later(Action answer)
    {
        pending.Add(answer);
        if (answers == null)
            answers = new GameObject("PhotonMono").AddComponent<PhotonAnswers>();
    }

    internal class PhotonAnswers : MonoBehaviour
    {
        void Update()
        {
            if (answers == this)
            {
                Action[] now = pending.ToArray();
                pending.Clear();
                foreach (Action a in now)
                    a();
                if (pending.Count > 0)
                    return;
                answers = null;
            }
            Destroy(gameObject);
        }
    }
}
