/*
 * Drives local Wi-Fi matches through the host's text commands. Each test starts a session in a
 * FreeRun scene, connects a simulated GameKit peer, feeds it state strings, and asserts on UI
 * text, spawned objects, log lines and the outbox. Bob builds the peer's state string, and only
 * the status and team vary between calls. InGameWithBob chains connection, that state, this
 * player's team pick and Start, so a test can begin mid-match. Reading the outbox empties it: a
 * second read with nothing sent in between returns "(empty)".
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 7's jobs, each in a local Wi-Fi match (FreeRunN) entered from the lobby or loaded by name.
    /// Bob, the other device, is a GameKit peer (id Bob1): `peer connect`, `peer send`, `peer drop`.
    /// </summary>
    public class LocalMatchTests : HostTest
    {
        /// <summary>Bob's state as his device sends it: status (3 Ready, 5 InGame), team (1 Cop), 3 kills, 1 death.</summary>
        static string Bob(int status, int team = 1)
        {
            // Fields are joined by underscores, and only team and status are spliced in after the
            // peer id. Every call therefore reports the same fixed position and the same kill and
            // death counts. The id inside the string is the one the tests connect as with peer
            // connect.
            return "peer send CNRMultiplayerManager OtherPlayersInfoToLocation \"100_4_1_(8.0, 1.0, 5.0)_(0.0, 0.0, 0.0, 1.0)_(0.0, 0.0, 0.0, 1.0)_Bob1_"
                + team + "_" + status + "_Bob_(0.0, 0.0, 0.0)_3_1_12.5_1_1_1_1_3_5\"";
        }

        /// <summary>In FreeRun5 with Bob (a cop in game), this player a robber in game.</summary>
        HostSession InGameWithBob()
        {
            HostSession s = Start("FreeRun5");
            // The peer's in-game state is sent before this player picks a team and starts, so the
            // cop avatar already exists when the lobby closes. The closing outbox read drains
            // everything queued so far, so a caller's later read sees only its own traffic.
            Run(s, "peer connect Bob1", Bob(5), "click RobberSelectButton", "click StartButton", "outbox");
            return s;
        }

        [Fact]
        public void TheSessionFollowsTheMapAndRefreshOpensItAgain()
        {
            HostSession s = Start("MultiplayerSelect");
            // The Local sub-scene has to be chosen before LWFStart. The half-second wait lets the
            // level load before its name is checked.
            Run(s, "call MultiplayerSelectDirector ToSubScene Local", "call MultiplayerSelectDirector LWFStart", "wait 0.5");
            Assert.Equal("FreeRun3", Application.loadedLevelName);
            Assert.Contains("GameKit session 13141001003 opened as LocalPeer", Logged);

            Run(s, "peer connect Bob1", "click CopSelectButton");
            // Picking the cop team puts team 1 and status 3 (Ready) into this player's outgoing
            // state, under the LocalPeer id and the default name New Player.
            Assert.Contains("_LocalPeer_1_3_New Player_", s.Run("outbox"));
            Run(s, "click RefreshButton");
            // Refresh opens the same session a second time, so the open line appears twice in the
            // log.
            Assert.Equal(2, Logged.Split('\n').Count(l => l.StartsWith("GameKit session 13141001003 opened")));
            // The count falls back to 1/16 and the status to role select, because the reopened
            // session no longer holds the connected peer.
            Assert.Equal("ServerConnectedNum \"Local Server - WiFi (1/16)\"", s.Run("show ServerConnectedNum"));
            Assert.Equal("MyStatusLabel \"Status: In Role Select...\"", s.Run("show MyStatusLabel"));
        }

        [Fact]
        public void APeerTakesASlotSharesStatesAndShowsInGameUntilItDrops()
        {
            HostSession s = Start("FreeRun4");
            // Two frames let the connection be handled before the slot count is read.
            Run(s, "peer connect Bob1", "frames 2");
            Assert.Equal("ServerConnectedNum \"Local Server - WiFi (2/16)\"", s.Run("show ServerConnectedNum"));
            Assert.Equal("ChatText \"\\nNew Player(id-Bob1) Connected!\"", s.Run("show ChatText"));
            string[] sent = s.Run("outbox").Split('\n');
            Assert.Equal(4, sent.Length);
            // Every state sent in those frames carries status 0, since no team has been picked
            // yet.
            Assert.All(sent, l => Assert.StartsWith("ALL CNRMultiplayerManager OtherPlayersInfoToLocation \"100_0_0_(", l));

            Run(s, Bob(5));
            Assert.Equal("PlayerStatusLabel_1 \"Player_1: InGame-Cop\"", s.Run("show PlayerList/PlayerStatusLabel_1"));
            // The peer's in-game state alone does not spawn its avatar; the cop avatar appears
            // only once this player enters the game.
            Assert.Null(GameObject.Find("CopNetPlayer(Clone)"));
            Run(s, "click RobberSelectButton", "click StartButton");
            Assert.NotNull(GameObject.Find("CopNetPlayer(Clone)"));

            // The first outbox read drains what the drop produced. The empty read at the end then
            // shows nothing was sent during the three frames after it.
            Run(s, "peer drop Bob1", "frames 1", "outbox", "frames 3");
            Assert.Null(GameObject.Find("CopNetPlayer(Clone)"));
            Assert.EndsWith("\\nBob Disconnected!\"", s.Run("show ChatText"));
            Assert.Equal("(empty)", s.Run("outbox"));
        }

        [Fact]
        public void APeerSilentFor300FramesIsRemoved()
        {
            HostSession s = Start("FreeRun6");
            // 298 silent frames leave the peer's Ready cop slot in place.
            Run(s, "peer connect Bob1", Bob(3), "frames 298");
            Assert.Equal("PlayerStatusLabel_1 \"Player_1: Select-Cop\"", s.Run("show PlayerList/PlayerStatusLabel_1"));
            // The next frame crosses the limit the test name puts at 300 silent frames, clearing
            // the slot and logging the disconnect.
            Run(s, "frames 1");
            Assert.Equal("PlayerStatusLabel_1 \"Player_1: NA\"", s.Run("show PlayerList/PlayerStatusLabel_1"));
            Assert.Equal("ChatText \"\\nBob Disconnected!\"", s.Run("show ChatText"));
        }

        [Fact]
        public void TeamButtonsMakeThePlayerReadyAndStartEntersTheGame()
        {
            HostSession s = Start("FreeRun8");
            Run(s, "peer connect Bob1", Bob(5));
            // Before any team is picked the start button reads Quick Start.
            Assert.Equal("StartButton\n  Label(Start) \"Quick Start\"", s.Run("show StartButton"));
            Assert.Equal("MyStatusLabel \"Status: In Role Select...\"", s.Run("show MyStatusLabel"));

            Run(s, "click RobberSelectButton");
            // The selected team's button switches to the S variant of its sprite, and this player
            // is listed in slot 11 of the in-game list.
            Assert.Equal("RobberSelectButton enabled\n  Sprite(RobberSelectButton) sprite ButtonNullS_2", s.Run("show RobberSelectButton"));
            Assert.Equal("PlayerStatusLabel_11 \"New Player : Kill-0 | Dead-0\"", s.Run("show PlayerListInGame/PlayerStatusLabel_11"));
            Run(s, "click CopSelectButton");
            // Choosing cop deselects robber, relabels the button Start and sets the status to
            // Ready. The peer's 3 kills and 1 death from its state string show in slot 2.
            Assert.Equal("RobberSelectButton enabled\n  Sprite(RobberSelectButton) sprite ButtonNull_2", s.Run("show RobberSelectButton"));
            Assert.Equal("CopSelectButton enabled\n  Sprite(CopSelectButton) sprite ButtonNullS_2", s.Run("show CopSelectButton"));
            Assert.Equal("StartButton\n  Label(Start) \"Start\"", s.Run("show StartButton"));
            Assert.Equal("MyStatusLabel \"Status: Ready...\"", s.Run("show MyStatusLabel"));
            Assert.Equal("PlayerStatusLabel_2 \"Bob : Kill-3 | Dead-1\"", s.Run("show PlayerListInGame/PlayerStatusLabel_2"));

            Run(s, "click StartButton");
            Assert.Equal("Panel(Lobby) (inactive)", s.Run("show Panel(Lobby)"));
            Assert.Equal("Label(Team) \"-Cop-\"", s.Run("show Label(Team)"));
            // The cop spawns at z 20; the online tests show the robber side at z -20.
            Assert.Equal(20f, GameObject.Find("ExampleCharacter").transform.position.z);
        }

        [Fact]
        public void QuickStartPicksARandomTeamAndEntersTheGame()
        {
            HostSession s = Start("FreeRun9");
            // Seed 2 fixes the random team Quick Start picks, so the outcome is Robber every run.
            Run(s, "seed 2", "click StartButton");
            Assert.Equal("Label(Team) \"-Robber-\"", s.Run("show Label(Team)"));
            Assert.Equal("Panel(Lobby) (inactive)", s.Run("show Panel(Lobby)"));
        }

        [Fact]
        public void ChatKillsAndHitsGoOverGameKitAndPeersReachTheNamedObject()
        {
            HostSession s = InGameWithBob();
            Run(s, "call CopNetPlayer(Clone) OnDamaged 30");
            // Damage dealt to the peer's avatar goes only to that peer, as the attacker id and
            // amount joined by @.
            Assert.Contains("TO Bob1 ExampleCharacter PlayerDamageStrOnline \"LocalPeer@30\"", s.Run("outbox"));

            // This player kills Bob with a headshot: the kill counts to its end (no mode state missing).
            Assert.Equal("ok", Run(s, "peer send ExampleCharacter AddOneKill Bob1@250"));
            Assert.Equal("Label(Kills) \" x 1\"", s.Run("show Label(Kills)"));
            Assert.Contains("tTotalHeadshotKill = 1", s.Run("prefs"));
            Run(s, "call UIMenuDirectorExt ChatBtnPressed", "type Label(ChatInput) hello peers");
            string[] sent = s.Run("outbox").Split('\n').Where(l => l.Contains("AddMessageOnline")).ToArray();
            // Chat payloads read type@team@text: the kill notice goes out as type 0 and typed chat
            // as type 1, both tagged with this robber's team 2.
            Assert.Equal(new[] { "ALL CNRMultiplayerManager AddMessageOnline \"0@2@New Player Kill Bob\"", "ALL CNRMultiplayerManager AddMessageOnline \"1@2@hello peers\"" }, sent);

            Run(s, "peer send CNRMultiplayerManager AddMessageOnline \"1@1@hi from Bob\"", "frames 1");
            // An incoming line is appended after this player's own, with a blank line between
            // entries.
            Assert.EndsWith("\\nhello peers\\n\\nhi from Bob\"", s.Run("show ChatText"));

            // Bob's hits bring this player down; the kill goes back to him alone.
            Run(s, "peer send ExampleCharacter PlayerDamageStrOnline Bob1@150", "peer send ExampleCharacter PlayerDamageStrOnline Bob1@150");
            Assert.Equal("Label(Blood) \" 0/100\"", s.Run("show Label(Blood)"));
            // Two hits of 150 empty the 100-point health bar.
            Assert.Contains("TO Bob1 ExampleCharacter AddOneKill \"LocalPeer@150\"", s.Run("outbox"));
        }
    }
}
