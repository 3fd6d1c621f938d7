// Stand-in for Prime31's Game Center plug-in (a device service, not rebuilt): showing a leaderboard is logged.
using UnityEngine;

public enum GameCenterLeaderboardTimeScope
{
    Today,
    Week,
    AllTime
}

public static class GameCenterBinding
{
    public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
    {
        Debug.Log("GameCenter: showing leaderboard (" + timeScope + ")");
    }
}
