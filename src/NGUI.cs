using UnityEngine;

/// <summary>
/// Holds the name of the weapon the player carries into the game, which PlayerLogic turns into its
/// WeaponType (an unknown name gives the Deagle).
/// </summary>
public class NGUI : MonoBehaviour
{
	public static NGUI mInstance = null;

	public string curWeapon = "Deagle";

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
