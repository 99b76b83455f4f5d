using UnityEngine;

/// <summary>
/// Holds leaderboard IDs per platform; each is passed to its platform's service.
/// </summary>
[System.Serializable]
public class GameCenterScriptableData : ScriptableObject
{
    public string LeaderboardIDIos;
    public string LeaderboardIDAndroid;
}
