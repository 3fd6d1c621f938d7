/*
 * Plays online matches against a server-side player simulated by the host. The room command lists
 * a room, rpc delivers a remote call as if from the server, leave, ping and drop change the
 * connection, and gui invokes the named GM controls. Join enters room R1 from the lobby the way a
 * user does. Bob builds the peer's PlayerInfo wire string from the fields a test varies, and
 * BobIsIn sends it twice so the peer's slot fills. Asserts read UI text, object transforms and
 * components, saved prefs, and the outbox of outgoing RPCs.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 5's jobs, each in an online match entered from the lobby (MultiplayerSelect) as a user
    /// does. Bob, the other player (id 1), is the server's: his state arrives by `rpc`.
    /// </summary>
    public class OnlineMatchTests : HostTest
    {
        /// <summary>Joins room R1 (FreeRun5_1, team deathmatch) where Bob is: this player gets id 2.</summary>
        HostSession Join()
        {
            HostSession s = Start("MultiplayerSelect");
            // Two frames let the room listing arrive before quick-join, and three more let
            // FreeRun5_1 load.
            Run(s, "room R1 FreeRun5_1 tTeamDeathMatch 4 1", "frames 2", "call MultiplayerSelectDirector WWJoinRoomNQuickStart", "frames 3");
            Assert.Equal("FreeRun5_1", Application.loadedLevelName);
            return s;
        }

        /// <summary>Bob's state (PlayerInfo's wire string) as his client sends it: in game, at pos.</summary>
        static string Bob(int team, string pos = "(5.0, 1.0, 5.0)", int status = 0, int weapon = 0, string gun = "(0.0, 0.0, 0.0, 1.0)")
        {
            // Weapon, status, position and gun rotation come first, then the peer id 1 and its
            // team. The remaining fields are fixed, which is why every test sees the peer at 3
            // kills and 1 death.
            return "rpc OtherPlayersInfoToLocationOnline \"100_" + weapon + "_" + status + "_" + pos + "_(0.0, 0.0, 0.0, 1.0)_" + gun
                + "_1_" + team + "_5_Bob_(0.0, 0.0, 0.0)_3_1_12.5_1_1_1_1_3_5\"";
        }

        /// <summary>Bob's first state adds him; the next ones (every 0.2 s) fill his slot.</summary>
        static void BobIsIn(HostSession s, int team)
        {
            Run(s, Bob(team), Bob(team), "frames 40");
        }

        static Vector3 Position(string name)
        {
            // GameObject.Find returns null for a missing object, so this throws unless the named
            // object exists.
            return GameObject.Find(name).transform.position;
        }

        [Fact]
        public void LobbyShowsTheRoomAndGoPutsANewPlayerInTheSmallerTeam()
        {
            HostSession s = Join();
            BobIsIn(s, 2);
            // With the peer in, the room shows two of its four places taken.
            Assert.Equal("WWServerConnectedNum \"R1 (2/4)\"", s.Run("show WWServerConnectedNum"));
            Assert.Equal("WWStartButton\n  Label(Go) \"Go\"", s.Run("show WWStartButton"));
            Assert.Equal("PlayerStatusLabel_11 \"Bob : Kill-3 | Dead-1\"", s.Run("show PlayerStatusLabel_11"));
            Assert.Equal("GameRoundTimeRest \"Time - 9 : 47\"", s.Run("show GameRoundTimeRest"));

            Run(s, "click WWRobberSelectButton");
            // The peer is already a robber, so joining robbers is refused and this player's team
            // stays Nil.
            Assert.Equal("Label(TeamChangeTips) \"Change team error: too many robbers!\"", s.Run("show Label(TeamChangeTips)"));
            Assert.Equal("Label(Team) \"-Nil-\"", s.Run("show Label(Team)"));

            Run(s, "click WWStartButton", "frames 1");
            // Go puts the new player on the smaller team, the cops, whose spawn is at z 20.
            Assert.Equal("Label(Team) \"-Cop-\"", s.Run("show Label(Team)"));
            Assert.Equal("Panel(Lobby) (inactive)", s.Run("show Panel(Lobby)"));
            Assert.Equal(20f, Position("ExampleCharacter").z);
        }

        [Fact]
        public void AloneInACreatedRoomGoMakesARobber()
        {
            HostSession s = Start("MultiplayerSelect");
            Run(s, "frames 2", "call MultiplayerSelectDirector WWCreateRoomNStart", "frames 3");
            Assert.Equal("FreeRun3_1", Application.loadedLevelName);
            // A created room loads FreeRun3_1 with eight places, and this player is its only
            // member.
            Assert.EndsWith(" (1/8)\"", s.Run("show WWServerConnectedNum"));

            Run(s, "click WWStartButton", "frames 1");
            Assert.Equal("Label(Team) \"-Robber-\"", s.Run("show Label(Team)"));
            // Alone in the room, Go makes a robber, spawning at z -20.
            Assert.Equal(-20f, Position("ExampleCharacter").z);
        }

        [Fact]
        public void StatesGoOutEveryFifthOfASecondAndBobsAvatarFollowsHim()
        {
            HostSession s = Join();
            // The first outbox read drains what Join queued, so the next read holds only the
            // states sent during the one-second wait.
            Run(s, "outbox", "wait 1");
            string[] sent = s.Run("outbox").Split('\n');
            // Five states in one second is one every 0.2 s.
            Assert.Equal(5, sent.Length);
            Assert.All(sent, line => Assert.StartsWith("RPC OtherPlayersInfoToLocationOnline Others \"100_0_0_(", line));
            // This player's own id 2 is followed by team 0, since no team has been picked yet.
            Assert.Contains("_2_0_5_New Player_", sent[0]);

            BobIsIn(s, 1);
            Assert.Contains("New Player(id-1) Connected!", s.Run("show ChatText"));
            Assert.Equal(1.233f, Position("CopNetPlayer(Clone)").y, 3);

            // Bob walks to x 8 with his MP5KA4 (weapon 4), aiming 30 degrees up.
            Run(s, Bob(1, "(8.0, 1.0, 5.0)", 1, 4, "(0.258819, 0.0, 0.0, 0.965926)"), "wait 1");
            NetPlayerController avatar = GameObject.Find("CopNetPlayer(Clone)").GetComponent<NetPlayerController>();
            // After a second the avatar has reached x 8. The 30-degree gun rotation reads back as
            // 330 on the avatar's gun, and status 1 in this state comes with the walk animation
            // playing.
            Assert.Equal(8f, avatar.transform.position.x, 2);
            Assert.Equal(330f, avatar.gunTransform.eulerAngles.x, 1);
            Assert.True(avatar.AnimationObject.animation.IsPlaying("walkway"));
            Assert.Equal(WeaponType.MP5KA4, avatar.mCurWeapon);
            // Dressed in his skin (3): the placeholder material named as GrowthManagerKit names it.
            Assert.Equal("SkinBody_3 (Instance)", avatar.transform.Find("GameObject/EnemyAnimation/1_2/trunk").renderer.material.name);

            Run(s, Bob(2), "frames 2");
            // A team change in the peer's state replaces the cop avatar with a robber one.
            Assert.Null(GameObject.Find("CopNetPlayer(Clone)"));
            Assert.NotNull(GameObject.Find("RobberNetPlayer(Clone)"));

            Run(s, "leave 1", "frames 2");
            // The server's leave for id 1 removes the avatar and posts a disconnect line to chat.
            Assert.Null(GameObject.Find("RobberNetPlayer(Clone)"));
            Assert.EndsWith("Bob Disconnected!\"", s.Run("show ChatText"));
        }

        [Fact]
        public void ChatGoesToTheOthersAndThePauseBoxesSwitchTeamChatAndSound()
        {
            HostSession s = Join();
            Run(s, "click WWStartButton", "call UIMenuDirectorExt ChatBtnPressed", "type Label(ChatInput) hello all", "outbox");
            Assert.Equal("ChatText \"\\nhello all\"", s.Run("show ChatText"));
            // A received line is appended after the local one, with a blank line between entries.
            Run(s, "rpc AddMessageOnline \"1@1@hi from Bob\"", "frames 1");
            Assert.Equal("ChatText \"\\nhello all\\n\\nhi from Bob\"", s.Run("show ChatText"));

            Run(s, "call UIMenuDirectorExt PauseBtnPressed", "click Checkbox(SendToTeam)", "click Checkbox(Sound)", "outbox");
            Assert.Equal("Checkbox(SendToTeam) checked", s.Run("show Checkbox(SendToTeam)"));
            Run(s, "type Label(ChatInput) robbers go left");
            // With the send-to-team box on, typed chat goes out as type 2, tagged with this
            // robber's team 2.
            Assert.Contains("RPC AddMessageOnline Others \"2@2@robbers go left\"", s.Run("outbox"));
            // Turning sound off moves the listener object to y 10000.
            Assert.Equal(10000f, GameObject.Find("ExampleCharacter/AudioListenerControl").transform.localPosition.y);
            Assert.Equal("Checkbox(Sound) unchecked", s.Run("show Checkbox(Sound)"));

            // The lines fade out after 256 frames.
            Run(s, "frames 256");
            Assert.Equal("ChatText \"\"", s.Run("show ChatText"));
        }

        [Fact]
        public void ChatFiltersSystemAllPlayersAndTeamOnlyMessages()
        {
            HostSession s = Join();
            Run(s, "click WWStartButton", "rpc AddMessageOnline \"0@1@Bob Kill Ann\"", "rpc AddMessageOnline \"1@1@to all\"",
                "rpc AddMessageOnline \"2@1@cops only\"", "rpc AddMessageOnline \"2@2@robbers only\"", "frames 4");
            // This player is a robber on team 2, so the team-only line for team 1 is not shown
            // while the other three are.
            Assert.Equal("ChatText \"\\nBob Kill Ann\\n\\nto all\\n\\nrobbers only\"", s.Run("show ChatText"));

            // The system box drops type 0 lines and the receive-team-only box drops type 1 lines.
            // The 256 frames clear the earlier lines first, so only the team message remains.
            Run(s, "call UIMenuDirectorExt PauseBtnPressed", "click Checkbox(SystemMsg)", "click Checkbox(ReceiveTeamOnly)", "frames 256",
                "rpc AddMessageOnline \"0@1@Bob Kill Ann\"", "rpc AddMessageOnline \"1@1@to all\"", "rpc AddMessageOnline \"2@2@robbers only\"", "frames 3");
            Assert.Equal("ChatText \"\\nrobbers only\"", s.Run("show ChatText"));
        }

        [Fact]
        public void ALongChatLineWrapsAtThirtyCharacters()
        {
            HostSession s = Join();
            Run(s, "rpc AddMessageOnline 1@1@abcdefghijklmnopqrstuvwxyz0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ!!!", "frames 1");
            // A 65-character line is cut into pieces of 30, 30 and 5 characters, each shown as its
            // own entry.
            Assert.Equal("ChatText \"\\nabcdefghijklmnopqrstuvwxyz0123\\n\\n456789ABCDEFGHIJKLMNOPQRSTUVWX\\n\\nYZ!!!\"", s.Run("show ChatText"));
        }

        [Fact]
        public void HudShowsHealthKillsTeamPingAndGrowthPopups()
        {
            HostSession s = Join();
            Run(s, "click WWStartButton", "wait 3");
            // Going in here without the peer's state makes this player a robber.
            Assert.Equal("Label(Team) \"-Robber-\"", s.Run("show Label(Team)"));
            Assert.Equal("Sprite(TeamLogo) sprite player", s.Run("show Sprite(TeamLogo)"));
            // Three seconds in, an unchanged connection shows the full ping sprite.
            Assert.Equal("Sprite(Ping) sprite ping_5", s.Run("show Sprite(Ping)"));

            // The pop-ups go on after their director is disabled and enabled again and an armor prompt (no pop-up) is queued.
            GameObject pops = GameObject.Find("UIPopMessageDirector");
            pops.SetActive(false);
            pops.SetActive(true);
            GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.ArmorBody, 1, string.Empty);

            // Bob hits this player for 40 (the body armor takes 6) and this player kills Bob with a headshot.
            Run(s, "rpc TransMessageToObject 2 ExampleCharacter PlayerDamageStrOnline 1@40 false",
                "rpc TransMessageToObject 2 ExampleCharacter AddOneKill 1@250 false", "wait 1.7");
            // The health label and the bar's fill agree on 76 of 100.
            Assert.Equal("Label(Blood) \" 76/100\"", s.Run("show Label(Blood)"));
            Assert.Equal("Sprite(Blood) sprite  fill 0.76", s.Run("show Sprite(Blood)"));
            Assert.Equal("Label(Kills) \" x 1\"", s.Run("show Label(Kills)"));
            // The headshot kill raises pop-ups in this order: experience, coins, then kill info.
            Assert.Matches("PopExp.*\n.*\"Exp \\+3\".*\n.*PopCoin.*\n.*\"\\+3\".*\n.*PopKillInfo.*\n.*\"Headshot!\"", s.Run("show PopMessages"));

            Run(s, "ping 250", "wait 2.2");
            // Ping of 250 ms lowers the sprite to ping_3, and a dropped connection shows ping_0.
            // Each change is visible 2.2 s later.
            Assert.Equal("Sprite(Ping) sprite ping_3", s.Run("show Sprite(Ping)"));
            Run(s, "drop", "wait 2.2");
            Assert.Equal("Sprite(Ping) sprite ping_0", s.Run("show Sprite(Ping)"));
        }

        [Fact]
        public void MediKitAndArmorChargeCoinsAndRefill()
        {
            HostSession s = Join();
            Run(s, "click WWStartButton", "rpc TransMessageToObject 2 ExampleCharacter PlayerDamageStrOnline 1@40 false");
            // The 40-point hit wears the armor bar down to 0.95.
            Assert.Equal("Sprite(ArmorDurability) sprite BodyArmorFg fill 0.95", s.Run("show Sprite(ArmorDurability)"));
            Run(s, "click \"Image Button(AddArmor)\"");
            Assert.Equal("AddArmorTip\n  Label(AddArmorTip) \" - 30\"", s.Run("show AddArmorTip"));
            // Buying armor shows the 30 cost and refills the bar, so its fill no longer appears.
            Assert.Equal("Sprite(ArmorDurability) sprite BodyArmorFg", s.Run("show Sprite(ArmorDurability)"));

            // The medikit opens after its 180 s cooldown, as the bar fills.
            Run(s, "wait 90");
            Assert.Equal("Image Button(MediKit) disabled", s.Run("show \"Image Button(MediKit)\""));
            // Halfway through the cooldown the button is still disabled and the cooldown bar is
            // half full.
            Assert.Contains("fill 0.5", s.Run("show Sprite(MediKitCooldown)"));
            Run(s, "wait 90", "click \"Image Button(MediKit)\"");
            Assert.Equal("MediKitTip\n  Label(MediKitTip) \" - 30\"", s.Run("show MediKitTip"));
            Assert.Equal("Label(Blood) \" 100/100\"", s.Run("show Label(Blood)"));
            // Once the cooldown ends, the medikit costs 30, restores full health, and the saved
            // coins read 970.
            Assert.Contains("Coins = 970", s.Run("prefs"));

            // The reset leaves 10 coins, too few for the medikit, so the tip reads Lack and health
            // stays at 76.
            Run(s, "rpc ReceiveGMReset 10@0@1@0", "rpc TransMessageToObject 2 ExampleCharacter PlayerDamageStrOnline 1@40 false", "wait 180", "click \"Image Button(MediKit)\"");
            Assert.Equal("MediKitTip\n  Label(MediKitTip) \"  Lack\"", s.Run("show MediKitTip"));
            Assert.Equal("Label(Blood) \" 76/100\"", s.Run("show Label(Blood)"));
        }

        [Fact]
        public void PauseResumeRestartMenuChatPanelAndLostConnection()
        {
            HostSession s = Join();
            Run(s, "click WWStartButton", "call UIMenuDirectorExt PauseBtnPressed", "wait 0.5");
            Assert.StartsWith("Panel(Pause)\n  Checkbox(SystemMsg)", s.Run("show Panel(Pause)"));
            Run(s, "call UIMenuDirectorExt ResumeBtnPressed", "wait 0.5");
            Assert.Equal("Panel(Pause) alpha 0", s.Run("show Panel(Pause)"));
            Run(s, "call UIMenuDirectorExt PauseBtnPressed", "call UIMenuDirectorExt RestartBtnPressed");
            // Restart removes the checkboxes from the pause panel.
            Assert.DoesNotContain("Checkbox", s.Run("show Panel(Pause)"));

            Run(s, "call UIMenuDirectorExt ChatBtnPressed");
            Assert.Equal("Panel(Chat)\n  Input(Chat)\n    Label(ChatInput) \"\"", s.Run("show Panel(Chat)"));
            Run(s, "call UIMenuDirectorExt ChatBtnPressed");
            // The chat button toggles the chat panel: the first press shows the input, the second
            // hides it.
            Assert.Equal("Panel(Chat)", s.Run("show Panel(Chat)"));

            // The connection is checked every 64 frames; the third failed check shows the panel.
            Run(s, "call UIMenuDirectorExt PauseBtnPressed", "drop", "frames 127");
            Assert.Equal("Panel(LostConnection)", s.Run("show Panel(LostConnection)"));
            Run(s, "frames 64");
            Assert.Equal("Panel(LostConnection)\n  Label(LostConnection) \"Lost connection to the server\"", s.Run("show Panel(LostConnection)"));
            Assert.DoesNotContain("Checkbox", s.Run("show Panel(Pause)"));

            Run(s, "call UIMenuDirectorExt MenuBtnPressed");
            // The menu button returns to MainMenu.
            AssertLoaded("MainMenu");
        }

        [Fact]
        public void GameMasterOfferAndResetGoOutAndApplyWhenReceived()
        {
            HostSession s = Join();
            Run(s, "outbox", "gui GM Offer", "gui GM Reset");
            // Offer and Reset each go to the other players with their values joined by @, and this
            // player's saved coins read 1010 afterwards.
            Assert.Equal("RPC ReceiveGMOffer Others \"10@0\"\nRPC ReceiveGMReset Others \"10@0@1@1\"",
                string.Join("\n", System.Array.FindAll(s.Run("outbox").Split('\n'), l => l.Contains("GM"))));
            Assert.Contains("Coins = 1010", s.Run("prefs"));

            Run(s, "rpc ReceiveGMOffer 100@5");
            string prefs = s.Run("prefs");
            // A received offer adds to the current totals: 100 more coins makes 1110, and 5 more
            // gems makes 15.
            Assert.Contains("Coins = 1110", prefs);
            Assert.Contains("Gems = 15", prefs);

            Run(s, "rpc ReceiveGMReset 500@20@3@7");
            prefs = s.Run("prefs");
            // A received reset overwrites coins, gems, experience and the worldwide kill count.
            Assert.Contains("Coins = 500", prefs);
            Assert.Contains("Gems = 20", prefs);
            Assert.Contains("CharacterExp = 60", prefs);
            Assert.Contains("WorldwideMultiplayerKill = 7", prefs);

            // The relay runs only the methods that the game relays.
            Run(s, "rpc TransMessageToObject 2 CNRMultiplayerManager ReceiveGMReset 5@0@1@0 false");
            // Sent through the relay, ReceiveGMReset is not run, so the coins stay at 500.
            Assert.Contains("Coins = 500", s.Run("prefs"));
        }
    }
}
