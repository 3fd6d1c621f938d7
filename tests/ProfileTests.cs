using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Issue 9's jobs, each through Profile as the host builds it, driven by the host's commands.</summary>
    public class ProfileTests : HostTest
    {
        /// <summary>What `show` draws for one object after its name (first line; a label's text unquoted).</summary>
        static string Shown(HostSession s, string path)
        {
            // Only the first line counts. `show` prints the last path segment and a space before
            // the state.
            string shown = s.Run("show \"" + path + "\"").Split('\n')[0];
            // Math.Min turns a bare name, with nothing after it, into an empty string. For
            // example, "Label(Coins) \" x 1000\"" gives " x 1000".
            shown = shown.Substring(System.Math.Min(path.Substring(path.LastIndexOf('/') + 1).Length + 1, shown.Length));
            // Quotes are stripped only when the text is longer than one character.
            return shown.Length > 1 && shown[0] == '"' && shown.EndsWith("\"") ? shown.Substring(1, shown.Length - 2) : shown;
        }

        static void See(HostSession s, string path, string expected)
        {
            Assert.Equal(expected, Shown(s, path));
        }

        static void Click(HostSession s, params string[] buttons)
        {
            foreach (string button in buttons)
            {
                // Each click must answer "ok".
                Assert.Equal("ok", s.Run("click \"Image Button(" + button + ")\""));
            }
        }

        string Outbox(string name)
        {
            return File.ReadAllText(Path.Combine(DataPath, "outbox", name));
        }

        [Fact]
        public void PagesShowTheirPanelAndMarkTheirButton()
        {
            HostSession s = Start("Profile");
            foreach (string page in new[] { "EquipmentPage Equipment WeaponPageBtn_S", "GrowthInfoPage GrowthInfo ProfileSkin_S", "ArmorPage Armor ArmorPageBtn_S", "SkinPage Skin ProfileInfo_S" })
            {
                // Each entry is a button, its panel and its marked sprite.
                string[] p = page.Split(' ');
                Click(s, p[0]);
                string root = s.Run("show Panel(Root)");
                // There must be exactly one panel under Root and one "_S" sprite: the page's panel
                // and its button's mark.
                Assert.Single(Regex.Matches(root, @"\n  Panel\("));
                Assert.Contains("\n  Panel(" + p[1] + ")", root);
                Assert.Single(Regex.Matches(root, @"_S\b"));
                Assert.Contains("sprite " + p[2] + "\n", root);
            }

            See(s, "Label(Coins)", " x 1000");
            GrowthManagerKit.AddCoins(20);
            // One frame is enough for the label to show coins added from outside: 1000 + 20.
            Run(s, "frames 1");
            See(s, "Label(Coins)", " x 1020");
        }

        [Fact]
        public void SkinsCycleThroughOwnedSkinsAndSetOne()
        {
            // Skins 5 and 9 are owned before start, besides the default Classic.
            PlayerPrefs.SetInt("Skin_5", 1);
            PlayerPrefs.SetInt("Skin_9", 1);
            HostSession s = Start("Profile");
            See(s, "Label(SkinName)", "Classic");

            // Right cycles through owned skins only and wraps after the last one.
            Click(s, "RightSkin");
            See(s, "Label(SkinName)", "Ninja");
            See(s, "Image Button(SetSkin)", "enabled");
            See(s, "Label(SetSkin)", "Set");

            Click(s, "RightSkin", "SetSkin");
            See(s, "Label(SkinName)", "Skeleton");
            See(s, "Image Button(SetSkin)", "disabled");
            See(s, "Label(SetSkin)", "Equipped");
            Click(s, "RightSkin");
            See(s, "Label(SkinName)", "Classic");

            Restart();
            s = Start("Profile");
            // The set skin survives Restart.
            See(s, "Label(SkinName)", "Skeleton");
            See(s, "Label(SetSkin)", "Equipped");
        }

        [Fact]
        public void LockedWindowOpensTheUnlockTipAndUnlockPaysForASlot()
        {
            HostSession s = Start("Profile");
            Click(s, "EquipmentPage");
            string cells = s.Run("show Table(Weapons)");
            Assert.Contains("Label(Name) \"Ballistic Knife\"", cells);
            Assert.Contains("Label(Name) \"Desert Eagle\"", cells);

            // Window 3 is open, so clicking it opens no tip.
            Run(s, "click Window(3)");
            Assert.Equal("Panel(UnlockTip) (inactive)", s.Run("show Panel(UnlockTip)"));
            Run(s, "click Window(5)");
            // `show` prints the label's line breaks as escapes.
            See(s, "Label(UnlockTip)", "Auto Unlock: Character Level 10\\r\\n\\r\\nManually Unlock: Purchase 1000 Coins");
            See(s, "Image Button(UnlockAWindow)", "enabled");
            // The scroll view is hidden while the tip is open.
            Assert.Equal("EquipmentScrollView (inactive)", s.Run("show EquipmentScrollView"));

            Click(s, "UnlockAWindow");
            // 0.3 s lets the panel close. Paying 1000 of 1000 leaves 0 coins.
            Run(s, "wait 0.3");
            See(s, "Window(5)/Sprite(Slot)", "sprite WeaponCarry");
            See(s, "Label(Coins)", " x 0");
            Assert.Equal("Panel(UnlockTip) (inactive)", s.Run("show Panel(UnlockTip)"));
            See(s, "EquipmentScrollView", "");

            Run(s, "click Window(6)");
            Assert.Contains("Character Level 20", Shown(s, "Label(UnlockTip)"));
            // Level 20 is out of reach and 0 coins cannot buy the slot, so the button is disabled.
            See(s, "Image Button(UnlockAWindow)", "disabled");
            Click(s, "CancelTip");
            Run(s, "wait 0.3");
            Assert.Equal("Panel(UnlockTip) (inactive)", s.Run("show Panel(UnlockTip)"));
            See(s, "Window(6)/Sprite(Slot)", "sprite WeaponCarryLocked");
        }

        /// <summary>The eight windows: the equipped weapon's logo, "free" or "locked".</summary>
        static string Windows(HostSession s)
        {
            List<string> windows = new List<string>();
            for (int i = 1; i <= 8; i++)
            {
                string w = s.Run("show Window(" + i + ")");
                Match logo = Regex.Match(w, @"Sprite\(Logo\) sprite (\w+)");
                windows.Add(w.Contains("WeaponCarryLocked") ? "locked" : logo.Success ? logo.Groups[1].Value : "free");
            }
            return string.Join(" ", windows);
        }

        [Fact]
        public void EquipWindowsShowEquippedThenFreeThenLocked()
        {
            HostSession s = Start("Profile");
            Click(s, "EquipmentPage");
            // On a fresh save the knife and Deagle are equipped, windows 3 and 4 are open but
            // empty, and 5 to 8 are locked.
            Assert.Equal("BallisticKnife Deagle free free locked locked locked locked", Windows(s));

            // As many equipped as open slots: no free window.
            Restart();
            // A weapon needs a level of at least 1 to be owned. EquippedWeapons lists them
            // comma-separated.
            PlayerPrefs.SetInt("AK47Level", 1);
            PlayerPrefs.SetInt("M4Level", 1);
            PlayerPrefs.SetString("EquippedWeapons", "BallisticKnife,Deagle,AK47,M4");
            s = Start("Profile");
            Click(s, "EquipmentPage");
            Assert.Equal("BallisticKnife Deagle AK47 M4 locked locked locked locked", Windows(s));

            // Nothing owned, so nothing equipped.
            Restart();
            foreach (string weapon in new[] { "BallisticKnife", "Deagle", "AK47", "M4" })
            {
                // At level 0 none is owned, so all four open windows are free.
                PlayerPrefs.SetInt(weapon + "Level", 0);
            }
            s = Start("Profile");
            Click(s, "EquipmentPage");
            Assert.Equal("free free free free locked locked locked locked", Windows(s));
        }

        [Fact]
        public void ArmorTimeIsBoughtKeptAndTheSelectedArmorIsTheMatchsArmor()
        {
            HostSession s = Start("Profile");
            Click(s, "ArmorPage");
            See(s, "Texture(Armor)", "texture BodyArmor");
            See(s, "Texture(Equipped)", "");
            See(s, "Label(ArmorRemainingTime)", "0");
            See(s, "Label(ArmorTime)", "1h");
            See(s, "Label(TimeFillScale)", "Full Price");

            Click(s, "RightArmorTime", "RightArmorTime", "RightArmorTime");
            See(s, "Label(ArmorTime)", "24h");
            See(s, "Label(TimeFillScale)", "30% OFF");
            // One hour costs 20, so 24 hours at 30% off cost 24 × 20 × 0.7 = 336, leaving 1000 -
            // 336 = 664.
            See(s, "Label(TimePrice)", "336");
            Click(s, "BuyArmorTime");
            // One day reads 1:0:0:0 in parseTimeSeconds' form.
            See(s, "Label(ArmorRemainingTime)", "1:0:0:0");
            See(s, "Label(Coins)", " x 664");

            // 672 coins for a day of the third armor: more than the 664 left.
            Click(s, "RightArmor", "RightArmor");
            See(s, "Texture(Armor)", "texture HeadNBodyArmor");
            See(s, "Texture(Equipped)", "(inactive)");
            See(s, "Label(TimePrice)", "672");
            See(s, "Image Button(BuyArmorTime)", "disabled");
            // The mark shows only on the selected armor. Selecting needs no bought time.
            Click(s, "SelectArmor");
            See(s, "Texture(Equipped)", "");
            Assert.Equal("HeadNBodyArmor", GrowthManagerKit.GetCurSettedArmorInfo().mName);

            Restart();
            s = Start("Profile");
            Click(s, "ArmorPage");
            // The selected armor survives Restart, and each armor keeps its own time.
            See(s, "Texture(Armor)", "texture HeadNBodyArmor");
            Click(s, "LeftArmor", "LeftArmor");
            See(s, "Label(ArmorRemainingTime)", "1:0:0:0");
            Click(s, "RightArmorTime", "RightArmorTime", "RightArmorTime", "BuyArmorTime");
            // Another day costs 664 - 336, leaving 328 coins.
            See(s, "Label(ArmorRemainingTime)", "2:0:0:0");
            // One hour costs 20 of the 328 coins left, but 48 hours are reached.
            Click(s, "RightArmorTime");
            See(s, "Label(TimePrice)", "20");
            See(s, "Image Button(BuyArmorTime)", "disabled");
        }

        [Fact]
        public void HonorRewardIsSharedOnFacebookAndTwitter()
        {
            // Ten headshots give the Sharpshooter reward at honor level 2.
            GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalHeadshotKill, 10);
            HostSession s = Start("Profile");
            Run(s, "call UIProfileDirector PopRewardTipPanel tTotalHeadshotKill", "wait 0.2");
            Assert.Equal("Panel(RewardTip)\n  Label(RewardName) \"Sharpshooter\"\n  Label(RewardLevel) \"Honor Level - 2\"\n  Label(RewardCoin) \"Coins + 100\"\n" +
                         "  Label(NickName) \"New Player\"\n  Label(Level) \"Lv.1\"\n  Sprite(Rank) sprite Rank_1\n  Image Button(FaceBook) enabled\n  FacebookCoin\n" +
                         "  Image Button(Twitter) enabled\n  TwitterCoin\n  Image Button(CloseRewardTip) enabled", s.Run("show Panel(RewardTip)"));
            // The screenshot exists once the panel is up, before any share.
            string screenshot = Path.Combine(DataPath, FacebookGUIManager.screenshotFilename);
            Assert.True(File.Exists(screenshot));

            Click(s, "FaceBook");
            Assert.Contains("Facebook: session opened", Logged);
            Assert.StartsWith("text: I got a Sharpshooter Reward in ", Outbox("facebook-1.txt"));
            // The posted image is the screenshot, byte for byte.
            Assert.Equal(File.ReadAllBytes(screenshot), File.ReadAllBytes(Path.Combine(DataPath, "outbox", "facebook-1.png")));
            See(s, "Image Button(FaceBook)", "disabled");
            See(s, "FacebookCoin", "(inactive)");
            // Each share adds 20 coins: 1000, 1020, 1040, 1060.
            See(s, "Label(Coins)", " x 1020");

            Click(s, "Twitter");
            Assert.Contains("Twitter: logged in as player", Logged);
            // Twitter posts half a second later.
            Run(s, "wait 0.5");
            Assert.EndsWith("id686365571?mt=8\nimage: " + screenshot + "\n", Outbox("twitter-1.txt"));
            See(s, "Image Button(Twitter)", "disabled");
            See(s, "Label(Coins)", " x 1040");

            // Closed and popped again, the buttons share again.
            Click(s, "CloseRewardTip");
            // A new pop enables both buttons and their coin marks again.
            Run(s, "call UIProfileDirector PopRewardTipPanel tLevelUp", "wait 0.2");
            See(s, "Image Button(FaceBook)", "enabled");
            See(s, "TwitterCoin", "");
            Click(s, "FaceBook");
            Assert.StartsWith("text: I got a Veteran Reward", Outbox("facebook-2.txt"));
            See(s, "Label(Coins)", " x 1060");
            Click(s, "Twitter");
            Run(s, "wait 0.5");
            Assert.StartsWith("text: I got a Veteran Reward", Outbox("twitter-2.txt"));
        }

        [Fact]
        public void ExportWritesTheSkinIntoTheAlbum()
        {
            HostSession s = Start("Profile");
            Click(s, "ExportSkin");
            See(s, "Image Button(ExportSkin)", "disabled");
            See(s, "Label(ExportStatus)", "Staus: Exporting...");
            Run(s, "wait 2");
            See(s, "Label(ExportStatus)", "Staus: Export Success!");
            byte[] png = File.ReadAllBytes(Path.Combine(DataPath, "CurSkin.png"));
            // The first four bytes are the PNG signature's.
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
            Assert.Equal(png, File.ReadAllBytes(Path.Combine(DataPath, "Album", "CurSkin.png")));
            // A second after success, the button is enabled again and the status is hidden.
            Run(s, "wait 1");
            See(s, "Image Button(ExportSkin)", "enabled");
            See(s, "Label(ExportStatus)", "(inactive)");
        }

        [Fact]
        public void UploadShowsTheWebViewAndBackGoesToMenu()
        {
            HostSession s = Start("Profile");
            Click(s, "UploadSkin");
            // The \r is removed so the pattern matches either line ending.
            Assert.Matches(@"WebMediator: url https://\S+/login\nWebMediator: margins 0 109 0 0\nWebMediator: shown", Logged.Replace("\r", ""));
            // While the web view shows, only the director, ExportSkin and the close button are
            // listed.
            Assert.Equal("UIProfileDirector\nExportSkin\nImage Button(CloseWebView) enabled", s.Run("show"));

            Click(s, "CloseWebView");
            Assert.Contains("WebMediator: hidden", Logged);
            See(s, "Image Button(CloseWebView)", "(inactive)");
            See(s, "Panel(Root)", "");

            // Back answers with the scene it loads.
            Assert.Equal("ok; scene LoadingToMenu", s.Run("click \"Image Button(BackToMenu)\""));
        }

        [Theory]
        [InlineData(0, 0, "0")]
        [InlineData(59, 0, "59")]
        [InlineData(60, 1, "1:0")]
        [InlineData(3599, 0, "59:59")]
        [InlineData(3600, 0, "1:0:0")]
        [InlineData(86399, 1, "23hour59minute")]
        [InlineData(86400, 0, "1:0:0:0")]
        [InlineData(172861, 1, "2day0hour1minute")]
        public void ParseTimeSecondsGivesEachRangeItsForm(int seconds, int type, string expected)
        {
            // For example, 172861 = 2 × 86400 + 61 gives 2 days, 0 hours and 1 minute, with the
            // seconds dropped. 86399 s is 23 h 59 min 59 s. Type 1 words only the hour and day
            // forms, so 60 with type 1 still reads "1:0".
            Assert.Equal(expected, UIProfileDirector.parseTimeSeconds(seconds, type));
        }
    }
}
