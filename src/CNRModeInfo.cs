/*
 * Holds per-match state for the stronghold and kill-count modes and converts it to and from a
 * string of underscore-separated integers. Only the block matching mCurMode is written or read, so
 * sender and receiver must agree on the mode.
 */
using UnityEngine;

public class CNRModeInfo
{
	public class StrongholdModeInfo
	{
		public StrongholdHoldState holdState_1;
		public StrongholdUseState useState_1; 
		public StrongholdHoldState holdState_2 = StrongholdHoldState.robberHold;
		public StrongholdUseState useState_2; 
		public int StrongholdNum = 1;
		public int copResource = 900;
		public int robberResource = 900;
		public readonly int MAX_RESOURCES = 900;
		public void SetStrongholdNum()
		{
		}
	}

	public class KillingCompetitionModeInfo
	{
		public int copKilling;
		public int robberKilling;
		public int MAXKilling = 100;
	}

	public GrowthGameModeTag mCurMode;

	public StrongholdModeInfo mStrongholdInfo;
	public KillingCompetitionModeInfo mKillingCompetitionInfo;

	/// <summary>
	/// Both sub-objects are created whatever the mode, so either one can be read without a null
	/// check.
	/// </summary>
	public CNRModeInfo(GrowthGameModeTag modeTag)
	{
		mCurMode = modeTag;

		mStrongholdInfo = new StrongholdModeInfo();
		mKillingCompetitionInfo = new KillingCompetitionModeInfo();
	}

	/// <summary>
	/// Fields are read by position: stronghold expects seven and kill-count expects two. Too few
	/// fields throws IndexOutOfRangeException and a non-integer throws FormatException. Other modes
	/// change nothing, and the method returns true whenever it does not throw.
	/// </summary>
	public bool ParseStringToModeInfo(string str)
	{
		string[] fields =  str.Split (new char[]{'_'});

		if(mCurMode == GrowthGameModeTag.tStronghold)
		{
			mStrongholdInfo.holdState_1 =  (StrongholdHoldState)(int.Parse(fields[0]));
			mStrongholdInfo.useState_1 =  (StrongholdUseState)(int.Parse(fields[1]));
			mStrongholdInfo.holdState_2 =  (StrongholdHoldState)(int.Parse(fields[2]));
			mStrongholdInfo.useState_2 =  (StrongholdUseState)(int.Parse(fields[3]));
			mStrongholdInfo.StrongholdNum =  int.Parse(fields[4]);
			mStrongholdInfo.copResource =  int.Parse(fields[5]);
			mStrongholdInfo.robberResource =  int.Parse(fields[6]);
		}
		else if(mCurMode == GrowthGameModeTag.tKillingCompetition)
		{
			mKillingCompetitionInfo.copKilling =  int.Parse(fields[0]);
			mKillingCompetitionInfo.robberKilling =  int.Parse(fields[1]);
		}

		return true;
	}

	public string ParseModeInfoToString()
	{
		string result = string.Empty;

		if(mCurMode == GrowthGameModeTag.tStronghold)
		{
			// Seven integers in the same order as the indexes 0 to 6 that ParseStringToModeInfo
			// reads, with each enum written as its integer value.
			result = ((int)mStrongholdInfo.holdState_1).ToString() 
				+ '_' + ((int)mStrongholdInfo.useState_1).ToString() 
					+ '_' + ((int)mStrongholdInfo.holdState_2).ToString()
					+ '_' + ((int)mStrongholdInfo.useState_2).ToString()
					+ '_' + mStrongholdInfo.StrongholdNum.ToString()
					+ '_' + mStrongholdInfo.copResource.ToString()
					+ '_' + mStrongholdInfo.robberResource.ToString();
		}
		else if(mCurMode == GrowthGameModeTag.tKillingCompetition)
		{
			// Example: copKilling 12 and robberKilling 7 give "12_7", which ParseStringToModeInfo
			// turns back into the same two counts. Other modes return an empty string.
			result = mKillingCompetitionInfo.copKilling.ToString() 
				+ '_' + mKillingCompetitionInfo.robberKilling.ToString();
		}

		return result;
	}
	
	void Start () 
	{
	
	}
}
