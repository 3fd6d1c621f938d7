using UnityEngine;

/// <summary>
/// What the device keeps for the user, in PlayerPrefs, one key per value. Coins, gems, the
/// nickname and the room name are kept here for all three data classes (GrowthManagerKit and
/// UserDataKit read and write them through this class); the character level and the fighting
/// statistics are GrowthManagerKit's, and the setters below hand over to it.
/// </summary>
public static class UserDataController
{
    private const string NickNameKey = "LocalMultiplayerNickName";
    private const string SoundKey = "IsSoundEffectEnabled";
    private const string ChatSendKey = "ChatMessageSendType";
    private const string ChatReceiveKey = "ChatMessageReceiveType";
    private const string SystemMsgClosedKey = "IsSystemMessageInChatClosed";
    private const string RoomNameKey = "MyRoomName";
    private const string RoomSizeKey = "MyRoomNumberSetting";
    private const string AdsRemovedKey = "IsAdsRemoved";
    private const string CoinsKey = "Coins";
    private const string GemsKey = "Gems";

    // What a new player has.
    private const int StartCoins = 1000;
    private const int StartGems = 10;

    private const int MinRoomSize = 2;
    private const int MaxRoomSize = 12;
    private const int DefaultRoomSize = 8;

    // The version that CNRConnectMenu connects with; rooms carry it under "version".
    private const string StrVersion = "v2.4";

    private static readonly string[] Tips = new string[]
    {
        "Tip: A headshot kills at once, aim for the head.",
        "Tip: Armor soaks up damage until it wears out; refill it in a match.",
        "Tip: Kill without dying to earn more honors.",
        "Tip: A better rating at the end of a round gives more coins and exp.",
        "Tip: Upgrade your weapons in the store.",
        "Tip: Team chat reaches only your own team.",
    };

    /// <summary>
    /// The three armors; GArmorItemInfo.mName is one of these.
    /// </summary>
    public static string[] AllArmorNameList
    {
        get { return new string[] { "BodyArmor", "HeadArmor", "HeadNBodyArmor" }; }
    }

    // Chat: what this player sends to and receives from (AllPlayers or TeamOnly).
    public static MsgType GetChatMessageSendType()
    {
        return (MsgType)PlayerPrefs.GetInt(ChatSendKey, (int)MsgType.AllPlayers);
    }

    public static void SwitchChatMessageSendType()
    {
        PlayerPrefs.SetInt(ChatSendKey, (int)Other(GetChatMessageSendType()));
    }

    public static MsgType GetChatMessageReceiveType()
    {
        return (MsgType)PlayerPrefs.GetInt(ChatReceiveKey, (int)MsgType.AllPlayers);
    }

    public static void SwitchChatMessageReceiveType()
    {
        PlayerPrefs.SetInt(ChatReceiveKey, (int)Other(GetChatMessageReceiveType()));
    }

    private static MsgType Other(MsgType type)
    {
        return type == MsgType.TeamOnly ? MsgType.AllPlayers : MsgType.TeamOnly;
    }

    public static bool IsSystemMessageInChatClosed()
    {
        return PlayerPrefs.GetInt(SystemMsgClosedKey, 0) == 1;
    }

    public static void SwitchSystemMessageInChat()
    {
        PlayerPrefs.SetInt(SystemMsgClosedKey, IsSystemMessageInChatClosed() ? 0 : 1);
    }

    // Sound: 1 on, 0 off (PlayerLogic reads the same key).
    public static bool IsSoundEffectEnabled()
    {
        return PlayerPrefs.GetInt(SoundKey, 1) != 0;
    }

    public static void SwitchSoundEffectSetting()
    {
        PlayerPrefs.SetInt(SoundKey, IsSoundEffectEnabled() ? 0 : 1);
    }

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt(CoinsKey, StartCoins);
    }

    public static void SetCoins(int coins)
    {
        PlayerPrefs.SetInt(CoinsKey, System.Math.Max(0, coins));
    }

    public static int GetGems()
    {
        return PlayerPrefs.GetInt(GemsKey, StartGems);
    }

    public static void SetGems(int gems)
    {
        PlayerPrefs.SetInt(GemsKey, System.Math.Max(0, gems));
    }

    public static void SetCharacterLevel(int level)
    {
        GrowthManagerKit.SetCharacterLevel(level);
    }

    public static void SetFightingStatisticsValue(FightingStatisticsTag tag, int value)
    {
        GrowthManagerKit.SetFightingStatisticsValue(tag, value);
    }

    public static string GetMyNickName()
    {
        return PlayerPrefs.GetString(NickNameKey, "New Player");
    }

    // The nickname inputs call this every frame, so only a change is written.
    public static void SetMyNickName(string name)
    {
        if (name != GetMyNickName())
            PlayerPrefs.SetString(NickNameKey, name);
    }

    // Empty until the player or MultiplayerSelectDirector sets one.
    public static string GetMyRoomName()
    {
        return PlayerPrefs.GetString(RoomNameKey, string.Empty);
    }

    public static void SetMyRoomName(string name)
    {
        if (name != GetMyRoomName())
            PlayerPrefs.SetString(RoomNameKey, name);
    }

    // The size of the rooms this player creates, 2 to 12.
    public static int GetMyRoomNumberSetting()
    {
        return System.Math.Clamp(PlayerPrefs.GetInt(RoomSizeKey, DefaultRoomSize), MinRoomSize, MaxRoomSize);
    }

    public static void SetMyRoomNumberSetting(int num)
    {
        PlayerPrefs.SetInt(RoomSizeKey, System.Math.Clamp(num, MinRoomSize, MaxRoomSize));
    }

    public static string GetRandomTips()
    {
        return Tips[Random.Range(0, Tips.Length)];
    }

    public static string GetStrVersion()
    {
        return StrVersion;
    }

    public static void RemoveAds()
    {
        PlayerPrefs.SetInt(AdsRemovedKey, 1);
    }

    public static bool isAdsRemoved()
    {
        return PlayerPrefs.GetInt(AdsRemovedKey, 0) == 1;
    }
}
