/*
 * Mission queries, most keyed by a mission ID string: location, type, limit, fuel, text, sprites,
 * experience values, skulls, scores, pass prices, field grids, objectives and boosts, plus checks
 * on unlock, completion, last, fuel, skulls and pass costs.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IMissionData
{
    string GetMissionID();
    string GetLastMissionID();
    string GetLocationID(string missionID);
    /// <summary>
    /// Because GetType takes a string, it overloads object.GetType() instead of hiding it.
    /// </summary>
    string GetType(string missionID);
    int GetLimit(string missionID);
    int GetFuel(string missionID);
    string GetTitle(string missionID);
    string GetDescription(string missionID);
    Sprite GetIcon(string missionID);
    Sprite GetMarker(string missionID);

    float GetMultiplier(string missionID);
    int GetMinExp(string missionID);
    int GetMaxExp(string missionID);
    int[] GetSkullExp(string missionID);

    int GetSkull(string missionID);
    int GetTotalSkull();
    int GetScore(string missionID);
    int GetTotalScore();
    int GetRequireSkull(string missionID);

    int GetPassMoney(string missionID);
    int GetPassVimers(string missionID);

    /// <summary>
    /// Spawn and generate grids come back as int[,], the same type that IFieldCommand.SetSpawns and
    /// SetGenerate accept.
    /// </summary>
    int[,] GetSpawnIDs(string missionID);
    int[,] GetGenerateIDs(string missionID);

    int GetObjectiveCount(string missionID);
    /// <summary>
    /// Objectives are read by an int index given alongside the mission ID.
    /// </summary>
    int GetObjectiveTarget(string missionID, int index);
    Sprite GetObjectiveIcon(string missionID, int index);

    List<string> GetBoostIDs(string missionID);
    List<string> GetMissionIDs();
    List<string> GetAllMissionIDs();
    List<string> GetAllMissionIDs(string locationID);

    bool CheckUnlock(string missionID);
    bool CheckComplete(string missionID);
    bool CheckLast(string missionID);
    bool CheckFuel(string missionID);
    bool CheckSkull(string missionID);
    bool CheckPass(string missionID);
    bool CheckPassMoney(string missionID);
    bool CheckPassVimers(string missionID);
}
