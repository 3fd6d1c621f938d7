using UnityEngine;

/// <summary>
/// Sent as its int before the first '@' of a chat message and parsed back with int.Parse.
/// </summary>
public enum MsgType
{
    System = 0,
    AllPlayers,
    TeamOnly
}
