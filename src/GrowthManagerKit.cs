using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's growth: coins, gems, gift boxes, exp and character level, fighting statistics and
/// honors, weapons (levels, equip slots), skins and armors, and the rewards of a round. Everything
/// is kept in PlayerPrefs; coins, gems, the nickname and the room name are UserDataController's
/// keys, so the three data classes share them.
/// Keys: "CharacterExp", "GiftBoxTotal", "HasBuyTheChristmasPack", "&lt;weapon&gt;Level" (0 = locked),
/// "GingerbreadKnife" (its level, read by PlayerLogic), "EquippedWeapons" (comma-joined names),
/// "WeaponEquipLimitedNum", "Skin_&lt;n&gt;" (1 = owned), "CurSkin", "CurArmor", and one key per
/// fighting statistic (its tag name; the two kill totals use CNRMultiplayerManager's
/// "WorldwideMultiplayerKill" and "LocalMultiplayerKill").
/// </summary>
public static class GrowthManagerKit
{
    private const int MaxCharacterLevel = 100;
    private const int WeaponMaxLevel = 5;
    private const int MaxEquipLimitedNum = 8;

    // ---------------- Weapons: names and ids from GItemIdTag; id = (Weapon, kind, index).
    private static readonly string[] WeaponNames = { "BallisticKnife", "GingerbreadKnife", "Deagle", "GLOCK21", "AK47", "M4", "G36K", "CandyRifle", "AUG", "M87T", "M3" };
    private static readonly string[] WeaponDisplayNames = { "Ballistic Knife", "Gingerbread Knife", "Desert Eagle", "Glock 21", "AK-47", "M4", "G36K", "Candy Rifle", "AUG", "M87T", "M3" };
    private static readonly int[,] WeaponIds =
    {
        { (int)GItemIdTag_2_1.Knife, (int)GItemIdTag_3_1_1.BallisticKnife },
        { (int)GItemIdTag_2_1.Knife, (int)GItemIdTag_3_1_1.GingerbreadKnife },
        { (int)GItemIdTag_2_1.Pistol, (int)GItemIdTag_3_1_2.DesertEagle },
        { (int)GItemIdTag_2_1.Pistol, (int)GItemIdTag_3_1_2.GLOCK21 },
        { (int)GItemIdTag_2_1.Rifle, (int)GItemIdTag_3_1_3.AK47 },
        { (int)GItemIdTag_2_1.Rifle, (int)GItemIdTag_3_1_3.M4 },
        { (int)GItemIdTag_2_1.Rifle, (int)GItemIdTag_3_1_3.G36K },
        { (int)GItemIdTag_2_1.Rifle, (int)GItemIdTag_3_1_3.CandyRifle },
        { (int)GItemIdTag_2_1.Rifle, (int)GItemIdTag_3_1_3.AUG },
        { (int)GItemIdTag_2_1.ShotGun, (int)GItemIdTag_3_1_4.M87T },
        { (int)GItemIdTag_2_1.ShotGun, (int)GItemIdTag_3_1_4.M3 },
    };
    private static readonly bool[] WeaponInGems = { false, true, false, false, false, false, false, true, false, false, false };
    // WeaponPrices[w, k]: the price of going from level k to k+1 (k = 0 unlocks).
    private static readonly int[,] WeaponPrices =
    {
        { 0, 200, 400, 800, 1600 },
        { 20, 5, 10, 15, 20 },
        { 0, 300, 600, 1200, 2400 },
        { 500, 300, 600, 1200, 2400 },
        { 1500, 600, 1200, 2400, 4800 },
        { 2000, 800, 1600, 3200, 6400 },
        { 3000, 1000, 2000, 4000, 8000 },
        { 40, 10, 20, 30, 40 },
        { 5000, 1500, 3000, 6000, 12000 },
        { 1200, 500, 1000, 2000, 4000 },
        { 2500, 800, 1600, 3200, 6400 },
    };
    // Character level at which the weapon unlocks by itself; 0 = only by purchase.
    private static readonly int[] WeaponAutoUnlockLevel = { 0, 0, 0, 5, 15, 20, 30, 0, 40, 10, 25 };
    // Level a new player has: the knife and the Deagle are owned (and equipped) at start.
    private static readonly int[] WeaponStartLevel = { 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 };
    private const string StartEquippedWeapons = "BallisticKnife,Deagle";
    // Power, clip, fire rate at level 1; each upgrade adds one to the power.
    private static readonly int[,] WeaponStats =
    {
        { 3, 0, 2 }, { 4, 0, 2 }, { 3, 1, 2 }, { 2, 2, 3 }, { 4, 3, 3 }, { 3, 3, 4 },
        { 3, 4, 4 }, { 4, 4, 4 }, { 4, 3, 5 }, { 5, 1, 1 }, { 5, 2, 1 },
    };

    // Equip slots: 4 open at start; slot i (0-based) opens at EquipSlotUnlockLevel[i] or for
    // EquipSlotUnlockPrice[i] coins, in order.
    private const int StartEquipLimitedNum = 4;
    private static readonly int[] EquipSlotUnlockLevel = { 1, 1, 1, 1, 10, 20, 30, 40 };
    private static readonly int[] EquipSlotUnlockPrice = { 0, 0, 0, 0, 1000, 2000, 4000, 8000 };

    // ---------------- Skins "Skin_1".."Skin_33", id (Decoration, Skin, n); the store lists the
    // first 28. Skins 1-20 cost coins, 21-33 gems; Skin_1 is owned and worn at start.
    private const int SkinTotalNum = 33;
    private const int SkinInStoreNum = 28;
    private const int FirstGemSkin = 21;
    private static readonly string[] SkinDisplayNames =
    {
        "Classic", "Police", "Robber", "Soldier", "Ninja", "Pirate", "Cowboy", "Zombie", "Skeleton",
        "Knight", "Miner", "Farmer", "Chef", "Doctor", "Firefighter", "Astronaut", "Diver", "Pilot",
        "Sheriff", "Thief", "Agent", "Hunter", "Viking", "Samurai", "Robot", "Alien", "Penguin",
        "Golden", "Santa", "Snowman", "Elf", "Reindeer", "Gingerbread",
    };
    private static readonly int[] SkinPrices =
    {
        0, 500, 500, 800, 800, 1000, 1000, 1200, 1200, 1500, 1500, 1800, 1800, 2000, 2000, 2500,
        2500, 3000, 3000, 4000, 20, 20, 30, 30, 40, 40, 50, 50, 60, 60, 80, 80, 100,
    };

    // ---------------- Armors, in the order of UserDataController.AllArmorNameList.
    private static readonly int[] ArmorSinglePrice = { 30, 30, 50 };
    private static readonly float[][] ArmorHeadshotIgnoreRate = { new float[] { 0f, 0f }, new float[] { 0.1f, 0.5f }, new float[] { 0.1f, 0.4f } };
    private static readonly float[][] ArmorBodyDamageDefendRate = { new float[] { 0.1f, 0.4f }, new float[] { 0f, 0f }, new float[] { 0.1f, 0.3f } };
    private static readonly int[] ArmorTimeFillPricePerHour = { 20, 20, 40 };

    // ---------------- Round rewards by rating (S, A, B, C, D, E, F), the same in every mode.
    private static readonly int[] RatingMinPoints = { 20, 14, 9, 5, 2, 0 };
    private static readonly int[] RatingCoinsReward = { 100, 80, 60, 45, 30, 20, 10 };
    private static readonly int[] RatingExpReward = { 50, 40, 30, 24, 18, 12, 6 };

    // ---------------- Honors, one per FightingStatisticsTag (in tag order, 1-12).
    private static readonly string[] HonorNames =
    {
        "Worldwide Hunter", "Wi-Fi Hunter", "Sharpshooter", "Dominator", "Unstoppable", "Rampage",
        "Monster", "God Like", "Never Give Up", "Stronghold Holder", "Veteran", "Champion",
    };
    // A statistic reaching HonorTargets[k] gives honor level k+1, worth 50 coins a level.
    private static readonly int[] HonorTargets = { 1, 10, 50, 200, 1000 };
    private const int HonorCoinsPerLevel = 50;

    // ================= Coins, gems, gift boxes
    public static int GetCoins()
    {
        return UserDataController.GetCoins();
    }

    public static void AddCoins(int coins)
    {
        UserDataController.SetCoins(GetCoins() + coins);
        GenGrowthPromptEvent(GrowthPrometType.CoinsAdd, coins, string.Empty);
    }

    // Refuses (returns false, takes nothing) when the balance is short.
    public static bool SubCoins(int coins)
    {
        if (GetCoins() < coins)
            return false;
        UserDataController.SetCoins(GetCoins() - coins);
        return true;
    }

    // Takes the price in gems or coins; false, taking nothing, when the balance is short.
    private static bool Pay(bool inGems, int price)
    {
        if (!inGems)
            return SubCoins(price);
        if (GetGems() < price)
            return false;
        UserDataController.SetGems(GetGems() - price);
        return true;
    }

    public static int GetGems()
    {
        return UserDataController.GetGems();
    }

    public static void AddGems(int gems)
    {
        UserDataController.SetGems(GetGems() + gems);
    }

    public static int GetCurGiftBoxTotal()
    {
        return PlayerPrefs.GetInt("GiftBoxTotal", 0);
    }

    public static void AddGiftBox(int num)
    {
        PlayerPrefs.SetInt("GiftBoxTotal", GetCurGiftBoxTotal() + num);
    }

    public static bool HasBuyTheChristmasPack()
    {
        return PlayerPrefs.GetInt("HasBuyTheChristmasPack", 0) == 1;
    }

    public static void VerifyForChristmasPackPurchase()
    {
        PlayerPrefs.SetInt("HasBuyTheChristmasPack", 1);
    }

    // ================= Nickname, room name (UserDataController's keys)
    public static string GetMyNickName()
    {
        return UserDataController.GetMyNickName();
    }

    public static void SetMyNickName(string name)
    {
        UserDataController.SetMyNickName(name);
    }

    public static string GetMyRoomName()
    {
        return UserDataController.GetMyRoomName();
    }

    public static void SetMyRoomName(string name)
    {
        UserDataController.SetMyRoomName(name);
    }

    // ================= Exp and character level
    // Going from level L to L+1 takes 20*L exp, so level L needs 10*L*(L-1) exp in all:
    // level 2 at 20, level 10 at 900, level 100 (the top) at 99000.
    private static int ExpForLevel(int level)
    {
        return 10 * level * (level - 1);
    }

    public static int GetCharacterLevel()
    {
        int exp = PlayerPrefs.GetInt("CharacterExp", 0);
        int level = 1;
        while (level < MaxCharacterLevel && ExpForLevel(level + 1) <= exp)
            level++;
        return level;
    }

    public static void AddCharacterExp(int exp)
    {
        int oldLevel = GetCharacterLevel();
        PlayerPrefs.SetInt("CharacterExp", PlayerPrefs.GetInt("CharacterExp", 0) + exp);
        GenGrowthPromptEvent(GrowthPrometType.ExpAdd, exp, string.Empty);
        int newLevel = GetCharacterLevel();
        if (newLevel > oldLevel)
        {
            SetFightingStatisticsValue(FightingStatisticsTag.tLevelUp, GetFightingStatisticsValue(FightingStatisticsTag.tLevelUp) + newLevel - oldLevel);
            OnLevelReached(newLevel);
        }
    }

    // Sets the exp to the start of that level (UserDataController.SetCharacterLevel).
    internal static void SetCharacterLevel(int level)
    {
        level = System.Math.Clamp(level, 1, MaxCharacterLevel);
        PlayerPrefs.SetInt("CharacterExp", ExpForLevel(level));
        OnLevelReached(level);
    }

    // Opens the equip slots, then unlocks the weapons, that come with the level.
    private static void OnLevelReached(int level)
    {
        int limit = GetCurWeaponEquipLimitedNum();
        while (limit < MaxEquipLimitedNum && EquipSlotUnlockLevel[limit] <= level)
            limit++;
        PlayerPrefs.SetInt("WeaponEquipLimitedNum", limit);
        for (int i = 0; i < WeaponNames.Length; i++)
        {
            if (WeaponAutoUnlockLevel[i] > 0 && level >= WeaponAutoUnlockLevel[i] && GetWeaponLevel(i) == 0)
                SetWeaponLevel(i, 1);
        }
        FillEquipSlots();
    }

    // ================= Fighting statistics and honors
    private static string StatisticsKey(FightingStatisticsTag tag)
    {
        if (tag == FightingStatisticsTag.tTotalKillInWorldwideMultiplayer)
            return "WorldwideMultiplayerKill";
        if (tag == FightingStatisticsTag.tTotalKillInLocalWifiMultiplayer)
            return "LocalMultiplayerKill";
        return tag.ToString();
    }

    public static int GetFightingStatisticsValue(FightingStatisticsTag tag)
    {
        return PlayerPrefs.GetInt(StatisticsKey(tag), 0);
    }

    public static void SetFightingStatisticsValue(FightingStatisticsTag tag, int value)
    {
        PlayerPrefs.SetInt(StatisticsKey(tag), value);
    }

    public static RewardUnitInfo GetRewardUnitInfo(FightingStatisticsTag tag)
    {
        int value = GetFightingStatisticsValue(tag);
        int reached = 0;
        while (reached < HonorTargets.Length && value >= HonorTargets[reached])
            reached++;

        RewardUnitInfo info = new RewardUnitInfo();
        info.canGotReward = reached > 0;
        info.rewardHonorName = HonorNames[System.Math.Clamp((int)tag - 1, 0, HonorNames.Length - 1)];
        info.rewardLv = System.Math.Max(1, reached);
        info.rewardLvStr = info.rewardLv.ToString();
        info.rewardCoins = HonorCoinsPerLevel * info.rewardLv;
        info.progressCurValue = value;
        info.progressTargetValue = HonorTargets[System.Math.Min(reached, HonorTargets.Length - 1)];
        info.progressRate = System.Math.Min(100, value * 100 / info.progressTargetValue);
        info.rewardDescription = info.rewardHonorName + " " + value + "/" + info.progressTargetValue;
        return info;
    }

    // ================= Rating and rewards of one round
    // Points = 2 per kill - 1 per death, +5 for a win, +3 for the best of the team (rank 1) or +1
    // for the upper half of it. S from 20 points, A from 14, B 9, C 5, D 2, E 0, F below 0.
    public static GrowthGameRatingTag GetOncePlayRating(GameValueForRatingCalc calc)
    {
        GameValueForRatingCalc.ModeValue v = calc.mModeTag == GrowthGameModeTag.tStronghold ? calc.mShModeValue : calc.mKCModeValue;
        int points = 2 * v.killNum - v.DeadNum;
        if (v.isWinner)
            points += 5;
        if (v.rankInMyTeam == 1)
            points += 3;
        else if (v.rankInMyTeam * 2 <= v.myTeamTotalPlayerNum)
            points += 1;

        int rating = 0;
        while (rating < RatingMinPoints.Length && points < RatingMinPoints[rating])
            rating++;
        return (GrowthGameRatingTag)rating;
    }

    public static int GetOncePlayCoinsReward(GrowthGameModeTag mode, GrowthGameRatingTag rating)
    {
        return RatingCoinsReward[System.Math.Clamp((int)rating, 0, RatingCoinsReward.Length - 1)];
    }

    public static int GetOncePlayExpReward(GrowthGameModeTag mode, GrowthGameRatingTag rating)
    {
        return RatingExpReward[System.Math.Clamp((int)rating, 0, RatingExpReward.Length - 1)];
    }

    public static void GenGrowthPromptEvent(GrowthPrometType type, int num, string description)
    {
        GrowthManger.RaiseGrowthPrompt(type, num, description);
    }

    // ================= Weapons
    private static int GetWeaponLevel(int w)
    {
        return PlayerPrefs.GetInt(WeaponNames[w] + "Level", WeaponStartLevel[w]);
    }

    private static void SetWeaponLevel(int w, int level)
    {
        PlayerPrefs.SetInt(WeaponNames[w] + "Level", level);
        if (WeaponNames[w] == "GingerbreadKnife")
            PlayerPrefs.SetInt("GingerbreadKnife", level);
        FillEquipSlots();
    }

    // Free equip slots take the owned weapons not yet equipped, in table order.
    private static void FillEquipSlots()
    {
        List<string> equipped = GetEquippedNames();
        int limit = GetCurWeaponEquipLimitedNum();
        for (int w = 0; w < WeaponNames.Length && equipped.Count < limit; w++)
        {
            if (GetWeaponLevel(w) > 0 && !equipped.Contains(WeaponNames[w]))
                equipped.Add(WeaponNames[w]);
        }
        string joined = string.Join(",", equipped.ToArray());
        if (joined != PlayerPrefs.GetString("EquippedWeapons", StartEquippedWeapons))
            PlayerPrefs.SetString("EquippedWeapons", joined);
    }

    private static List<string> GetEquippedNames()
    {
        List<string> names = new List<string>();
        foreach (string name in PlayerPrefs.GetString("EquippedWeapons", StartEquippedWeapons).Split(','))
        {
            int w = System.Array.IndexOf(WeaponNames, name);
            if (w >= 0 && GetWeaponLevel(w) > 0 && !names.Contains(name))
                names.Add(name);
        }
        return names;
    }

    private static GItemInfo MakeItemInfo(int w, int level)
    {
        GItemInfo info = new GItemInfo();
        info.mName = WeaponNames[w];
        info.mId = new GItemId((int)GItemIdTag_1.Weapon, WeaponIds[w, 0], WeaponIds[w, 1], 0);
        info.mPurchasedType = WeaponInGems[w] ? GItemPurchaseType.GemPurchase : GItemPurchaseType.CoinsPurchase;
        info.mCurWeaponLevel = level;
        info.mMaxWeaponLevel = WeaponMaxLevel;
        info.mCanUpgrade = level < WeaponMaxLevel;
        info.mPrice = level < WeaponMaxLevel ? WeaponPrices[w, level] : 0;
        info.mNameDisplay = WeaponDisplayNames[w];
        info.mLogoSpriteName = WeaponNames[w];
        info.mPowerSpriteName = "Power_" + (WeaponStats[w, 0] + System.Math.Max(0, level - 1));
        info.mClipSpriteName = "Clip_" + WeaponStats[w, 1];
        info.mFireRateSpriteName = "FireRate_" + WeaponStats[w, 2];
        info.mWeaponLevelSpriteName = "WeaponLevel_" + level;
        info.mIsEnabled = level > 0;
        info.mIsEquipped = GetEquippedNames().Contains(WeaponNames[w]);
        info.mCanBeAutoUnlocked = WeaponAutoUnlockLevel[w] > 0;
        if (info.mCanBeAutoUnlocked)
            info.mAutoUnlockLevel = WeaponAutoUnlockLevel[w];
        return info;
    }

    public static string[] GetAllWeaponNameList()
    {
        return (string[])WeaponNames.Clone();
    }

    // mPrice is the price of the next step: unlocking when locked, else the next upgrade.
    public static GItemInfo GetItemInfoByName(string name)
    {
        int w = System.Array.IndexOf(WeaponNames, name);
        return w < 0 ? null : MakeItemInfo(w, GetWeaponLevel(w));
    }

    // The item as it would be after the next unlock or upgrade (as it is, at the top level).
    public static GItemInfo GetUpgradeItemInfoByName(string name)
    {
        int w = System.Array.IndexOf(WeaponNames, name);
        return w < 0 ? null : MakeItemInfo(w, System.Math.Min(GetWeaponLevel(w) + 1, WeaponMaxLevel));
    }

    // Pays the next step in coins or gems and takes it: level 0 -> 1 unlocks, then up to the top.
    public static bool UpgradeWeaponByName(string name)
    {
        int w = System.Array.IndexOf(WeaponNames, name);
        if (w < 0)
            return false;
        int level = GetWeaponLevel(w);
        if (level >= WeaponMaxLevel)
            return false;
        if (!Pay(WeaponInGems[w], WeaponPrices[w, level]))
            return false;
        SetWeaponLevel(w, level + 1);
        return true;
    }

    // Null when there is none.
    public static GItemInfo[] GetUserAllEnabledWeaponItemInfo()
    {
        List<GItemInfo> list = new List<GItemInfo>();
        for (int w = 0; w < WeaponNames.Length; w++)
        {
            if (GetWeaponLevel(w) > 0)
                list.Add(MakeItemInfo(w, GetWeaponLevel(w)));
        }
        return list.Count > 0 ? list.ToArray() : null;
    }

    // Null when nothing is equipped.
    public static GItemInfo[] GetCurEquippedWeaponItemInfoList()
    {
        List<GItemInfo> list = new List<GItemInfo>();
        foreach (string name in GetEquippedNames())
            list.Add(GetItemInfoByName(name));
        return list.Count > 0 ? list.ToArray() : null;
    }

    public static int GetCurWeaponEquipLimitedNum()
    {
        return PlayerPrefs.GetInt("WeaponEquipLimitedNum", StartEquipLimitedNum);
    }

    // The character level that opens the next slot (0 when all are open).
    public static int GetCurWeaponEquipLimitedUnlockLevel()
    {
        int limit = GetCurWeaponEquipLimitedNum();
        return limit < MaxEquipLimitedNum ? EquipSlotUnlockLevel[limit] : 0;
    }

    // The coins that open the next slot (0 when all are open).
    public static int GetWeaponEquipLimitUpgradePrice()
    {
        int limit = GetCurWeaponEquipLimitedNum();
        return limit < MaxEquipLimitedNum ? EquipSlotUnlockPrice[limit] : 0;
    }

    public static bool UpgradeWeaponEquipLimitedNum()
    {
        int limit = GetCurWeaponEquipLimitedNum();
        if (limit >= MaxEquipLimitedNum || !SubCoins(EquipSlotUnlockPrice[limit]))
            return false;
        PlayerPrefs.SetInt("WeaponEquipLimitedNum", limit + 1);
        FillEquipSlots();
        return true;
    }

    // ================= Skins
    private static int SkinIndex(string name)
    {
        int n;
        if (name == null || !name.StartsWith("Skin_") || !int.TryParse(name.Substring(5), out n) || n < 1 || n > SkinTotalNum)
            return 0;
        return n;
    }

    private static bool IsSkinEnabled(int n)
    {
        return PlayerPrefs.GetInt("Skin_" + n, n == 1 ? 1 : 0) == 1;
    }

    private static GSkinItemInfo MakeSkinInfo(int n)
    {
        GSkinItemInfo info = new GSkinItemInfo();
        info.mId = new GItemId((int)GItemIdTag_1.Decoration, (int)GItemIdTag_2_7.Skin, n, 0);
        info.mName = "Skin_" + n;
        info.mPurchasedType = n >= FirstGemSkin ? GItemPurchaseType.GemPurchase : GItemPurchaseType.CoinsPurchase;
        info.mPrice = SkinPrices[n - 1];
        info.mNameDisplay = SkinDisplayNames[n - 1];
        info.mLogoSpriteName = "Skin_" + n;
        info.mIsEnabled = IsSkinEnabled(n);
        // NetPlayerController puts the body material on the hand too.
        info.mHeadMaterialName = "SkinHead_" + n;
        info.mBodyMaterialName = "SkinBody_" + n;
        info.mHandMaterialName = "SkinBody_" + n;
        return info;
    }

    // Null for a name that is not "Skin_1".."Skin_33".
    public static GSkinItemInfo GetSkinItemInfoByName(string name)
    {
        int n = SkinIndex(name);
        return n == 0 ? null : MakeSkinInfo(n);
    }

    // The skins the store sells: the first 28.
    public static string[] GetAllSkinNameList()
    {
        string[] names = new string[SkinInStoreNum];
        for (int n = 1; n <= SkinInStoreNum; n++)
            names[n - 1] = "Skin_" + n;
        return names;
    }

    // Buys the skin for its price in coins or gems.
    public static bool EnableSkinByName(string name)
    {
        int n = SkinIndex(name);
        if (n == 0 || IsSkinEnabled(n))
            return false;
        if (!Pay(n >= FirstGemSkin, SkinPrices[n - 1]))
            return false;
        PlayerPrefs.SetInt("Skin_" + n, 1);
        return true;
    }

    // Only an owned skin can be worn.
    public static bool SetCurSettedSkin(string name)
    {
        int n = SkinIndex(name);
        if (n == 0 || !IsSkinEnabled(n))
            return false;
        PlayerPrefs.SetString("CurSkin", "Skin_" + n);
        return true;
    }

    public static GSkinItemInfo GetCurSettedSkinInfo()
    {
        int n = SkinIndex(PlayerPrefs.GetString("CurSkin", "Skin_1"));
        return MakeSkinInfo(n == 0 ? 1 : n);
    }

    public static string[] GetUserAllEnabledSkinName()
    {
        List<string> names = new List<string>();
        for (int n = 1; n <= SkinTotalNum; n++)
        {
            if (IsSkinEnabled(n))
                names.Add("Skin_" + n);
        }
        return names.ToArray();
    }

    public static GSkinItemInfo[] GetUserAllEnabledSkinItemInfo()
    {
        List<GSkinItemInfo> list = new List<GSkinItemInfo>();
        for (int n = 1; n <= SkinTotalNum; n++)
        {
            if (IsSkinEnabled(n))
                list.Add(MakeSkinInfo(n));
        }
        return list.ToArray();
    }

    // ================= Armors
    // Null for an unknown name.
    public static GArmorItemInfo GetArmorItemInfoByName(string name)
    {
        int a = System.Array.IndexOf(UserDataController.AllArmorNameList, name);
        if (a < 0)
            return null;
        return new GArmorItemInfo(name, ArmorSinglePrice[a], (float[])ArmorHeadshotIgnoreRate[a].Clone(),
                                  (float[])ArmorBodyDamageDefendRate[a].Clone(), ArmorTimeFillPricePerHour[a]);
    }

    public static GArmorItemInfo GetCurSettedArmorInfo()
    {
        string first = UserDataController.AllArmorNameList[0];
        GArmorItemInfo info = GetArmorItemInfoByName(PlayerPrefs.GetString("CurArmor", first));
        return info != null ? info : GetArmorItemInfoByName(first);
    }

    public static void SetCurSettedArmor(string name)
    {
        if (GetArmorItemInfoByName(name) != null)
            PlayerPrefs.SetString("CurArmor", name);
    }
}
