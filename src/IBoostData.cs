/*
 * Boost queries keyed by a boost ID string: title, description, mask, icon, money and vimers
 * prices, value, ownership and funds checks, and the int from GetBoost, plus the current ID and
 * two ID lists.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IBoostData
{
    string GetTitle(string boostID);
    string GetDescription(string boostID);
    string GetMask(string boostID);
    Sprite GetIcon(string boostID);

    int GetMoney(string boostID);
    int GetVimers(string boostID);
    int GetValue(string boostID);

    string GetBoostID();
    List<string> GetBoostIDs();
    List<string> GetAllBoostIDs();

    bool CheckOwned(string boostID);
    bool CheckMoney(string boostID);
    bool CheckVimers(string boostID);

    int GetBoost(string boostID);
}
