/*
 * Read-only armor queries, nearly all keyed by an armor ID string: title and icon, prices in money
 * and vimers, sell value, level, stats and effects, and bool checks on level, funds, default,
 * ownership, equip and new state.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IArmorData
{
    string GetTitle(string armorID);
    Sprite GetIcon(string armorID);

    int GetMoney(string armorID);
    int GetVimers(string armorID);
    int GetSell(string armorID);

    int GetLevel(string armorID);
    int GetHealth(string armorID);
    int GetArmor(string armorID);
    int GetDurability(string armorID);
    int GetHealthEffect(string armorID);
    int GetDamageEffect(string armorID);
    int GetDurabilityEffect(string armorID);
    int GetMoneyEffect(string armorID);

    /// <summary>
    /// GetArmorID and GetLastViewedID take no ID and return one.
    /// </summary>
    string GetArmorID();
    string GetLastViewedID();

    List<string> GetArmorIDs();
    List<string> GetAllArmorIDs();

    bool CheckLevel(string armorID);
    bool CheckMoney(string armorID);
    bool CheckVimers(string armorID);
    bool CheckDefault(string armorID);
    bool CheckOwned(string armorID);
    bool CheckEquip(string armorID);
    bool HasNew();
    bool CheckNew(string armorID);
}
