/*
 * Serializable asset holding the environment key, collect and engage URLs, and a developer key
 * used for analytics.
 */
using UnityEngine;

[System.Serializable]
public class StatisticsScriptableData : ScriptableObject
{
    public string DeltaDNAEnvKey;
    public string DeltaDNACollectURL;
    public string DeltaDNAEngageURL;
    public string AppsflyerDevKey;
}
