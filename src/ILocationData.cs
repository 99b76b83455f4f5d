/*
 * Location queries keyed by a location ID string: title, map string, icon, dialog and background
 * sprites, current, total and required skulls, and unlock and skull checks, plus the current ID
 * and two ID lists.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ILocationData
{
    string GetTitle(string locationID);
    string GetMap(string locationID);
    Sprite GetIcon(string locationID);
    int GetCurrentSkull(string locationID);
    int GetTotalSkull(string locationID);
    int GetRequireSkull(string locationID);
    Sprite GetDialog(string locationID);
    Sprite GetBackground(string locationID);
    string GetLocationID();
    List<string> GetLocationIDs();
    List<string> GetAllLocationIDs();
    bool CheckUnlock(string locationID);
    bool CheckSkull(string locationID);
}
