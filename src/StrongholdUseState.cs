using UnityEngine;

/// <summary>
/// Only sent as its int in the mode string and read back; no state is named anywhere, and a
/// stronghold starts Idle (the default).
/// </summary>
public enum StrongholdUseState
{
    Idle = 0,
    InUse
}
