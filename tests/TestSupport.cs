using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Base of the tests that drive scenes through the host: each test gets a fresh device (an empty
    /// temp PERSISTENT_DATA_PATH, Engine.Reset()) and the Debug.Log lines written during it (Logged).
    /// At the end the scene is unloaded with its OnDisable/OnDestroy calls, so listeners of static
    /// events do not outlive their test.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "hosttest-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter log = new StringWriter();
        readonly TextWriter stderr = Console.Error;

        protected HostTest()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            Console.SetError(log);
            Engine.Reset();
            PhotonServer.Reset();
            GameKitSession.Reset();
        }

        /// <summary>What Debug.Log wrote since the test began.</summary>
        protected string Logged
        {
            get { return log.ToString(); }
        }

        /// <summary>A host session on scene, after its first frame (as `dotnet run --project host -- scene`).</summary>
        protected HostSession Start(string scene = "MainMenu")
        {
            return new HostSession(scene);
        }

        /// <summary>Runs each command line and returns the last answer.</summary>
        protected static string Run(HostSession session, params string[] commands)
        {
            string answer = null;
            foreach (string command in commands)
            {
                answer = session.Run(command);
            }
            return answer;
        }

        /// <summary>Quits and restarts the device: what PlayerPrefs saved stays.</summary>
        protected void Restart()
        {
            Unload();
            Engine.Reset();
        }

        /// <summary>The scene that Application.LoadLevel asked for is loaded, or logged as missing where it is not registered.</summary>
        protected void AssertLoaded(string scene)
        {
            if (Engine.HasScene(scene))
            {
                Assert.Equal(scene, Application.loadedLevelName);
            }
            else
            {
                Assert.Contains("Scene '" + scene + "' couldn't be loaded", Logged);
            }
        }

        static void Unload()
        {
            Scenes.RegisterAll();
            Engine.LoadLevelNow("LoadingToMenu");
        }

        public void Dispose()
        {
            Unload();
            Console.SetError(stderr);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
            if (Directory.Exists(DataPath))
            {
                Directory.Delete(DataPath, true);
            }
        }
    }
}
