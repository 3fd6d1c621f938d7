// Stand-in for Photon Unity Networking's PhotonView and Photon.MonoBehaviour: a plain stand-in for the game's server, no network.
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        // The PhotonView on this object (the scene puts one there), or null.
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}

public class PhotonView : MonoBehaviour
{
    // Outside a room the call is dropped with a warning. Otherwise it goes to the outbox; to All it also runs here at once.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (PhotonNetwork.room == null)
        {
            Debug.LogWarning("RPC " + methodName + " dropped: not in a room.");
            return;
        }
        PhotonServer.Send(methodName, target, parameters);
        if (target == PhotonTargets.All)
            PhotonServer.RunRpc(gameObject, methodName, delegate { return parameters; });
    }
}
