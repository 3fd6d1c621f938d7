using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Issue 6: damage, kills, and the Killing Competition and Stronghold rounds of an online match (the lowest ID serves).</summary>
    public class RoundTests : HostTest
    {
        const string Capture = "call CNRMultiplayerManager SendStrongholdGetMessage ";

        /// <summary>Joins room R1 where `others` players are: this player gets id others + 1.</summary>
        HostSession Join(string mode, int maxPlayers, int others)
        {
            HostSession s = Start("MultiplayerSelect");
            Run(s, "room R1 FreeRun5_1 " + mode + " " + maxPlayers + " " + others, "frames 2", "call MultiplayerSelectDirector WWJoinRoomNQuickStart", "frames 3");
            return s;
        }

        /// <summary>A player's state, twice: the first adds the player, the second fills the slot.</summary>
        static void Player(HostSession s, int id, string name, int team, int kills = 3, int deaths = 1)
        {
            string state = "rpc OtherPlayersInfoToLocationOnline \"100_0_0_(5.0, 1.0, 5.0)_(0.0, 0.0, 0.0, 1.0)_(0.0, 0.0, 0.0, 1.0)_" + id + "_" + team
                + "_5_" + name + "_(0.0, 0.0, 0.0)_" + kills + "_" + deaths + "_12.5_1_1_1_1_3_5\"";
            Run(s, state, state);
        }

        /// <summary>Go: this player joins the smaller team (robbers when even).</summary>
        static void Go(HostSession s)
        {
            Run(s, "frames 40", "click WWStartButton");
        }

        /// <summary>An empty room of 2: this player (id 1, a robber) serves; Bob (id 2) is a cop.</summary>
        HostSession Serve(string mode)
        {
            HostSession s = Join(mode, 2, 0);
            Run(s, "enter 2 Bob");
            Player(s, 2, "Bob", 1);
            Go(s);
            return s;
        }

        /// <summary>A room of 4 where Bob (id 1, a cop) serves: this player (id 2) plays a robber.</summary>
        HostSession Client(string mode)
        {
            HostSession s = Join(mode, 4, 1);
            Player(s, 1, "Bob", 1);
            Go(s);
            return s;
        }

        /// <summary>A message to player id; Sent: from this player, as the outbox prints it.</summary>
        static string To(int id, string method, string param)
        {
            return "rpc TransMessageToObject " + id + " " + Target(method) + " " + method + " " + param + " false";
        }

        static string Sent(int id, string method, string param)
        {
            return "RPC TransMessageToObject Others \"" + id + "\" \"" + Target(method) + "\" \"" + method + "\" \"" + param + "\" \"false\"";
        }

        static string Target(string method)
        {
            return method == "AddOneKill" || method == "PlayerDamageStrOnline" ? "ExampleCharacter" : "CNRMultiplayerManager";
        }

        static string Text(HostSession s, string path)
        {
            return Regex.Match(s.Run("show " + path), "\"(.*)\"").Groups[1].Value;
        }

        /// <summary>`show PATH` (`prefs` for null) prints each of these lines.</summary>
        static void Shows(HostSession s, string path, params string[] lines)
        {
            string shown = s.Run(path == null ? "prefs" : "show " + path) + "\n";
            foreach (string line in lines)
            {
                Assert.Contains(line + "\n", shown);
            }
        }

        [Fact]
        public void HitsHurtUnlessFromATeamMateAndTheDeadComeBackAfterFiveSeconds()
        {
            HostSession s = Join("tTeamDeathMatch", 4, 2);
            Player(s, 1, "Bob", 1);
            Player(s, 2, "Ann", 2);
            Go(s);
            Run(s, "outbox", "call CopNetPlayer(Clone) OnDamaged 30");
            Assert.Contains(Sent(1, "PlayerDamageStrOnline", "3@30"), s.Run("outbox"));

            // Ann is a team mate; Bob's 600 is a headshot, which the body armor does not stop.
            Run(s, To(3, "PlayerDamageStrOnline", "2@40"));
            Assert.Equal(" 100/100", Text(s, "Label(Blood)"));
            Run(s, To(3, "PlayerDamageStrOnline", "1@600"));
            Assert.Equal(" 0/100", Text(s, "Label(Blood)"));
            Assert.Contains(Sent(1, "AddOneKill", "3@600"), s.Run("outbox"));
            Assert.True(GameObject.Find("IsDied").renderer.enabled);
            Assert.Equal("5", Text(s, "Seconds"));
            Thread.Sleep(1100); // the countdown reads the device's clock
            Run(s, "frames 1");
            Assert.Equal("4", Text(s, "Seconds"));

            Run(s, "wait 5");
            Assert.Equal(string.Empty, Text(s, "Seconds"));
            Assert.Equal(" 100/100", Text(s, "Label(Blood)"));
            Assert.Equal(-20f, GameObject.Find("ExampleCharacter").transform.position.z);

            // A second death; leaving keeps the most deaths in one round.
            Run(s, To(3, "PlayerDamageStrOnline", "1@600"), "call UIMenuDirectorExt MenuBtnPressed");
            Assert.Contains("tMaxDeadOneRound = 2", s.Run("prefs"));
        }

        [Fact]
        public void KillsPayCountAreToldAndReportedAndStreaksPopUp()
        {
            HostSession s = Client("tKillingCompetition");
            Run(s, "outbox", To(2, "AddOneKill", "1@250"));
            string sent = s.Run("outbox");
            Assert.Contains("RPC AddMessageOnline Others \"0@2@New Player Kill Bob\"", sent);
            Assert.Contains(Sent(1, "SetKillingCompetitionGetFromClient", "2"), sent);

            for (int i = 1; i < 10; i++)
            {
                Run(s, To(2, "AddOneKill", "1@50"));
            }
            List<string> popped = new List<string>();
            for (int i = 0; i < 32; i++)
            {
                foreach (Match m in Regex.Matches(Run(s, "wait 0.5", "show PopMessages"), "KillInfo\\) \"(.*)\""))
                    if (!popped.Contains(m.Groups[1].Value)) popped.Add(m.Groups[1].Value);
            }
            Assert.Equal(new[] { "Headshot!", "Dominating!", "Unstoppable!", "Rampage!", "Monster Kill!", "God Like!" }, popped);
            Assert.Equal(" x 10", Text(s, "Label(Kills)"));
            Shows(s, null, "Coins = 1030", "CharacterExp = 30", "WorldwideMultiplayerKill = 10", "tTotalHeadshotKill = 1", "tTotalTwoKill = 1", "tTotalGoldLikeKill = 1");
        }

        [Fact]
        public void KillingCompetitionServerEndsAtMaxKillingRatesPaysAndOpensANewRound()
        {
            HostSession s = Serve("tKillingCompetition");
            Run(s, To(1, "SetKillingCompetitionGetFromClient", "1"));
            Assert.Equal("1/20", Text(s, "Label(CopResource)"));
            for (int i = 0; i < 20; i++)
            {
                Run(s, To(1, "AddOneKill", "2@50"));
            }
            // Bob's rating (C), his index among the cops, the winners (robbers): repeated until he acknowledges.
            Run(s, "outbox", "wait 1");
            Assert.Contains(Sent(2, "SetMyRoundRatingForKillingCompetitionMode", "3@0@1@2"), s.Run("outbox"));
            Assert.Equal("Panel(Result)", s.Run("show Panel(Result)"));

            Run(s, To(1, "RatingBroadcastVerifyForKillingCompetitionMode", "0@1"), "wait 0.4");
            Shows(s, "ResultInfoList", "Label(R1) \"S\"", "Label(CoinNum) \"+130\"", "Label(ExpNum) \"+50\"", "Sprite(CopResult) sprite  fill 0.05",
                "Label(CopResourceNum) \"1/20\"", "Label(RobberResourceNum) \"20/20\"", "Sprite(RobberWin) sprite ", "Sprite(CopWin) sprite  alpha 0");
            Run(s, "wait 1");
            Shows(s, "ResultInfoList", "Sprite(Rating) sprite Rating_S", "Sprite(CopResult) sprite  fill 0.05", "Sprite(RobberResult) sprite ");
            Shows(s, null, "Coins = 1190", "tTotalKillingCompetitionModeVictory = 1");

            Assert.Contains(Sent(2, "EnableMyNewRoundButtonForKillingCompetitionMode", "0@1"), s.Run("outbox"));
            Assert.Equal("Image Button(NewRound) disabled", s.Run("show \"Image Button(NewRound)\""));
            Run(s, To(1, "NewRoundEnableBroadcastVerifyForKillingCompetitionMode", "0@1"), "wait 0.4");
            Assert.Equal("Image Button(NewRound) enabled", s.Run("show \"Image Button(NewRound)\""));
            Run(s, "call UIMenuDirectorExt StrongHoldNewRoundBtnPressed", "frames 2");
            Assert.Equal("R1 (2/2)", Text(s, "WWServerConnectedNum"));
            Assert.Equal("0/20", Text(s, "Label(RobberResource)"));
        }

        [Fact]
        public void KillingCompetitionClientTakesTheServersStateAndRatingPaysByItAndAcknowledges()
        {
            HostSession s = Client("tKillingCompetition");
            Run(s, To(2, "AddOneKill", "1@50"), "rpc ServerModeInfoToLocationOnline 3_40", "outbox");
            Assert.Equal("3/40", Text(s, "Label(CopResource)"));

            // The server rates this player C (its own count would give B): the board and the pay follow the server.
            Run(s, To(2, "SetMyRoundRatingForKillingCompetitionMode", "3@0@2@2"));
            Assert.Contains(Sent(1, "RatingBroadcastVerifyForKillingCompetitionMode", "0@2"), s.Run("outbox"));
            Run(s, "wait 1");
            Shows(s, "ResultInfoList", "Label(CoinNum) \"+56\"", "Label(ExpNum) \"+24\"", "Sprite(Rating) sprite Rating_C");
            Shows(s, null, "Coins = 1059", "CharacterExp = 27");
        }

        [Fact]
        public void TheBoardRanksEachTeamByTwiceKillsLessDeathsTiesGoingToTheHigherId()
        {
            HostSession s = Join("tKillingCompetition", 6, 4);
            Player(s, 1, "Ann", 2, 2, 0);
            Player(s, 2, "Bob", 1, 1, 1);
            Player(s, 3, "Cid", 2, 3, 2);
            Player(s, 4, "Dan", 1, 1, 1);
            Go(s);
            Run(s, To(5, "SetMyRoundRatingForKillingCompetitionMode", "3@2@2@2"));

            // Rated on 2 a kill - 1 a death, +5 for the winners (robbers), +3 for the first of the team.
            string robbers = string.Empty, cops = string.Empty;
            for (int i = 1; i <= 3; i++)
            {
                robbers += Text(s, "Label(Nick" + i + ")") + " " + Text(s, "Label(Kill" + i + ")") + " " + Text(s, "Label(R" + i + ")") + "; ";
                cops += Text(s, "Label(NickB" + i + ")") + " " + Text(s, "Label(KillB" + i + ")") + " " + Text(s, "Label(RB" + i + ")") + "; ";
            }
            Assert.Equal("Cid 3/2 B; Ann 2/0 B; New Player 0/0 C; ", robbers);
            Assert.Equal("Dan 1/1 D; Bob 1/1 E;   ; ", cops);
        }

        [Fact]
        public void ArmorDefendsTheBodyByItsDurabilityAndMayStopAHeadshot()
        {
            GrowthManagerKit.SetCurSettedArmor("HeadNBodyArmor"); // body 10-30 %, head 10-40 % by durability
            HostSession s = Join("tTeamDeathMatch", 4, 1);
            Go(s);
            Run(s, To(2, "PlayerDamageStrOnline", "1@100"));
            Assert.Equal(" 30/100", Text(s, "Label(Blood)"));
            Run(s, To(2, "PlayerDamageStrOnline", "1@10"));
            Assert.Equal(" 23/100", Text(s, "Label(Blood)"));

            // Seed 1 draws 0.25 (< 37 %: stopped), then half a second protects, then 0.47 (> 32 %: not stopped).
            Run(s, "seed 1", To(2, "PlayerDamageStrOnline", "1@600"), To(2, "PlayerDamageStrOnline", "1@600"));
            Assert.Equal(" 13/100", Text(s, "Label(Blood)"));
            Assert.Contains("Label(KillInfo) \"Headshot Protected!\"", Run(s, "wait 0.6", "show PopMessages"));
            Run(s, To(2, "PlayerDamageStrOnline", "1@600"));
            Assert.Equal(" 0/100", Text(s, "Label(Blood)"));
            Assert.Equal("Sprite(ArmorDurability) sprite HeadNBodyArmorFg fill 0.66", s.Run("show Sprite(ArmorDurability)"));
        }

        [Fact]
        public void StrongholdServerHoldsItsCaptureAndEndsAtZeroWithResourceBars()
        {
            HostSession s = Serve("tStronghold");
            Run(s, "outbox", Capture + "1", "wait 0.3");
            string sent = s.Run("outbox");
            Assert.Contains("RPC AddMessageOnline Others \"1@2@New Player occupy a stronghold!\"", sent);
            Assert.Contains("RPC ServerModeInfoToLocationOnline Others \"1_0_1_0_1_900_900\"", sent);

            // The robbers hold both: the cops lose 3 a second, 900 in 300 s.
            Run(s, "wait 301", To(1, "RatingBroadcastVerifyForStrongholdMode", "0@1"), "wait 0.4");
            Shows(s, "ResultInfoList", "Label(CoinNum) \"+55\"", "Sprite(RobberWin) sprite ", "Sprite(Rating) sprite Rating_C alpha 0",
                "Sprite(CopResult) sprite  fill 0", "Sprite(RobberResult) sprite ", "Label(CopResourceNum) \"+0\"", "Label(RobberResourceNum) \"+900\"");
            // The board counts the winners' resources down, then shows the rating.
            Run(s, "wait 152");
            Shows(s, "ResultInfoList", "Sprite(RobberResult) sprite  fill 0", "Label(RobberResourceNum) \"+0\"", "Sprite(Rating) sprite Rating_C");
        }

        [Fact]
        public void AStrongholdTieGoesToATeamDrawnAtRandom()
        {
            HostSession s = Serve("tStronghold");
            Run(s, "wait 899", "seed 2", "wait 2", To(1, "RatingBroadcastVerifyForStrongholdMode", "0@1"), "wait 0.4");
            Shows(s, "ResultInfoList", "Label(CopResourceNum) \"+0\"", "Label(RobberResourceNum) \"+0\"", "Sprite(CopWin) sprite ", "Sprite(RobberWin) sprite  alpha 0");
        }

        [Fact]
        public void StrongholdClientReportsCapturesAndShowsTheServersState()
        {
            HostSession s = Client("tStronghold");
            Run(s, "outbox", Capture + "1");
            Assert.Contains(Sent(1, "SetStrongholdGetFromClient", "1@2"), s.Run("outbox"));

            Run(s, "rpc ServerModeInfoToLocationOnline 1_0_1_0_1_600_300");
            Shows(s, "Panel(Top)", "Sprite(CopRes) sprite blood_red fill 0.66", "Sprite(RobberFlag) sprite ", "Label(CopResource) \"600\"", "Label(RobberResource) \"300\"");

            Run(s, To(2, "SetMyRoundRatingForStrongholdMode", "3@0@2@1"));
            Shows(s, "ResultInfoList", "Sprite(CopWin) sprite ", "Label(CopResourceNum) \"+600\"", "Sprite(CopResult) sprite  fill 0.66");
        }

        /// <summary>Captures (one frame); then the fall of the cops' and the robbers' resources in 2 s, and their flags' fill.</summary>
        static string Drain(HostSession s, string capture)
        {
            Run(s, capture);
            int cops = int.Parse(Text(s, "Label(CopResource)")), robbers = int.Parse(Text(s, "Label(RobberResource)"));
            Run(s, "wait 2");
            return (int.Parse(Text(s, "Label(CopResource)")) - cops) + " " + (int.Parse(Text(s, "Label(RobberResource)")) - robbers)
                + Regex.Match(s.Run("show Sprite(CopFlag)") + " fill 1", " fill [0-9.]+").Value + Regex.Match(s.Run("show Sprite(RobberFlag)") + " fill 1", " fill [0-9.]+").Value;
        }

        [Fact]
        public void StrongholdResourcesFallEverySecondByTheHoldStates()
        {
            HostSession s = Serve("tStronghold");
            Assert.Equal("-2 -2 fill 0.5 fill 0.5", Drain(s, "frames 1")); // cop, robber
            Assert.Equal("0 -6 fill 1 fill 0", Drain(s, To(1, "SetStrongholdGetFromClient", "2@2"))); // Bob: cop, cop
            Assert.Equal("-2 -2 fill 0.5 fill 0.5", Drain(s, Capture + "1")); // robber, cop
            Assert.Equal("-6 0 fill 0 fill 1", Drain(s, Capture + "2")); // robber, robber
        }
    }
}
