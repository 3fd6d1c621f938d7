using UnityEngine;

/// <summary>
/// WLANMode is the default of an unset inspector field. AirPlay is the mode NetPlayerController
/// places remote players in at once, without smoothing.
/// </summary>
public enum MultiMode
{
    WLANMode = 0,
    PhotonWifiOnline,
    PhotonCloudOnline,
    AirPlay
}
