/*
 * Drives the team score bars on the match HUD from the state held by
 * CNRMultiplayerManager.mInstance. Start finds the player head sprite and calls SetTeamInfo once.
 * That call shows or hides the bar, flag and label objects for the current mode, caches the mode's
 * maximum as a divisor, and picks the head sprite by team. Each frame Update reads the mode and
 * calls the stronghold or kill-competition updater, which turns cop and robber counts into bar
 * fill, label text and colors. In any other mode nothing is refreshed.
 */
using UnityEngine;

public class UIModDirector : MonoBehaviour {

	/// <summary>
	/// Scene references assigned in the inspector; SetTeamInfo shows or hides the bars, flags and
	/// labels, and the per-mode updaters fill them.
	/// </summary>
	public GameObject copResHeadSprite;
	public GameObject copResSprite;
	public GameObject copResBackSprite;
	public GameObject robberResHeadSprite;
	public GameObject robberResSprite;
	public GameObject robberResBackSprite;
	public GameObject robberFlagSprite;
	public GameObject copFlagSprite;
	public GameObject robberResourceLabel;
	public GameObject copResourceLabel;

	/// <summary>
	/// Looked up by object name in Start; if no such object exists it stays null and the head
	/// sprite is left unchanged.
	/// </summary>
	GameObject playerHeadSprite;
	int copResourceNum;
	int robberResourceNum;
	/// <summary>
	/// Stronghold resource maximum, cached once in SetTeamInfo and used as the divisor for both
	/// resource bars.
	/// </summary>
	int resourceTotalNum;
	float copResFillAmount;
	float robberResFillAmount;

	int copKillNum;
	int robberKillNum;
	/// <summary>
	/// Kill target, cached once in SetTeamInfo; it is the divisor for the kill bars and the
	/// denominator shown in the labels.
	/// </summary>
	int killTotalNum;
	float copKillFillAmount;
	float robberKillFillAmount;
	
	// Use this for initialization
	void Start () {
		playerHeadSprite = GameObject.Find("Sprite (PlayerHead)");
		// Running this in Start sets the totals before the first Update, because Unity calls Start
		// before an object's first Update.
		SetTeamInfo();
	}
	
	// Update is called once per frame
	void Update () {
		if(CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tStronghold)
			SetResourceBarStrongHold();
		else if(CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tKillingCompetition)
			SetResourceBarKillingCompetition();

	}

	void SetTeamInfo()
	{
		if(CNRMultiplayerManager.mInstance != null)
		{
			// Stronghold shows both team bars and leaves the flag and label objects as they are in
			// the scene.
			if(CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tStronghold)
			{
				if(copResHeadSprite != null)
					copResHeadSprite.SetActive(true);
				if(copResHeadSprite != null)
					copResSprite.SetActive(true);
				if(copResHeadSprite != null)
					copResBackSprite.SetActive(true);
				if(copResHeadSprite != null)
					robberResHeadSprite.SetActive(true);
				if(copResHeadSprite != null)
					robberResSprite.SetActive(true);
				if(copResHeadSprite != null)
					robberResBackSprite.SetActive(true);
			}
			else if(CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tKillingCompetition)
			{
				if(copResHeadSprite != null)
					copResHeadSprite.SetActive(true);
				if(copResHeadSprite != null)
					copResSprite.SetActive(true);
				if(copResHeadSprite != null)
					copResBackSprite.SetActive(true);
				if(copResHeadSprite != null)
					robberResHeadSprite.SetActive(true);
				if(copResHeadSprite != null)
					robberResSprite.SetActive(true);
				if(copResHeadSprite != null)
					robberResBackSprite.SetActive(true);
				
				// Flags are hidden in kill competition because only the stronghold updater sets
				// their fill.
				if(copFlagSprite != null)
					copFlagSprite.SetActive(false);
				if(robberFlagSprite != null)
					robberFlagSprite.SetActive(false);
			}
			else
			{
				// In any other mode the bars, flags and labels are all hidden, and Update
				// refreshes none of them.
				if(copResHeadSprite != null)
					copResHeadSprite.SetActive(false);
				if(copResHeadSprite != null)
					copResSprite.SetActive(false);
				if(copResHeadSprite != null)
					copResBackSprite.SetActive(false);
				if(copResHeadSprite != null)
					robberResHeadSprite.SetActive(false);
				if(copResHeadSprite != null)
					robberResSprite.SetActive(false);
				if(copResHeadSprite != null)
					robberResBackSprite.SetActive(false);
				
				if(copFlagSprite != null)
					copFlagSprite.SetActive(false);
				if(robberFlagSprite != null)
					robberFlagSprite.SetActive(false);

				if(robberResourceLabel != null)
					robberResourceLabel.SetActive(false);
				if(copResourceLabel != null)
					copResourceLabel.SetActive(false);

			}
		}

		// Only the current mode's total is cached; the other total keeps its default of zero.
		if(CNRMultiplayerManager.mInstance != null)
		{
			if(CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tStronghold)
				resourceTotalNum = CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.MAX_RESOURCES;
			else if(CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tKillingCompetition)
				killTotalNum = CNRMultiplayerManager.mInstance.myModeInfo.mKillingCompetitionInfo.MAXKilling;

			//change player head sprite
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
			{
				// Cop players get the "player2" head sprite; every other team gets "player".
				if(playerHeadSprite != null)
				{
					playerHeadSprite.GetComponent<UISprite>().spriteName = "player2";
				}
			}
			else
			{
				if(playerHeadSprite != null)
				{
					playerHeadSprite.GetComponent<UISprite>().spriteName = "player";
				}
			}
		}
	}

	/*
	 * update resource bar and flag what ever u wanted
	 */
	void SetResourceBarStrongHold()
	{	

		copResourceNum = CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.copResource;
		robberResourceNum = CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.robberResource;
		// Fill is computed in integers, so the percentage is truncated before it is divided by
		// 100: 37 of 120 resources gives 3700/120 = 30, a fill of 0.30.
		copResFillAmount = copResourceNum*100/resourceTotalNum;
		robberResFillAmount = robberResourceNum*100/resourceTotalNum;

		copResSprite.GetComponent<UISprite>().fillAmount = copResFillAmount/100;
		robberResSprite.GetComponent<UISprite>().fillAmount = robberResFillAmount/100;
		
		// Stronghold labels show the raw count, while the kill labels show count/total.
		robberResourceLabel.GetComponent<UILabel>().text = robberResourceNum.ToString();
		copResourceLabel.GetComponent<UILabel>().text = copResourceNum.ToString();

		// The player's own team bar is always green and the opponent's red; each sprite name is
		// assigned only when it differs from the current one.
		if(CNRMultiplayerManager.mInstance!=null && CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
		{
			if(copResSprite.GetComponent<UISprite>().spriteName != "blood_green")
			{
				copResSprite.GetComponent<UISprite>().spriteName = "blood_green";
			}
			if(robberResSprite.GetComponent<UISprite>().spriteName != "blood_red")
			{
				robberResSprite.GetComponent<UISprite>().spriteName = "blood_red";
			}
		}
		else
		{
			if(copResSprite.GetComponent<UISprite>().spriteName != "blood_red")
			{
				copResSprite.GetComponent<UISprite>().spriteName = "blood_red";
			}
			if(robberResSprite.GetComponent<UISprite>().spriteName != "blood_green")
			{
				robberResSprite.GetComponent<UISprite>().spriteName = "blood_green";
			}
		}

		// Flags reflect both strongholds: cop flag full and robber flag empty when cops hold both,
		// the reverse when robbers hold both, and half each for any mixed or other state.
		if(CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.holdState_1 == StrongholdHoldState.robberHold 
		   && CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.holdState_2 == StrongholdHoldState.robberHold)
		{
			copFlagSprite.GetComponent<UISprite>().fillAmount = 0;
			robberFlagSprite.GetComponent<UISprite>().fillAmount = 1;
		}
		else if(CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.holdState_1 == StrongholdHoldState.copHold 
		        && CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.holdState_2 == StrongholdHoldState.copHold )
		{
			copFlagSprite.GetComponent<UISprite>().fillAmount = 1;
			robberFlagSprite.GetComponent<UISprite>().fillAmount = 0;
		}
		else
		{
			copFlagSprite.GetComponent<UISprite>().fillAmount = 0.5f;
			robberFlagSprite.GetComponent<UISprite>().fillAmount = 0.5f;
		}
	}

	/// <summary>
	/// Same flow as the stronghold updater, using kill counts against the cached kill target and
	/// leaving the flags untouched.
	/// </summary>
	void SetResourceBarKillingCompetition()
	{	

		copKillNum = CNRMultiplayerManager.mInstance.myModeInfo.mKillingCompetitionInfo.copKilling;
		robberKillNum = CNRMultiplayerManager.mInstance.myModeInfo.mKillingCompetitionInfo.robberKilling;
		// For example, 7 kills with a target of 20 gives 700/20 = 35, a bar fill of 0.35.
		copKillFillAmount = copKillNum*100/killTotalNum;
		robberKillFillAmount = robberKillNum*100/killTotalNum;
		
		copResSprite.GetComponent<UISprite>().fillAmount = copKillFillAmount/100;
		robberResSprite.GetComponent<UISprite>().fillAmount = robberKillFillAmount/100;
		
		// Shown as count over target, e.g. "7/20".
		robberResourceLabel.GetComponent<UILabel>().text = robberKillNum.ToString() + "/" + killTotalNum.ToString();
		copResourceLabel.GetComponent<UILabel>().text = copKillNum.ToString() + "/" + killTotalNum.ToString();


		// Bar colors follow the same team rule as in the stronghold updater.
		if(CNRMultiplayerManager.mInstance!=null && CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
		{

			if(copResSprite.GetComponent<UISprite>().spriteName != "blood_green")
			{
				copResSprite.GetComponent<UISprite>().spriteName = "blood_green";
			}
			if(robberResSprite.GetComponent<UISprite>().spriteName != "blood_red")
			{
				robberResSprite.GetComponent<UISprite>().spriteName = "blood_red";
			}
		}
		else
		{
			if(copResSprite.GetComponent<UISprite>().spriteName != "blood_red")
			{
				copResSprite.GetComponent<UISprite>().spriteName = "blood_red";
			}
			if(robberResSprite.GetComponent<UISprite>().spriteName != "blood_green")
			{
				robberResSprite.GetComponent<UISprite>().spriteName = "blood_green";
			}
		}
		
	}
}
