using UnityEngine;

/// <summary>
/// Sent as its int: a kill message carries "1" for Cop and "2" for Robber, and Nil (the default of
/// an unset field) is neither team.
/// </summary>
public enum TeamType
{
    Nil = 0,
    Cop = 1,
    Robber = 2
}
