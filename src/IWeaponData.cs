/*
 * Per-weapon lookups by ID for title, icon, prices, level, combat stats and effect amounts, plus
 * the equipped and last viewed IDs, the ID lists, and boolean checks.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IWeaponData
{
	string GetTitle (string weaponID);
	Sprite GetIcon (string weaponID);
	int GetMoney (string weaponID);
	int GetVimers (string weaponID);
	int GetSell (string weaponID);
	int GetLevel (string weaponID);
	int GetDamage (string weaponID);
	int GetRate (string weaponID);
	int GetPenetration (string weaponID);
	/// <summary>
	/// Each weapon has four effect values, for damage, health, durability and money.
	/// </summary>
	int GetDamageEffect (string weaponID);
	int GetHealthEffect (string weaponID);
	int GetDurabilityEffect (string weaponID);
	int GetMoneyEffect (string weaponID);
	string GetWeaponID ();
	string GetLastViewedID ();
	List<string> GetWeaponIDs ();
	List<string> GetAllWeaponIDs ();
	/// <summary>
	/// These checks match the transport checks except that there is no unlock check.
	/// </summary>
	bool CheckLevel (string weaponID);
	bool CheckMoney (string weaponID);
	bool CheckVimers (string weaponID);
	bool CheckDefault (string weaponID);
	bool CheckOwned (string weaponID);
	bool CheckEquip (string weaponID);
	bool HasNew ();
	bool CheckNew (string weaponID);
}
