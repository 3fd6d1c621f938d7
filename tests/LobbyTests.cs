/*
 * Drives the MultiplayerSelect scene through HostSession text commands: call invokes a
 * MultiplayerSelectDirector method; click and type act on widgets; wait and frames advance time;
 * room lists a server room; drop cuts the connection; and show prints a subtree of panels, labels
 * and checkboxes. Each test compares that printed text, saved PlayerPrefs values and
 * PhotonNetwork's server and room with the expected lobby state. A room line gives name, map,
 * mode, max players, players and an optional version: "room Alpha FreeRun6_1 tStronghold 6 2"
 * shows "2/6".
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Issue 4's jobs, each through MultiplayerSelect as the host builds it, driven by the host's commands.</summary>
    public class LobbyTests : HostTest
    {
        /// <summary>
        /// Prefix of the host command that calls a MultiplayerSelectDirector method; the method
        /// name and any argument follow it.
        /// </summary>
        const string Msd = "call MultiplayerSelectDirector ";

        /// <summary>The online lobby: the room list shown, connected (the first frame connected).</summary>
        HostSession Lobby()
        {
            HostSession s = Start("MultiplayerSelect");
            Run(s, Msd + "ToSubScene WorldWide");
            return s;
        }

        /// <summary>The room names of the rows, in row order.</summary>
        static string Rows(HostSession s)
        {
            // Keeps the show lines that hold a Room label and takes the text between their first
            // pair of quotes, so a table with no rows gives an empty string.
            return string.Join(",", s.Run("show Table(Rooms)").Split('\n').Where(l => l.Contains("Label(Room) ")).Select(l => l.Split('"')[1]));
        }

        [Fact]
        public void ChoiceShowsEachRootAndBackLoadsMainMenu()
        {
            HostSession s = Start("MultiplayerSelect");
            // The local root shows the Wi-Fi map preview, starting at FreeRun3, and leaves the
            // choice panel inactive.
            Assert.Equal("Panel(Local)\n  Texture(LWFMap) texture FreeRun3", Run(s, Msd + "ToSubScene Local", "show Panel(Local)"));
            Assert.Equal("Panel(Choice) (inactive)", s.Run("show Panel(Choice)"));
            Assert.Contains("Panel(RoomChoice)", Run(s, Msd + "ToSubScene WorldWide", "show"));
            Assert.Contains("Panel(RoomList)", s.Run("show"));

            // ChoiceBack shows the loading panel first; MainMenu loads only after the 0.2-second
            // wait.
            Assert.Contains("Label(Loading) \"Loading...\"", Run(s, Msd + "ChoiceBack", "show Panel(Loading)"));
            Run(s, "wait 0.2");
            AssertLoaded("MainMenu");
        }

        [Fact]
        public void ConnectingRetriesEveryThreeSecondsThenRowsShowTheRooms()
        {
            HostSession s = Lobby();
            Run(s, "drop");
            // After the drop the label reads Connecting... at 2.5 seconds and is blank by 3
            // seconds.
            Assert.Equal("Label(Connecting) \"Connecting...\"", Run(s, "wait 2.5", "show Label(Connecting)"));
            Assert.Equal("Label(Connecting) \"\"", Run(s, "wait 0.5", "show Label(Connecting)"));

            // A listed room becomes a row only once the list refreshes, which 34 frames cover; the
            // row shows 2 of 6 players and the map's display name and sprite.
            Run(s, "room Alpha FreeRun6_1 tStronghold 6 2", "frames 34");
            Assert.Equal("Table(Rooms)\n  Room(Clone)\n    Label(Map) \"Dusty\"\n    Label(Room) \"Alpha\"\n    Label(Players) \"2/6\"\n" +
                "    Sprite(Map) sprite map_4\n    Sprite(Mode) sprite ModeLogoStronghold", s.Run("show Table(Rooms)"));
        }

        [Fact]
        public void RoomListKeepsThisVersionListedSizesFreeSlotsAndTheSearch()
        {
            HostSession s = Lobby();
            // Old is another version, Big asks for 13 players and Full has 4 of 4, so only Alpha
            // and Beta get rows.
            Run(s, "room Alpha FreeRun8_1 tTeamDeathMatch 6 1", "room Beta FreeRun6_1 tStronghold 8 1", "room Old FreeRun3_1 0 4 1 v2.3",
                "room Big FreeRun3_1 0 13 1", "room Full FreeRun3_1 0 4 4", "frames 34");
            Assert.Equal("Alpha,Beta", Rows(s));

            // DESERT is in neither room name, and strong matches Beta's tStronghold mode, so the
            // search covers map and mode too and ignores case; between searches the box is cleared
            // and two frames pass so the rows return first.
            Run(s, "type Label(Search) DESERT");
            Assert.Equal("Alpha", Rows(s));
            Run(s, "type Label(Search) \"\"", "frames 2", "type Label(Search) strong");
            Assert.Equal("Beta", Rows(s));
            Run(s, "type Label(Search) \"\"", "frames 2", "type Label(Search) bet");
            Assert.Equal("Beta", Rows(s));

            // Rows that no longer pass leave one a frame.
            Run(s, "type Label(Search) \"\"", "frames 2");
            // Rows that come back after a search go after the rows that stayed, so Beta now comes
            // before Alpha.
            Assert.Equal("Beta,Alpha", Rows(s));
            // zzz passes no row: Beta is gone in the frame of typing and Alpha only in the next.
            Run(s, "type Label(Search) zzz");
            Assert.Equal("Alpha", Rows(s));
            Run(s, "frames 1");
            Assert.Equal("", Rows(s));
        }

        [Fact]
        public void RegionBoxSwitchesServerClearsRowsAndIsSaved()
        {
            HostSession s = Lobby();
            // Clicking EU clears the rows, reconnects to the EU address, saves the region as 2
            // under CurServerTagSaved and leaves only EU checked.
            Run(s, "room Alpha FreeRun3_1 0 4 1", "frames 34", "click Checkbox(EU)");
            Assert.Equal("", Rows(s));
            Assert.Equal("Label(Connecting) \"Connecting...\"", s.Run("show Label(Connecting)"));
            Assert.Equal("app-eu-east.exitgamescloud.com", PhotonNetwork.PhotonServerSettings.ServerAddress);
            Assert.Equal(2, PlayerPrefs.GetInt("CurServerTagSaved"));
            Assert.Equal("MultiplayerSelectDirector\n  Checkbox(Default) unchecked\n  Checkbox(US) unchecked\n  Checkbox(EU) checked\n" +
                "  Checkbox(ASIA) unchecked\n  Checkbox(JP) unchecked", s.Run("show MultiplayerSelectDirector"));
        }

        [Fact]
        public void RegionIsKeptAcrossARestart()
        {
            // After Restart the saved JP choice is read back: JP is checked, Default unchecked,
            // and the JP server address is set before any click.
            Run(Start("MultiplayerSelect"), "click Checkbox(JP)");
            Restart();
            HostSession s = Start("MultiplayerSelect");
            Assert.Contains("Checkbox(JP) checked", s.Run("show MultiplayerSelectDirector"));
            Assert.Contains("Checkbox(Default) unchecked", s.Run("show MultiplayerSelectDirector"));
            Assert.Equal("app-jp.exitgamescloud.com", PhotonNetwork.PhotonServerSettings.ServerAddress);
        }

        [Fact]
        public void CreateRoomWithMapModeSizeAndNameThenLoadItsMap()
        {
            HostSession s = Lobby();
            // While dropped, the create panel does not open; 3 seconds later it does, and
            // ToWWPreMap from FreeRun3_1 wraps to FreeRun12_1, the map the room is created on.
            Assert.DoesNotContain("Panel(RoomCreate)", Run(s, "drop", Msd + "ToSubSceneInWorldWide RoomCreate", "show Panel(WorldWide)"));
            Run(s, "wait 3", Msd + "ToSubSceneInWorldWide RoomCreate", Msd + "ToWWPreMap", "click Checkbox(Stronghold)");
            // Five adds stop at 12 and eleven subtracts stop at 2, the two bounds; one more add
            // makes 3, which is saved at once.
            Assert.Equal("Label(MaxPlayers) \"Max Players: 12\"", Run(s, Enumerable.Repeat(Msd + "WWMaxPlayersAdd", 5).Append("show Label(MaxPlayers)").ToArray()));
            Assert.Equal("Label(MaxPlayers) \"Max Players: 2\"", Run(s, Enumerable.Repeat(Msd + "WWMaxPlayersSub", 11).Append("show Label(MaxPlayers)").ToArray()));
            Run(s, Msd + "WWMaxPlayersAdd");
            Assert.Equal(3, PlayerPrefs.GetInt("MyRoomNumberSetting"));
            // Underscores are dropped from the room name, and an empty entry keeps the last name.
            Assert.Equal("Label(RoomName) \"MyRoom\"", Run(s, "type Label(RoomName) My_Room", "show Label(RoomName)"));
            Assert.Equal("Label(RoomName) \"MyRoom\"", Run(s, "type Label(RoomName) \"\"", "show Label(RoomName)"));

            Run(s, Msd + "WWCreateRoomNStart");
            AssertLoaded("FreeRun12_1");
            Room room = PhotonNetwork.room;
            // The room carries the chosen name, size and map, this build's version v2.4, and mode
            // 1 for Stronghold.
            Assert.Equal("MyRoom 3 FreeRun12_1 v2.4 1", room.name + " " + room.maxPlayers + " " + room.customProperties["map"] + " " +
                room.customProperties["version"] + " " + room.customProperties["mode"]);
        }

        [Fact]
        public void CreateRoomReportsATakenNameAndATimeout()
        {
            HostSession s = Lobby();
            // A room named Taken is listed while the create panel is open, so creating under that
            // name is refused with a message; the room choice returns 3 seconds later.
            Run(s, Msd + "ToSubSceneInWorldWide RoomCreate", "type Label(RoomName) Taken", "room Taken FreeRun3_1 0 4 1", Msd + "WWCreateRoomNStart");
            Assert.Contains("Label(Loading) \"Room Name Already Exist!\"", s.Run("show Panel(Loading)"));
            Assert.Contains("Panel(RoomChoice)", Run(s, "wait 3", "show Panel(WorldWide)"));

            // The connection drops with the create panel open: the request gets no answer.
            Run(s, Msd + "ToSubSceneInWorldWide RoomCreate", "drop", Msd + "WWCreateRoomNStart", "wait 14.9");
            // The unanswered request waits 15 seconds: at 14.9 it still shows Loading..., at 15.0
            // the timeout message, and 3 seconds later the room choice again.
            Assert.Equal("Label(Loading) \"Loading...\"", s.Run("show Label(Loading)"));
            Assert.Equal("Label(Loading) \"Connection timeout...\"", Run(s, "wait 0.1", "show Label(Loading)"));
            Assert.Contains("Panel(RoomChoice)", Run(s, "wait 3", "show Panel(WorldWide)"));
        }

        [Fact]
        public void ModeBoxesFollowTheMapAndStrongholdFallsBack()
        {
            HostSession s = Lobby();
            Run(s, Msd + "ToSubSceneInWorldWide RoomCreate");
            string boxes = "  Checkbox(TeamDeathMatch) unchecked\n  Checkbox(KillingCompetition) checked\n";
            // FreeRun3_1 offers no Stronghold box, so Killing Competition is checked.
            Assert.Contains(boxes, s.Run("show Panel(RoomCreate)"));    // FreeRun3_1: no Stronghold
            Run(s, Msd + "ToWWNextMap", Msd + "ToWWNextMap", Msd + "ToWWNextMap", "click Checkbox(Stronghold)");
            Assert.Contains("  Checkbox(TeamDeathMatch) unchecked\n  Checkbox(Stronghold) checked\n  Checkbox(KillingCompetition) unchecked\n",
                s.Run("show Panel(RoomCreate)"));    // FreeRun6_1
            Run(s, Msd + "ToWWPreMap");
            // Stepping back to a map without Stronghold sets the mode back to Killing Competition,
            // stored as mode 2.
            Assert.Contains(boxes, s.Run("show Panel(RoomCreate)"));    // FreeRun5_1: back to Killing Competition
            Run(s, Msd + "WWCreateRoomNStart");
            Assert.Equal("FreeRun5_1 2", PhotonNetwork.room.customProperties["map"] + " " + PhotonNetwork.room.customProperties["mode"]);
        }

        [Fact]
        public void ClickingARowJoinsItsRoomAndAFailedJoinSaysFull()
        {
            HostSession s = Lobby();
            // The row is built while the room has 1 of 4 players; it then fills to 4 of 4 before
            // the click, so the join fails.
            Run(s, "room Filled FreeRun4_1 0 4 1", "frames 34", "room Filled FreeRun4_1 0 4 4", "click Room(Clone)");
            Assert.Contains("Label(Loading) \"Selected Room Is Full!\"", s.Run("show Panel(Loading)"));
            Assert.Contains("Panel(RoomChoice)", Run(s, "wait 3", "show Panel(WorldWide)"));
            // The map picked for a new room is still the preview's, not the full room's.
            Assert.Equal("FreeRun3_1", GameObject.Find("MultiplayerSelectDirector").GetComponent<MultiplayerSelectDirector>().mCurWWMapSelect);

            // Clicking the row of a room with free slots joins it and loads that room's own map.
            Run(s, "room Open FreeRun8_1 0 4 1", "frames 34", "click Room(Clone)");
            AssertLoaded("FreeRun8_1");
            Assert.Equal("Open", PhotonNetwork.room.name);
        }

        [Fact]
        public void QuickStartJoinsAnOpenRoomOfThisVersionOrTips()
        {
            HostSession s = Lobby();
            // With no rooms the tip shows for 3 seconds and is cleared at the 3.0 mark.
            Assert.Equal("Label(JoinTips) \"<Tips: No room created...>\"", Run(s, Msd + "WWJoinRoomNQuickStart", "wait 2.9", "show Label(JoinTips)"));
            Assert.Equal("Label(JoinTips) \"\"", Run(s, "wait 0.1", "show Label(JoinTips)"));
            // The full room and the v2.3 room are both passed over, which gives the all-full tip.
            Run(s, "room Full FreeRun3_1 0 4 4", "room Old FreeRun4_1 0 4 1 v2.3", Msd + "WWJoinRoomNQuickStart");
            Assert.Equal("Label(JoinTips) \"<Tips: All rooms are full...>\"", s.Run("show Label(JoinTips)"));

            // 11 of 12 still has a slot, so quick start joins it and loads FreeRun9_1.
            Run(s, "room Open FreeRun9_1 0 12 11", Msd + "WWJoinRoomNQuickStart");
            AssertLoaded("FreeRun9_1");
            Assert.Equal("Open", PhotonNetwork.room.name);
        }

        [Fact]
        public void LocalWiFiCyclesFiveMapsAndStartsTheChosenOne()
        {
            HostSession s = Start("MultiplayerSelect");
            // Two steps back and one forward leave a net step back from FreeRun3, which wraps to
            // FreeRun7; LWFStart loads it within the 0.5-second wait.
            Run(s, Msd + "ToSubScene Local", Msd + "ToLWFPreMap", Msd + "ToLWFPreMap", Msd + "ToLWFNextMap", Msd + "LWFStart");
            Assert.Contains("Label(Loading) \"Loading...\"", s.Run("show Panel(Loading)"));
            Run(s, "wait 0.5");
            AssertLoaded("FreeRun7");
        }

        [Fact]
        public void NicknameDropsUnderscoresAndIsSavedForTheMatch()
        {
            HostSession s = Start("MultiplayerSelect");
            // The underscore is dropped, and the cleaned name is saved under
            // LocalMultiplayerNickName for the match.
            Assert.Equal("Label(NickName) \"CopKiller\"", Run(s, "type Label(NickName) Cop_Killer", "show Label(NickName)"));
            Assert.Equal("CopKiller", PlayerPrefs.GetString("LocalMultiplayerNickName", null));
        }
    }
}
