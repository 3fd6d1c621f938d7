/*
 * Drives GrowthManagerKit, UserDataKit and UserDataController through a new player's coins, gems,
 * experience, weapons, skins, equip slots and round ratings, checking each price by the balance
 * left after it. The prompt test hooks GrowthManger.OnGrowthPrompt and unhooks it in finally, so
 * later tests never receive its handler. The last test sets every UserDataController value, calls
 * Restart and reads the values back, including one raw PlayerPrefs key.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Issue 2 item 6: GrowthManagerKit's rules and what UserDataController keeps. A new player has 1000 coins, 10 gems.</summary>
    public class GrowthTests : HostTest
    {
        [Fact]
        public void CoinsAreSpentOrRefusedWholeAndAddingPrompts()
        {
            int prompted = 0;
            // Only CoinsAdd prompts are summed, by their num, so spending adds nothing here and
            // prompted ends equal to the coins added.
            GrowthManger.GrowthPromptEventHandler onPrompt = (type, num, d) => { if (type == GrowthPrometType.CoinsAdd) prompted += num; };
            GrowthManger.OnGrowthPrompt += onPrompt;
            try
            {
                // 1000 - 600 leaves 400; a spend of 401 is one coin over and is refused whole, so
                // the balance stays 400 instead of dropping to zero or below.
                Assert.True(GrowthManagerKit.SubCoins(600));
                Assert.False(GrowthManagerKit.SubCoins(401));
                Assert.Equal(400, UserDataKit.GetCoins());
                // Coins added through UserDataKit show in GrowthManagerKit and still raise the
                // CoinsAdd prompt: 400 + 50 = 450.
                UserDataKit.AddCoins(50);
                Assert.Equal(450, GrowthManagerKit.GetCoins());
                Assert.Equal(50, prompted);
            }
            finally
            {
                GrowthManger.OnGrowthPrompt -= onPrompt;
            }
        }

        [Fact]
        public void LevelFollowsExpUnlocksItsWeaponsAndStopsAt100()
        {
            // 199 exp is one short of the level-5 threshold, so the level stays 4 and GLOCK21
            // stays locked.
            GrowthManagerKit.AddCharacterExp(199);
            Assert.Equal(4, GrowthManagerKit.GetCharacterLevel());
            Assert.False(GrowthManagerKit.GetItemInfoByName("GLOCK21").mIsEnabled);
            GrowthManagerKit.AddCharacterExp(1); // 10*5*4 = 200 exp: level 5 opens the GLOCK21
            Assert.Equal(5, GrowthManagerKit.GetCharacterLevel());
            Assert.True(GrowthManagerKit.GetItemInfoByName("GLOCK21").mIsEnabled);
            // Far more exp than any level needs leaves the level capped at 100.
            GrowthManagerKit.AddCharacterExp(1000000);
            Assert.Equal(100, GrowthManagerKit.GetCharacterLevel());
        }

        [Fact]
        public void WeaponsUpgradeForCoinsOrGemsUpToTheTop()
        {
            // The first Deagle upgrade, level 1 to 2, costs 300: 1000 - 300 = 700.
            Assert.True(GrowthManagerKit.UpgradeWeaponByName("Deagle"));
            Assert.Equal(2, GrowthManagerKit.GetItemInfoByName("Deagle").mCurWeaponLevel);
            Assert.Equal(700, GrowthManagerKit.GetCoins());

            // The Gingerbread Knife unlocks for 20 gems, not coins; owning it sets the key PlayerLogic reads.
            Assert.False(GrowthManagerKit.UpgradeWeaponByName("GingerbreadKnife"));
            // 10 starting gems plus 10 meet the 20-gem price; the purchase takes only gems, so the
            // coins stay 700.
            GrowthManagerKit.AddGems(10);
            Assert.True(GrowthManagerKit.UpgradeWeaponByName("GingerbreadKnife"));
            Assert.Equal(0, GrowthManagerKit.GetGems());
            Assert.Equal(700, GrowthManagerKit.GetCoins());
            Assert.Equal(1, PlayerPrefs.GetInt("GingerbreadKnife"));

            GrowthManagerKit.AddCoins(5000);
            // Upgrades until one is refused: from 5700 coins the steps to levels 3, 4 and 5 cost
            // 600, 1200 and 2400, doubling each time and leaving 1500, and no step past level 5 is
            // allowed.
            while (GrowthManagerKit.UpgradeWeaponByName("Deagle")) { }
            Assert.Equal(5, GrowthManagerKit.GetItemInfoByName("Deagle").mCurWeaponLevel);
            Assert.Equal(5700 - 600 - 1200 - 2400, GrowthManagerKit.GetCoins());
        }

        [Fact]
        public void SkinsAreBoughtOnceAndOnlyOwnedOnesWorn()
        {
            // Skin_2 can't be worn before it is bought; buying it costs 500, and a second purchase
            // is refused with no second charge.
            Assert.False(GrowthManagerKit.SetCurSettedSkin("Skin_2"));
            Assert.True(GrowthManagerKit.EnableSkinByName("Skin_2"));
            Assert.False(GrowthManagerKit.EnableSkinByName("Skin_2"));
            Assert.Equal(500, GrowthManagerKit.GetCoins());
            // The 10 starting gems don't cover it, so the owned list stays the starting Skin_1
            // plus Skin_2.
            Assert.False(GrowthManagerKit.EnableSkinByName("Skin_21")); // 20 gems
            Assert.Equal(new[] { "Skin_1", "Skin_2" }, GrowthManagerKit.GetUserAllEnabledSkinName());
            Assert.True(GrowthManagerKit.SetCurSettedSkin("Skin_2"));
            Assert.Equal("Skin_2", GrowthManagerKit.GetCurSettedSkinInfo().mName);
        }

        [Fact]
        public void EquipSlotsOpenForCoinsOrByLevelAndFillWithOwnedWeapons()
        {
            // A new player has four slots; the fifth takes all 1000 coins, and the sixth, at 2000,
            // is refused with 0 left.
            Assert.Equal(4, GrowthManagerKit.GetCurWeaponEquipLimitedNum());
            Assert.True(GrowthManagerKit.UpgradeWeaponEquipLimitedNum()); // 1000 coins
            Assert.False(GrowthManagerKit.UpgradeWeaponEquipLimitedNum()); // 2000, none left
            Assert.Equal(5, GrowthManagerKit.GetCurWeaponEquipLimitedNum());

            // Level 20 opens the sixth slot and unlocks GLOCK21, AK47, M4, M87T, which fill the slots in table order.
            GrowthManagerKit.AddCharacterExp(3800);
            // 3800 = 10*20*19, the level-20 figure by the formula noted in the level test; the
            // level opens the sixth slot without coins.
            Assert.Equal(6, GrowthManagerKit.GetCurWeaponEquipLimitedNum());
            // BallisticKnife and Deagle, owned from the start, keep the first two slots, and the
            // four newly unlocked weapons take the rest.
            Assert.Equal(new[] { "BallisticKnife", "Deagle", "GLOCK21", "AK47", "M4", "M87T" },
                         GrowthManagerKit.GetCurEquippedWeaponItemInfoList().Select(i => i.mName));
        }

        [Fact]
        public void RoundRatingCountsKillsDeathsWinAndRankInTheTeam()
        {
            // Stronghold reads its own figures: 2*6 + 5 (win) + 3 (best of team) = 20 = S.
            GameValueForRatingCalc sh = new GameValueForRatingCalc(GrowthGameModeTag.tStronghold);
            sh.mShModeValue = new GameValueForRatingCalc.ModeValue { killNum = 6, isWinner = true, rankInMyTeam = 1, myTeamTotalPlayerNum = 4 };
            Assert.Equal(GrowthGameRatingTag.RatingTag_S, GrowthManagerKit.GetOncePlayRating(sh));
            // 2*3 - 2 + 1 (upper half) = 5 = C.
            Assert.Equal(GrowthGameRatingTag.RatingTag_C, GrowthManagerKit.GetOncePlayRating(Kc(3, 2, 2)));
            // 0 - 1, lower half = -1 = F.
            Assert.Equal(GrowthGameRatingTag.RatingTag_F, GrowthManagerKit.GetOncePlayRating(Kc(0, 1, 3)));

            // Rewards depend only on mode and rating: 100 coins for an S in Stronghold, 6 exp for
            // an F in Killing Competition.
            Assert.Equal(100, GrowthManagerKit.GetOncePlayCoinsReward(GrowthGameModeTag.tStronghold, GrowthGameRatingTag.RatingTag_S));
            Assert.Equal(6, GrowthManagerKit.GetOncePlayExpReward(GrowthGameModeTag.tKillingCompetition, GrowthGameRatingTag.RatingTag_F));
        }

        /// <summary>
        /// Fills only mKCModeValue, the figures read for Killing Competition, with a team of four;
        /// rank 2 then counts as the upper half and rank 3 as the lower.
        /// </summary>
        static GameValueForRatingCalc Kc(int kills, int deaths, int rank)
        {
            GameValueForRatingCalc calc = new GameValueForRatingCalc(GrowthGameModeTag.tKillingCompetition);
            calc.mKCModeValue = new GameValueForRatingCalc.ModeValue { killNum = kills, DeadNum = deaths, rankInMyTeam = rank, myTeamTotalPlayerNum = 4 };
            return calc;
        }

        [Fact]
        public void UserDataControllerKeepsItsValuesAcrossARestart()
        {
            // Each Switch call flips its setting once from the new player's default, so after
            // Restart sound effects are off, both chat types are TeamOnly and system messages in
            // chat are closed.
            UserDataController.SetMyNickName("Zed");
            UserDataController.SwitchSoundEffectSetting();
            UserDataController.SwitchChatMessageSendType();
            UserDataController.SwitchChatMessageReceiveType();
            UserDataController.SwitchSystemMessageInChat();
            UserDataController.SetMyRoomName("Den");
            UserDataController.SetMyRoomNumberSetting(3);
            UserDataController.RemoveAds();
            UserDataController.SetCoins(123);
            UserDataController.SetGems(4);
            Restart();

            Assert.Equal("Zed", UserDataController.GetMyNickName());
            // Sound is kept as int 0 under IsSoundEffectEnabled; the default 1 given here would
            // show only if the key were missing.
            Assert.Equal(0, PlayerPrefs.GetInt("IsSoundEffectEnabled", 1));
            Assert.False(UserDataController.IsSoundEffectEnabled());
            Assert.Equal(MsgType.TeamOnly, UserDataController.GetChatMessageSendType());
            Assert.Equal(MsgType.TeamOnly, UserDataController.GetChatMessageReceiveType());
            Assert.True(UserDataController.IsSystemMessageInChatClosed());
            Assert.Equal("Den", UserDataController.GetMyRoomName());
            Assert.Equal(3, UserDataController.GetMyRoomNumberSetting());
            Assert.True(UserDataController.isAdsRemoved());
            // Coins and gems set through UserDataController are the same values GrowthManagerKit
            // reads.
            Assert.Equal(123, GrowthManagerKit.GetCoins());
            Assert.Equal(4, GrowthManagerKit.GetGems());
        }
    }
}
