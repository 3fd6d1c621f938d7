using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds what the HUD reads about a round: the queued feed messages (oldest first; the reader
/// takes one per frame), whether the portal door is open, and the seconds left in the round.
/// </summary>
public class CRMultiplayerManager : MonoBehaviour
{
	public static CRMultiplayerManager mInstance = null;

	public List<string> mMessageList = new List<string>();
	/// <summary>
	/// Starts closed: the portal opens only once enough players have come.
	/// </summary>
	public CRDoorState mEDoorOpenOrClose = CRDoorState.DoorClose;
	public float mGameRoundTimeRest = 0f;

	void Awake ()
	{
		mInstance = this;
	}

	void OnDestroy ()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}
}
