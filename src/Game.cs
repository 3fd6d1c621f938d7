using UnityEngine;

/// <summary>
/// Holds the kind of game being played and the local kill count that the HUD shows.
/// </summary>
public class Game : MonoBehaviour
{
	public enum Mode
	{
		LocalOnline = 0,
		Team
	}

	public static Game mInstance = null;

	public Mode gameMode = Mode.LocalOnline;
	public int IKillEnemyNum = 0;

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
