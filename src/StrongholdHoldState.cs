using UnityEngine;

/// <summary>
/// Sent as its int in the mode string. A new round starts with stronghold 1 held by the cops (the
/// default) and stronghold 2 by the robbers.
/// </summary>
public enum StrongholdHoldState
{
    copHold = 0,
    robberHold = 1
}
