using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene registry: the scenes that Application.LoadLevel can reach, in build order (index 0
    /// is MainMenu). Each builder is host/Scenes/&lt;Name&gt;Scene.cs; adding a scene is one Add line.
    /// </summary>
    public static class Scenes
    {
        public static void RegisterAll()
        {
            Add("MainMenu", MainMenuScene.Build);
            Add("LoadingToMenu", LoadingToMenuScene.Build);
            Add("StoreScene", StoreSceneScene.Build);
            Add("Profile", ProfileScene.Build);
            Add("MultiplayerSelect", MultiplayerSelectScene.Build);
            for (int n = 3; n <= 12; n++) Add("FreeRun" + n + "_1", MatchScene.Online);
            for (int n = 3; n <= 20; n++) Add("FreeRun" + n, MatchScene.Local);
        }

        /// <summary>Registers once, so sessions and tests may call RegisterAll again.</summary>
        static void Add(string name, Action build)
        {
            if (!Engine.HasScene(name))
            {
                Engine.RegisterScene(name, build);
            }
        }
    }
}
