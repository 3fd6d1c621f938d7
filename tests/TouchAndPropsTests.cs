/*
 * Drives the match scenes through host commands and checks the results on scene objects,
 * PlayerPrefs and the captured log. Touch look tests trace pixel moves into degrees at 0.1 degree
 * per pixel times the sensitivity. The remaining tests cover the finger follower, tap and
 * long-press triggers, timed prop spawns in the online match, leaving a match, and CNRLobby. Each
 * test starts its own session, and the base class resets the engine between tests.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 10's jobs in the match scenes: touch look, finger moves, tap and long press, props,
    /// leaving a match, CNRLobby. Local matches are loaded by name, the online one entered from the lobby.
    /// </summary>
    public class TouchAndPropsTests : HostTest
    {
        /// <summary>
        /// Finds an object by name or path. A missing object fails the test at .transform.
        /// </summary>
        static Transform T(string path)
        {
            return GameObject.Find(path).transform;
        }

        /// <summary>Receives what the triggers send to their object.</summary>
        class Receiver : MonoBehaviour
        {
            public int Taps, Presses;
            void OnTap() { Taps++; }
            void OnLongPress() { Presses++; }
        }

        [Fact]
        public void ATouchMovingLowRightTurnsTheBodyAndTiltsTheLookAndTwoTouchesAddUp()
        {
            HostSession s = Start("FreeRun3");
            // Left of 35% of the width: no turn.
            Run(s, "touch 100 300 Moved", "touch 200 300 Moved");
            // Both touches are in the left part, so neither moves the body.
            Assert.Equal(0f, T("ExampleCharacter").localEulerAngles.y, 2);

            // 50 px right and 60 px up at the first sensitivity 3.2: 16 and 19.2 degrees.
            Run(s, "touch 600 300 Moved", "touch 650 360 Moved");
            Assert.Equal(16f, T("ExampleCharacter").localEulerAngles.y, 2);
            // An upward drag tilts x negative, which shows as 360 minus the angle.
            Assert.Equal(360f - 19.2f, T("LookObject").localEulerAngles.x, 2);

            // Two fingers, 10 px and 20 px right: (10 + 20) * 0.1 * 3.2 = 9.6 more.
            Run(s, "frames 1", "touch 600 300 Moved 700 300 Moved", "touch 610 300 Moved 720 300 Moved");
            // The 16 degrees from before plus 9.6 gives 25.6.
            Assert.Equal(25.6f, T("ExampleCharacter").localEulerAngles.y, 2);
        }

        [Fact]
        public void InTheHorizontalModeADragTurnsFromItsFourthFrame()
        {
            HostSession s = Start("FreeRun3");
            GameObject.Find("ExampleCharacter").GetComponent<Sliderotate>().axes = Sliderotate.RotationAxes.MouseX;
            // The first three Moved events of this drag turn nothing, even though the second and
            // third move 10 px each.
            Run(s, "touch 600 300 Moved", "touch 610 300 Moved", "touch 620 300 Moved");
            Assert.Equal(0f, T("ExampleCharacter").localEulerAngles.y, 2);
            // 30 px right at the first sensitivity 3.2: 9.6 degrees.
            Run(s, "touch 650 300 Moved");
            Assert.Equal(9.6f, T("ExampleCharacter").localEulerAngles.y, 2);
        }

        [Fact]
        public void TheLookTiltStopsAt35Degrees()
        {
            HostSession s = Start("FreeRun3");
            Run(s, "touch 600 100 Moved", "touch 600 300 Moved");
            Assert.Equal(360f - 35f, T("LookObject").localEulerAngles.x, 2);
            // The tilt kept is 35, not 64: 10 px down gives 35 - 3.2.
            Run(s, "touch 600 290 Moved");
            Assert.Equal(360f - 31.8f, T("LookObject").localEulerAngles.x, 2);
            // 290 px down would be 35 - 92.8 = -57.8, which is clamped to -35 and reads as 35.
            Run(s, "touch 600 0 Moved");
            Assert.Equal(35f, T("LookObject").localEulerAngles.x, 2);
        }

        [Fact]
        public void TheSliderSensitivityIsSavedAndKeptAcrossARestart()
        {
            HostSession s = Start("FreeRun3");
            Run(s, "call ExampleCharacter OnSliderChange 0.5");
            // A slider value of 0.5 is stored as sensitivity 4.
            Assert.Contains("Sensitivity = 4", s.Run("prefs"));

            // Restart keeps DataPath, so the saved prefs survive while the scene state is rebuilt.
            Restart();
            s = Start("FreeRun4");
            Run(s, "touch 600 300 Moved", "touch 650 300 Moved");
            // 50 px at the saved sensitivity 4 gives 50 * 0.1 * 4 = 20 degrees in another scene.
            Assert.Equal(20f, T("ExampleCharacter").localEulerAngles.y, 2);
        }

        [Fact]
        public void AFingerDownMovesTheFollowerUntilItIsDisabled()
        {
            HostSession s = Start("FreeRun3");
            Transform follower = T("MoveToFinger"), cam = Camera.main.transform;
            float depth = Mathf.Abs(follower.position.z - cam.position.z);
            Run(s, "finger 612 484");
            Assert.Equal(cam.position.x + 1f, follower.position.x, 3);
            Assert.Equal(cam.position.y + 1f, follower.position.y, 3);
            // The follower moves only in x and y relative to the camera and keeps its distance
            // along z.
            Assert.Equal(depth, Mathf.Abs(follower.position.z - cam.position.z), 3);

            Vector3 at = follower.position;
            follower.gameObject.SetActive(false);
            // With the follower inactive, the command still succeeds but nothing moves.
            Assert.Equal("ok", s.Run("finger 100 100"));
            Assert.Equal(at, follower.position);
        }

        [Fact]
        public void ATapOfItsCountAndALongPressAreRaisedAndSentAnotherCountIsRefused()
        {
            HostSession s = Start("FreeRun3");
            GameObject go = GameObject.Find("TBTriggers");
            TBTap tap = go.GetComponent<TBTap>();
            TBLongPress press = go.GetComponent<TBLongPress>();
            Receiver receiver = go.AddComponent<Receiver>();
            int taps = 0, presses = 0;
            // The C# events and the messages to Receiver are counted separately, so each path must
            // fire exactly once.
            tap.OnTap += t => taps++;
            press.OnLongPress += p => presses++;

            Run(s, "tap TBTriggers 2");
            Assert.Equal(0, taps + receiver.Taps);
            // A refused tap leaves FingerPos at its default.
            Assert.Equal(Vector2.zero, tap.FingerPos);

            Run(s, "tap TBTriggers");
            Assert.Equal(1, taps);
            Assert.Equal(1, receiver.Taps);
            Assert.NotEqual(Vector2.zero, tap.FingerPos);

            Run(s, "longpress TBTriggers");
            Assert.Equal(1, presses);
            Assert.Equal(1, receiver.Presses);
            Assert.NotEqual(Vector2.zero, press.FingerPos);
        }

        [Fact]
        public void InTheOnlineMatchAPropBulletAppearsEvery15sAtAPointTurnsAndGoes30sLater()
        {
            HostSession s = Start("MultiplayerSelect");
            // Creating a room from the lobby loads the online scene within the next frames.
            Run(s, "frames 2", "call MultiplayerSelectDirector WWCreateRoomNStart", "frames 3");
            Assert.Equal("FreeRun3_1", Application.loadedLevelName);
            Assert.Null(GameObject.Find("CNRLobby"));
            // The four fixed spawn points are read before any prop exists.
            Vector3[] points = Enumerable.Range(1, 4).Select(i => T("PropBullet/" + i + "/PropBulletPosition").position).ToArray();

            Run(s, "wait 14.5");
            Assert.Null(GameObject.Find("PropBulletItem(Clone)"));
            Run(s, "wait 1");
            GameObject prop = GameObject.Find("PropBulletItem(Clone)");
            Assert.Contains(prop.transform.position, points);
            float y = prop.transform.eulerAngles.y;
            Run(s, "wait 1");
            // The +360 and % 360 keep the rotation difference correct when the angle wraps past 0.
            Assert.Equal(190f, (prop.transform.eulerAngles.y - y + 360f) % 360f, 1);

            // 44 s have passed, so the first prop is just under 30 s old.
            Run(s, "wait 27.5");
            Assert.True(prop != null);
            Run(s, "wait 1");
            // Destroyed Unity objects compare equal to null, so == is used, not Assert.Null.
            Assert.True(prop == null);
            // The clones spawned at about 30 s and 45 s remain.
            Assert.Equal(2, Engine.SceneObjects.Count(o => o.name == "PropBulletItem(Clone)"));
        }

        [Fact]
        public void LeavingAMatchUnloadsTheClipsAndClearsTheMeshes()
        {
            HostSession s = Start("FreeRun3");
            Run(s, "call UIMenuDirectorExt MenuBtnPressed");
            AssertLoaded("MainMenu");
            Assert.Contains("Resources: unloaded AudioClip 'EnemyDieAudio'", Logged);
            Assert.Contains("Mesh 'NetPlayer' cleared", Logged);
            Assert.Contains("Resources: unloaded AnimationClip 'walkway'", Logged);
            // Leaving the match leaves no AnimationClip behind.
            Assert.Empty(Resources.FindObjectsOfTypeAll(typeof(AnimationClip)));
        }

        [Fact]
        public void CNRLobbyLogsItsRotationEachFrameAndItsButtonDoesNothing()
        {
            HostSession s = Start("FreeRun3");
            string before = s.Run("show Panel(Lobby)");
            // The lobby button answers but changes neither the panel nor the level.
            Assert.Equal("ok", s.Run("gui \"Local Server (6/10)\""));
            Assert.Equal(before, s.Run("show Panel(Lobby)"));
            Assert.Equal("FreeRun3", Application.loadedLevelName);
            string[] lines = Logged.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            // Each frame writes the rotation in two forms, one without its opening parenthesis.
            // The counts of two tie both forms to the frames run here.
            Assert.Equal(2, lines.Count(l => l == "(0.0, 0.0, 0.0, 1.0)"));
            Assert.Equal(2, lines.Count(l => l == "0.0, 0.0, 0.0, 1.0)"));
        }
    }
}
