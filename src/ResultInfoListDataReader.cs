/*
 * Fills a two-team end-of-round scoreboard and animates its reward panel. Awake finds seven cop
 * rows and seven robber rows by child name and blanks them. Each row has a name label, a
 * kills/deaths label and a rating label. One of the two Show…Result methods is then called with
 * the round's lists: it writes the rows, the coin and experience rewards and the team bars, and
 * sets the rating sprite but keeps it hidden. In stronghold mode a coroutine arms per-frame
 * count-downs that Update drives through FillAmountAnimation until the bars and counters reach
 * zero; then the rating audio plays and the rating sprite is revealed. In killing-competition mode
 * a delayed check reveals the rating instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultInfoListDataReader : MonoBehaviour {
    /// <summary>
    /// Rows per team; every label array below has this length, and Awake and both Show methods loop
    /// over exactly this many indices.
    /// </summary>
    private const int MAX_DISPLAY_NUM = 7;

    public ResultInfoListDataReader() {

        
    }

    /// <summary>
    /// Runs after the field initializers, so the label arrays declared further down already exist.
    /// Cop labels are the children whose names carry a B before the number; for i = 0 that is
    /// "Label(NickB1)", "Label(KillB1)" and "Label(RB1)". Robber labels use the same names without
    /// the B. Every row starts blank, so rows beyond a team's size stay empty.
    /// </summary>
    private void Awake () {
        // Both win banners start hidden; each Show method later raises exactly one of them.
        robberWinSprite.alpha = 0;
        copWinSprite.alpha = 0;

        for (int i = 0; i < MAX_DISPLAY_NUM; i++)
        {
            mCopNickName[i] = transform.FindChild("Label(NickB" + (i + 1).ToString() + ")").GetComponent<UILabel>();
            mCopKillDeadNum[i] = transform.FindChild("Label(KillB" + (i + 1).ToString() + ")").GetComponent<UILabel>();
            mCopRating[i] = transform.FindChild("Label(RB" + (i + 1).ToString() + ")").GetComponent<UILabel>();

            mCopNickName[i].text = string.Empty;
            mCopKillDeadNum[i].text = string.Empty;
            mCopRating[i].text = string.Empty;

            mRobberNickName[i] = transform.FindChild("Label(Nick" + (i + 1).ToString() + ")").GetComponent<UILabel>();
            mRobberKillDeadNum[i] = transform.FindChild("Label(Kill" + (i + 1).ToString() + ")").GetComponent<UILabel>();
            mRobberRating[i] = transform.FindChild("Label(R" + (i + 1).ToString() + ")").GetComponent<UILabel>();

            mRobberNickName[i].text = string.Empty;
            mRobberKillDeadNum[i].text = string.Empty;
            mRobberRating[i].text = string.Empty;


            

            
        }
    }

    /// <summary>
    /// Filled by Awake from child objects, so any labels assigned in the Inspector are replaced.
    /// </summary>
    public UILabel[] mCopNickName = new UILabel[MAX_DISPLAY_NUM];
    public UILabel[] mCopKillDeadNum = new UILabel[MAX_DISPLAY_NUM];
    public UILabel[] mCopRating = new UILabel[MAX_DISPLAY_NUM];
    public UILabel[] mRobberNickName = new UILabel[MAX_DISPLAY_NUM];
    public UILabel[] mRobberKillDeadNum = new UILabel[MAX_DISPLAY_NUM];
    public UILabel[] mRobberRating = new UILabel[MAX_DISPLAY_NUM];

    public UILabel coinNumLabel;//Coin
    public UILabel expNumLabel;//Exp
    /// <summary>
    /// In killing-competition mode these two labels show a "kills/cap" text instead of a resource
    /// count.
    /// </summary>
    public UILabel copResourceNumLabel;//CopResource
    public UILabel robberResourceNumLabel;//RobberResource

    /// <summary>
    /// Rewards computed by the Show methods and used only to fill the coin and experience labels.
    /// </summary>
    private int coinNum = 0;
    private int expNum = 0;
    /// <summary>
    /// Starting values for the count-down; FillAmountAnimation lowers them toward zero by one every
    /// fifth frame.
    /// </summary>
    private int copResourceNum = 0;//CopResource
    private int robberResourceNum = 0;//RobberResource

    /// <summary>
    /// Denominators for the bar fractions: the stronghold resource maximum and the kill cap.
    /// </summary>
    private int resourceTotalNum = 0;
    private int killTotalNum = 0;

    /// <summary>
    /// Bar fractions in the 0..1 range of UISprite.fillAmount; the count-down lowers them by 0.004
    /// per frame and can leave them slightly below zero.
    /// </summary>
    private float copResFillAmount = 0;
    private float robberResFillAmount = 0;

    public UISprite ratingSprite;
    /// <summary>
    /// number sprite
    /// </summary>
    public UISprite copResSprite;
    /// <summary>
    /// Both team bar sprites also serve as kill bars in killing-competition mode.
    /// </summary>
    public UISprite robberResSprite;

    /// <summary>
    /// Text sprite
    /// </summary>
    public UISprite robberWinSprite;
    public UISprite copWinSprite;
	
    /// <summary>
    /// Animations
    /// </summary>
    private bool canStartAnimationCop;
    /// <summary>
    /// Per-team count-down flags. DelayToAShowAnimation sets them together, and FillAmountAnimation
    /// clears each one when that team's bar and counter have both reached zero.
    /// </summary>
    private bool canStartAnimationRob;
    /// <summary>
    /// Set together with the team flags; Update consumes it once both team flags are false, to play
    /// the audio and start the rating reveal.
    /// </summary>
    private bool canStartAnimation;

    private bool isCopWin;

    /// <summary>
    /// Its AudioSource is played when the count-downs end.
    /// </summary>
    public GameObject showRatingAudio;

    /// <summary>
    /// Kill-bar fractions held as whole percentages from 0 to 100, divided by 100 only when applied
    /// to the sprites.
    /// </summary>
    private float copKillFillAmount;
    private float robberKillFillAmount;
    /// <summary>
    /// Team kill counts, capped at killTotalNum before use.
    /// </summary>
    private int copKillNum;
    private int robberKillNum;

    /// <summary>
    /// Expects each rank list to pair index by index with its rating list. Only the first
    /// MAX_DISPLAY_NUM entries of each team are shown. A row is written only where both lists have
    /// an entry, so shorter lists leave the remaining rows as they were.
    /// </summary>
    public void ShowStrongholdModeResult (TeamType winTeam, PlayerInfo myPInfo ,GrowthGameRatingTag myRating, List<GrowthGameRatingTag> copRatingList, List<GrowthGameRatingTag> robberRatingList, List<PlayerInfo> copRankInfoList, List<PlayerInfo> robberRankInfoList) {
        for (int i = 0; i < copRankInfoList.Count; i++)
        {
            Debug.Log("Cop-" + copRankInfoList[i].mNickName + " : " + copRatingList[i].ToString());
        }
        for (int i = 0; i < robberRankInfoList.Count; i++)
        {
            Debug.Log("Rob-" + robberRankInfoList[i].mNickName + " : " + robberRatingList[i].ToString());
        }
        for (int i = 0; i < MAX_DISPLAY_NUM; i++)
        {
            if (i < copRankInfoList.Count && i < copRatingList.Count)
            {
                mCopNickName[i].text = copRankInfoList[i].mNickName;
                mCopKillDeadNum[i].text = copRankInfoList[i].mKillNum.ToString() + "/" + copRankInfoList[i].mDeadNum.ToString();
                // The rating enum's name is split at the underscore and its second part shown, so
                // RatingTag_A becomes "A".
                mCopRating[i].text = copRatingList[i].ToString().Split(new char[] { '_' })[1];
            }

            if (i < robberRankInfoList.Count && i < robberRatingList.Count)
            {
                mRobberNickName[i].text = robberRankInfoList[i].mNickName;
                mRobberKillDeadNum[i].text = robberRankInfoList[i].mKillNum.ToString() + "/" + robberRankInfoList[i].mDeadNum.ToString();
                mRobberRating[i].text = robberRatingList[i].ToString().Split(new char[] { '_' })[1];
            }
        }
		
		// Net kills are read from the manager's own player info rather than from myPInfo, and they
		// are floored at zero. For example, 8 kills and 3 deaths add 5 coins, while 2 kills and 6
		// deaths add none.
		int netKills = CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum - CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
		if (netKills <= 0)
		{
			netKills = 0;
		}

		// Coins are the mode's base reward for the rating, plus net kills, plus a flat 10.
		coinNum = GrowthManagerKit.GetOncePlayCoinsReward(GrowthGameModeTag.tStronghold ,myRating) + netKills + 10;
        expNum = GrowthManagerKit.GetOncePlayExpReward(GrowthGameModeTag.tStronghold, myRating);

        coinNumLabel.text = "+" + coinNum.ToString();
        expNumLabel.text = "+" + expNum.ToString();

        // Picks the image for the rating but leaves the sprite hidden until ShowRatingSprite
        // reveals it.
        SetMyRatingSprite(myRating);

        if (CNRMultiplayerManager.mInstance != null) {
            if (CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tStronghold) {
                copResourceNum = CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.copResource;
                robberResourceNum = CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.robberResource;

                resourceTotalNum = CNRMultiplayerManager.mInstance.myModeInfo.mStrongholdInfo.MAX_RESOURCES;

                // The losing team's resource count is zeroed, so only the winner's bar and counter
                // have anything to count down.
                if (winTeam == TeamType.Robber)
                {                	               		
	                copResourceNum = 0;
                    robberWinSprite.alpha = 1;
                    copWinSprite.alpha = 0;

                    copResourceNumLabel.text = "+" + copResourceNum.ToString();//reset to original stat before num animation
                    robberResourceNumLabel.text = "+" + robberResourceNum.ToString();//reset to original stat before num animation
                }
                else {
                	robberResourceNum = 0;
                    robberWinSprite.alpha = 0;
                    copWinSprite.alpha = 1;

                    copResourceNumLabel.text = "+" + copResourceNum.ToString();//reset to original stat before num animation
                    robberResourceNumLabel.text = "+" + robberResourceNum.ToString();//reset to original stat before num animation
                }

                // Integer arithmetic gives a whole percentage before the value becomes a float,
                // which is then scaled to 0..1. For example, 45 of 120 resources gives 4500 / 120
                // = 37, and then 0.37.
                copResFillAmount = copResourceNum * 100 / resourceTotalNum;
                robberResFillAmount = robberResourceNum * 100 / resourceTotalNum;

                copResFillAmount = copResFillAmount / 100;
                robberResFillAmount = robberResFillAmount / 100;

                copResSprite.GetComponent<UISprite>().fillAmount = copResFillAmount;
                robberResSprite.GetComponent<UISprite>().fillAmount = robberResFillAmount;
            }
        }
        // The 0.6 s check reveals the rating only if neither count-down is running at that moment.
        // The count-downs are armed by the 0.5 s coroutine, which leaves the starting values on
        // screen until then.
        StartCoroutine(ShowRatingSprite(0.6f));
        StartCoroutine(DelayToAShowAnimation(0.5f));
	}


    /// <summary>
    /// Handles rows, rewards and the rating the same way as ShowStrongholdModeResult. Here the team
    /// bars show kill progress toward the mode's kill cap, and nothing counts down.
    /// </summary>
    public void ShowKillingCompetitionModeResult(TeamType winTeam, PlayerInfo myPInfo, GrowthGameRatingTag myRating, List<GrowthGameRatingTag> copRatingList, List<GrowthGameRatingTag> robberRatingList, List<PlayerInfo> copRankInfoList, List<PlayerInfo> robberRankInfoList) {
        for (int i = 0; i < copRankInfoList.Count; i++)
        {
            Debug.Log("Cop-" + copRankInfoList[i].mNickName + " : " + copRatingList[i].ToString());
        }
        for (int i = 0; i < robberRankInfoList.Count; i++)
        {
            Debug.Log("Rob-" + robberRankInfoList[i].mNickName + " : " + robberRatingList[i].ToString());
        }
        for (int i = 0; i < MAX_DISPLAY_NUM; i++)
        {
            if (i < copRankInfoList.Count && i < copRatingList.Count)
            {
                mCopNickName[i].text = copRankInfoList[i].mNickName;
                mCopKillDeadNum[i].text = copRankInfoList[i].mKillNum.ToString() + "/" + copRankInfoList[i].mDeadNum.ToString();
                mCopRating[i].text = copRatingList[i].ToString().Split(new char[] { '_' })[1];
            }

            if (i < robberRankInfoList.Count && i < robberRatingList.Count)
            {
                mRobberNickName[i].text = robberRankInfoList[i].mNickName;
                mRobberKillDeadNum[i].text = robberRankInfoList[i].mKillNum.ToString() + "/" + robberRankInfoList[i].mDeadNum.ToString();
                mRobberRating[i].text = robberRatingList[i].ToString().Split(new char[] { '_' })[1];
            }
        }

		int netKills = CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum - CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
		if (netKills <= 0)
		{
			netKills = 0;
		}

        coinNum = GrowthManagerKit.GetOncePlayCoinsReward(GrowthGameModeTag.tKillingCompetition ,myRating) + netKills + 10;
        expNum = GrowthManagerKit.GetOncePlayExpReward(GrowthGameModeTag.tKillingCompetition, myRating);
		
        coinNumLabel.text = "+" + coinNum.ToString();
        expNumLabel.text = "+" + expNum.ToString();

        SetMyRatingSprite(myRating);


        if (CNRMultiplayerManager.mInstance != null) {
            if (CNRMultiplayerManager.mInstance.myModeInfo.mCurMode == GrowthGameModeTag.tKillingCompetition) {

                killTotalNum = CNRMultiplayerManager.mInstance.myModeInfo.mKillingCompetitionInfo.MAXKilling;
                copKillNum = CNRMultiplayerManager.mInstance.myModeInfo.mKillingCompetitionInfo.copKilling;
                robberKillNum = CNRMultiplayerManager.mInstance.myModeInfo.mKillingCompetitionInfo.robberKilling;

                //need this to limit numbers
                if (copKillNum > killTotalNum)
                {
                    // With a cap of 50, for example, a count of 53 becomes 50, so the bar stops at
                    // full.
                    copKillNum = killTotalNum;
                }
                if (robberKillNum > killTotalNum)
                {
                    robberKillNum = killTotalNum;
                }

                // Gives a whole percentage by integer division; 17 of 50 gives 34, which is
                // applied as 0.34.
                copKillFillAmount = copKillNum * 100 / killTotalNum;
                robberKillFillAmount = robberKillNum * 100 / killTotalNum;

                copResSprite.GetComponent<UISprite>().fillAmount = copKillFillAmount / 100;
                robberResSprite.GetComponent<UISprite>().fillAmount = robberKillFillAmount / 100;
            
             	// The resource labels are reused for a "kills/cap" text such as "17/50".
             	robberResourceNumLabel.text = robberKillNum.ToString () + "/" + killTotalNum.ToString ();
            	copResourceNumLabel.text = copKillNum.ToString () + "/" + killTotalNum.ToString ();

                if (winTeam == TeamType.Robber)
                {                	
                    robberWinSprite.alpha = 1;
                    copWinSprite.alpha = 0;
                }
                else {                	
                    robberWinSprite.alpha = 0;
                    copWinSprite.alpha = 1;
                }                                               
            }
        }
        // No count-down is armed here, so this delayed check is normally what reveals the rating,
        // and the rating audio is not played.
        StartCoroutine(ShowRatingSprite(0.6f));
    }

    /// <summary>
    /// Update calls this each frame while either team flag is set. Each bar loses 0.004 per frame,
    /// so a full bar empties in about 250 frames. Each counter drops by one on frames whose number
    /// is divisible by 5, so 30 resources take about 150 frames. A team's flag clears only when
    /// both its bar and its counter are at or below zero. A zeroed losing team clears on its first
    /// frame, once its bar steps from 0 to -0.004.
    /// </summary>
    private void FillAmountAnimation() {
        if (copResSprite != null) {
            if (copResFillAmount >= 0) {
                copResFillAmount -= 0.004f;
                copResSprite.GetComponent<UISprite>().fillAmount = copResFillAmount;
            }
            if (copResourceNum > 0 && Time.frameCount % 5 == 0) {     
                copResourceNum--;
                copResourceNumLabel.text = "+" + copResourceNum.ToString();
            }
            if (copResFillAmount <= 0 && copResourceNum <= 0) {
                canStartAnimationCop = false;
            }

        }
        if (robberResSprite != null) {
            if (robberResFillAmount >= 0) {
                robberResFillAmount -= 0.004f;
                robberResSprite.GetComponent<UISprite>().fillAmount = robberResFillAmount;
            }
            if (robberResourceNum > 0 && Time.frameCount % 5 == 0) {   
                robberResourceNum--;
                robberResourceNumLabel.text = "+" + robberResourceNum.ToString();
            }
            if (robberResFillAmount <= 0 && robberResourceNum <= 0) {
                canStartAnimationRob = false;   
            }
        }
    }

    /// <summary>
    /// Hides the rating sprite and picks its image by rating tag; a tag with no case keeps whatever
    /// image was set before.
    /// </summary>
    private void SetMyRatingSprite(GrowthGameRatingTag myRating)
    {
        ratingSprite.alpha = 0;
        switch (myRating)
        {
            case GrowthGameRatingTag.RatingTag_A:
                ratingSprite.GetComponent<UISprite>().spriteName = "Rating_A";
                break;
            case GrowthGameRatingTag.RatingTag_B:
                ratingSprite.GetComponent<UISprite>().spriteName = "Rating_B";
                break;
            case GrowthGameRatingTag.RatingTag_C:
                ratingSprite.GetComponent<UISprite>().spriteName = "Rating_C";
                break;
            case GrowthGameRatingTag.RatingTag_D:
                ratingSprite.GetComponent<UISprite>().spriteName = "Rating_D";
                break;
            case GrowthGameRatingTag.RatingTag_E:
                ratingSprite.GetComponent<UISprite>().spriteName = "Rating_E";
                break;
            case GrowthGameRatingTag.RatingTag_F:
                ratingSprite.GetComponent<UISprite>().spriteName = "Rating_F";
                break;
            case GrowthGameRatingTag.RatingTag_S:
                ratingSprite.GetComponent<UISprite>().spriteName = "Rating_S";
                break;
            default:
                break;
        }

    }
	/// <summary>
	/// After both count-downs finish, the rating audio plays once and one coroutine shows the
	/// rating half a second later.
	/// </summary>
	void Update () {
        // While either team is still counting, only the count-down runs; the reveal branch waits
        // until both team flags are false.
        if (canStartAnimationRob == true || canStartAnimationCop == true) {
            FillAmountAnimation();
        }
        else if (canStartAnimation == true) {
            // Cleared before playing, so the next frame does not enter this branch again.
            canStartAnimation = false;
            showRatingAudio.GetComponent<AudioSource>().Play();
            StartCoroutine(ShowRatingSprite(0.5f));
        }                      
	}

    /// <summary>
    /// After the delay, shows the rating only if no team count-down is running at that moment;
    /// otherwise it does nothing, and the later call from Update reveals the rating.
    /// </summary>
    IEnumerator ShowRatingSprite(float seconds) {
        yield return new WaitForSeconds(seconds);
        if (canStartAnimationRob == false && canStartAnimationCop == false) {
            // Clearing the flag here stops Update from later playing the audio and starting a
            // second reveal.
            canStartAnimation = false;
            ratingSprite.alpha = 1;
        }
    }

    /// <summary>
    /// Arms all three flags together after the delay, so Update starts the count-down on the next
    /// frame.
    /// </summary>
    IEnumerator DelayToAShowAnimation(float seconds) {
        yield return new WaitForSeconds(seconds);
        canStartAnimation = true;
        canStartAnimationCop = true;
        canStartAnimationRob = true;
    }
}
