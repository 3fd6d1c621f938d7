using UnityEngine;

/// <summary>
/// Sent as its int in PlayerInfo; idle is the default of an unset field.
/// </summary>
public enum PlayerStatus
{
    idle = 0,
    walk,
    fire,
    knifeFire,
    dead
}
