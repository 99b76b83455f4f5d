/*
 * Read-only helmet queries, mostly keyed by a helmet ID string: title, icon, money and vimers
 * prices, sell value, level, stats and effects, plus checks on ownership, equip, level, funds,
 * default and new state.
 */
using System.Collections.Generic;

using UnityEngine;

public interface IHelmetData
{
    string GetTitle(string helmetID);
    Sprite GetIcon(string helmetID);

    int GetMoney(string helmetID);
    int GetVimers(string helmetID);
    int GetSell(string helmetID);

    int GetLevel(string helmetID);
    int GetHealth(string helmetID);
    int GetArmor(string helmetID);
    int GetDurability(string helmetID);
    int GetHealthEffect(string helmetID);
    int GetDurabilityEffect(string helmetID);
    int GetDamageEffect(string helmetID);
    int GetMoneyEffect(string helmetID);

    string GetHelmetID();
    /// <summary>
    /// This is the counterpart of IArmorData.GetLastViewedID, named GetLastViewedHelmetID here.
    /// </summary>
    string GetLastViewedHelmetID();
    List<string> GetHelmetIDs();
    List<string> GetAllHelmetIDs();

    bool CheckOwned(string helmetID);
    bool CheckEquip(string helmetID);
    bool CheckLevel(string helmetID);
    bool CheckMoney(string helmetID);
    bool CheckVimers(string helmetID);
    bool CheckDefault(string helmetID);
    bool HasNew();
    bool CheckNew(string helmetID);
}
