/*
 * Debug overlay with two on-screen buttons that send the inspector-set coin, gem, level and
 * killing values to the multiplayer manager's GM calls.
 */
using UnityEngine;

public class GameMasterKit : MonoBehaviour
{
	public int gemsAdd=0;
	public int gemsSet=0;
	public int coinsAdd=10;
	public int coinsSet=10;
	public int levelSet=1;
	public int wwKillingSet=1;

	void Start()
	{
	}

	void Update()
	{
	
	}
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(300f,300f,100f,100f),"GM Offer"))
		{
			// Returning here ends the whole OnGUI pass, so the reset button is not handled in that
			// pass either.
			if (CNRMultiplayerManager.mInstance == null)
			{
				return;
			}
			
			CNRMultiplayerManager.mInstance.GMOffer(coinsAdd, gemsAdd);
		}
		
		if (GUI.Button(new Rect(300f,500f,100f,100f),"GM Reset"))
		{
			if (CNRMultiplayerManager.mInstance == null)
			{
				return;
			}
			
			CNRMultiplayerManager.mInstance.GMReset(coinsSet, gemsSet,levelSet,wwKillingSet);
		}
	}
}
