using UnityEngine;

/// <summary>
/// One player's figures at the end of a round, from which GrowthManagerKit.GetOncePlayRating
/// works out the rating. The mode given to the constructor says which set of figures counts:
/// mShModeValue for Stronghold, mKCModeValue otherwise.
/// </summary>
public class GameValueForRatingCalc
{
    public class ModeValue
    {
        public int DeadNum;
        public int enemyTeamTotalPlayerNum;
        public int killNum;
        public int myTeamTotalPlayerNum;
        // 1 is the best of the team.
        public int rankInMyTeam;
        public bool isWinner;
    }

    public GrowthGameModeTag mModeTag;
    public ModeValue mShModeValue = new ModeValue();
    public ModeValue mKCModeValue = new ModeValue();

    public GameValueForRatingCalc(GrowthGameModeTag modeTag)
    {
        mModeTag = modeTag;
    }
}
