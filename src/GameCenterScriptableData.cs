using UnityEngine;

/// <summary>
/// Holds leaderboard IDs per platform. The iOS one is passed to the iOS service.
/// </summary>
[System.Serializable]
public class GameCenterScriptableData : ScriptableObject
{
    public string LeaderboardIDIos;
    public string LeaderboardIDAndroid;
}
