/*
 * Holds one player's synced state and converts it to and from a single '_'-separated line of 20
 * fields. PlayerInfoToString writes enums as integers and the skin as its suffix.
 * StringToPlayerInfo splits on '_', parses each field back in the same order, and returns null for
 * a wrong field count or malformed numbers instead of throwing, so callers must check for null.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInfo
{
    public int mHp;
    public Vector3 mPosition;
    public Quaternion mBodyRotation;
    public Quaternion mGunRotation;
    /// <summary>
    /// The literal text "null" is the default id, not a null reference.
    /// </summary>
    public string mId = "null";
    public TeamType mTeam;
    public ConnectStatus mConnnectStatus = ConnectStatus.Nil;
    public string mNickName = "PlayerX";

    //活动在火箭筒的位置
    public Vector3 mFirePointPos;

    public WeaponType mWeaponType = WeaponType.Deagle;
    public PlayerStatus mStatus = PlayerStatus.idle;
    public int mKillNum = 0;
    public int mDeadNum = 0;
    public float mGameRoundTime = 0.0f;
    public int mScoreInStrongholdMode = 0;

    public int mGunLv_MP5KA4 = 1;
    public int mGunLv_STW25 = 1;
    public int mGunLv_Deagle = 1;
    public int mGunLv_M87T = 1;
    /// <summary>
    /// A name without '_' makes PlayerInfoToString throw IndexOutOfRangeException at Split('_')[1].
    /// </summary>
    public string mSkinName = "Skin_1";

    public int mLv = 1;

    public PlayerInfo()
    {
      
    }
    /// <summary>
    /// Leaves every other field at its declared default.
    /// </summary>
    public PlayerInfo(string id)
    {
        mId = id;
    }
    public PlayerInfo(string id, string nickName)
    {
        mId = id;
        mNickName = nickName;
    }


    /// <summary>
    /// Field order and count must match the indices 0 to 19 in StringToPlayerInfo. Id and nickname
    /// must hold no '_'. Vectors and rotations go with round-trip precision ("R"). The skin is sent
    /// as the part after its first '_', so "Skin_3" goes as "3".
    /// </summary>
    public static string PlayerInfoToString(PlayerInfo info)
    {
        // mGameRoundTime is written with plain ToString, not "R", so it may come back rounded.
        return info.mHp.ToString() + '_' +
            ((int)(info.mWeaponType)).ToString() + '_' +
            ((int)(info.mStatus)).ToString() + '_' +
            info.mPosition.ToString("R") + '_' +
            info.mBodyRotation.ToString("R") + '_' +
            info.mGunRotation.ToString("R") + '_' +
            info.mId + '_' +
            ((int)(info.mTeam)).ToString() + '_' +
            ((int)(info.mConnnectStatus)).ToString() + '_' +
            info.mNickName + '_' +
            info.mFirePointPos.ToString("R") + '_' +
            info.mKillNum.ToString() + '_' +
            info.mDeadNum.ToString() + '_' +
            info.mGameRoundTime.ToString() + '_' +
            info.mGunLv_MP5KA4.ToString() + '_' +
            info.mGunLv_STW25.ToString() + '_' +
            info.mGunLv_Deagle.ToString() + '_' +
            info.mGunLv_M87T.ToString() + '_' +
            info.mSkinName.Split('_')[1] + '_'  +
            info.mLv.ToString();
    }
    public static PlayerInfo StringToPlayerInfo(string str)
    {
        // Any '_' inside a field, such as a nickname, yields more than 20 parts, and the whole
        // line is rejected.
        string[] strInfoArray = str.Split('_');
        if (strInfoArray.Length != 20)
        {
            return null;
        }
        PlayerInfo info = new PlayerInfo();
        try
        {
            info.mHp = int.Parse(strInfoArray[0]);
            // Enum values are cast without a range check, so an unknown number passes through as
            // an undefined enum value.
            info.mWeaponType = (WeaponType)(int.Parse(strInfoArray[1]));
            info.mStatus = (PlayerStatus)(int.Parse(strInfoArray[2]));
            // Vectors arrive as "(x, y, z)": the text between '(' and ')' is split on commas, e.g.
            // "(1.5, 2, -3)" gives "1.5", " 2", " -3", and float.Parse accepts the leading spaces.
            // A field without '(' throws IndexOutOfRangeException, which is caught below.
            string[] posStr = strInfoArray[3].Split('(')[1].Split(')')[0].Split(',');
            info.mPosition = new Vector3(float.Parse(posStr[0]), float.Parse(posStr[1]), float.Parse(posStr[2]));
            string[] bodyRotationStr = strInfoArray[4].Split('(')[1].Split(')')[0].Split(',');
            info.mBodyRotation = new Quaternion(float.Parse(bodyRotationStr[0]), float.Parse(bodyRotationStr[1]), float.Parse(bodyRotationStr[2]), float.Parse(bodyRotationStr[3]));
            string[] gunRotationStr = strInfoArray[5].Split('(')[1].Split(')')[0].Split(',');
            info.mGunRotation = new Quaternion(float.Parse(gunRotationStr[0]), float.Parse(gunRotationStr[1]), float.Parse(gunRotationStr[2]), float.Parse(gunRotationStr[3]));
            info.mId = strInfoArray[6];
            info.mTeam = (TeamType)(int.Parse(strInfoArray[7]));
            info.mConnnectStatus = (ConnectStatus)(int.Parse(strInfoArray[8]));
            info.mNickName = strInfoArray[9];
            string[] firePointPosStr = strInfoArray[10].Split('(')[1].Split(')')[0].Split(',');
            info.mFirePointPos = new Vector3(float.Parse(firePointPosStr[0]), float.Parse(firePointPosStr[1]), float.Parse(firePointPosStr[2]));
            info.mKillNum = int.Parse(strInfoArray[11]);
            info.mDeadNum = int.Parse(strInfoArray[12]);
            info.mGameRoundTime = float.Parse(strInfoArray[13]);

            info.mGunLv_MP5KA4 = int.Parse(strInfoArray[14]);
            info.mGunLv_STW25 = int.Parse(strInfoArray[15]);
            info.mGunLv_Deagle = int.Parse(strInfoArray[16]);
            info.mGunLv_M87T = int.Parse(strInfoArray[17]);
            // Restores the prefix that PlayerInfoToString dropped, so "3" becomes "Skin_3".
            info.mSkinName = "Skin_" + strInfoArray[18];
            info.mLv = int.Parse(strInfoArray[19]);
        }
        catch (System.FormatException)
        {
            return null;
        }
        catch (System.OverflowException)
        {
            return null;
        }
        catch (System.IndexOutOfRangeException)
        {
            return null;
        }
        return info;
    }


   
}
