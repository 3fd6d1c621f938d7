using UnityEngine;

/// <summary>
/// Saved as its int under "CurServerTagSaved", which reads 0 (Default) when nothing is saved.
/// </summary>
public enum WWServerList
{
    Default = 0,
    US,
    EU,
    ASIA,
    JP
}
