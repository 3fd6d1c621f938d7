/*
 * Exercises the main menu scene by calling UIMenuDirectorExt's button handlers by name with the
 * host's call command. The checks cover the loaded scene, log lines, panel contents and saved
 * PlayerPrefs. Start() with no scene gives the menu as the host builds it, starting at 1000 coins.
 * Tests that continue after a scene change run load MainMenu first so the handlers exist again.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Issue 3's jobs, each through MainMenu as the host builds it, driven by the host's commands.</summary>
    public class MainMenuTests : HostTest
    {
        [Fact]
        public void MenuButtonsLoadTheirScenesAndRaiseTheirEvents()
        {
            HostSession s = Start();
            Run(s, "call UIMenuDirectorExt StoreBtnPressed");
            AssertLoaded("StoreScene");

            // Mode tag 4 followed by Play leads to MultiplayerSelect, and each of the two handlers
            // logs its own event line.
            Run(s, "load MainMenu", "call UIMenuDirectorExt ModBtnPressed SceneModTag_4", "call UIMenuDirectorExt PlayBtnPressed");
            AssertLoaded("MultiplayerSelect");
            Assert.Contains("Receive a game Mod Select event.", Logged);
            Assert.Contains("Receive a Play event.", Logged);

            // A single-player mode shows the loading screen for 0.5 s, then asks for a scene of another part of the game.
            Run(s, "load MainMenu", "call UIMenuDirectorExt ModBtnPressed SceneModTag_1", "wait 1");
            Assert.Contains("Scene 'FreeRun' couldn't be loaded", Logged);

            Run(s, "call UIMenuDirectorExt LeaderboardBtnPressed");
            Assert.Contains("GameCenter: showing leaderboard (AllTime)", Logged);
        }

        [Fact]
        public void UpgradeChargesThePriceOnTheVerifyLabel()
        {
            HostSession s = Start();
            Assert.Equal("Label(Coins) \" x 1000\"", s.Run("show Label(Coins)"));
            Run(s, "call UIMenuDirectorExt UpgradeBtnPressed Deagle");
            // The verify panel quotes the price before anything is charged.
            Assert.Equal("Panel(Verify)\n  Label(Verify) \"Cost 800 coins to upgrade?\"", s.Run("show Panel(Verify)"));
            Run(s, "call UIMenuDirectorExt CancelBtnPressed");
            Assert.Equal("Panel(Verify)", s.Run("show Panel(Verify)"));
            // Cancel hides the label and leaves the weapon at level 1.
            Assert.Equal(1, UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Deagle));

            Run(s, "call UIMenuDirectorExt UpgradeBtnPressed Deagle", "call UIMenuDirectorExt VerifyOKBtnPressed");
            Assert.Equal("Panel(Verify)", s.Run("show Panel(Verify)"));
            // Confirming charges the quoted 800, so 1000 becomes 200.
            Assert.Equal("Label(Coins) \" x 200\"", s.Run("show Label(Coins)"));
            // The key CNRMultiplayerManager sends as the Deagle's level.
            Assert.Equal(2, PlayerPrefs.GetInt("Deagle"));

            // 200 coins do not pay for level 3 (3000): the tips panel opens instead.
            Run(s, "call UIMenuDirectorExt UpgradeBtnPressed Deagle");
            Assert.Equal("Panel(Verify)", s.Run("show Panel(Verify)"));
            // The verify label stays hidden while the tips panel reports the shortfall.
            Assert.Equal("Panel(Tips)\n  Label(TipsNotEnoughCoins) \"Not enough coins\"", s.Run("show Panel(Tips)"));
            Run(s, "call UIMenuDirectorExt TipsOKBtnPressed");
            Assert.Equal("Panel(Tips)", s.Run("show Panel(Tips)"));
        }

        [Fact]
        public void CoinsPanelTipsOkPauseAndResume()
        {
            HostSession s = Start();
            Assert.Equal("Panel(Coins)", s.Run("show Panel(Coins)"));
            Run(s, "call UIMenuDirectorExt UpgradeBtnPressed Deagle", "call UIMenuDirectorExt CoinsBtnPressed");
            Assert.Equal("Panel(Verify)", s.Run("show Panel(Verify)"));
            // The coins button closes the open verify panel and shows the get-more label.
            Assert.Equal("Panel(Coins)\n  Label(CoinsGetMore) \"Get more coins\"", s.Run("show Panel(Coins)"));

            Assert.Equal("ok", Run(s, "call UIMenuDirectorExt UpgradeBtnPressed AK", "call UIMenuDirectorExt TipsOKBtnPressed"));
            // Upgrading AK and pressing tips OK still returns ok, and the handler logs the quoted
            // line.
            Assert.Contains("tipsPanel != null", Logged);

            Assert.Equal("Panel(Pause) alpha 0", s.Run("show Panel(Pause)"));
            Run(s, "call UIMenuDirectorExt PauseBtnPressed");
            // Pause starts a fade from alpha 0 to 1. After half a second the panel is fully shown
            // and the pause event is logged, and resume fades it back to 0.
            Assert.Equal("Panel(Pause) fading to 1", s.Run("show Panel(Pause)"));
            Run(s, "wait 0.5");
            Assert.Equal("Panel(Pause)", s.Run("show Panel(Pause)"));
            Assert.Contains("Receive a game pause event.", Logged);
            Run(s, "call UIMenuDirectorExt ResumeBtnPressed", "wait 0.5");
            Assert.Equal("Panel(Pause) alpha 0", s.Run("show Panel(Pause)"));
            Assert.Contains("Receive a Resume event.", Logged);
        }

        [Fact]
        public void NicknameIsFixedFilteredSavedAndShownBack()
        {
            HostSession s = Start();
            Run(s, "type Label(NickName) \"Damn_Good|Cop\"");
            // The typed name is filtered before saving: the first word becomes asterisks, the
            // underscore becomes a hyphen and the pipe is dropped. The same text is then shown
            // back in the label.
            Assert.Equal("****-GoodCop", PlayerPrefs.GetString("LocalMultiplayerNickName", null));
            Assert.Equal("Label(NickName) \"****-GoodCop\"", s.Run("show Label(NickName)"));
        }
    }
}
