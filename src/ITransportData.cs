/*
 * Per-transport lookups by ID for text, images, prices, level, capacity and fuel figures, plus the
 * equipped and last viewed IDs, the ID lists, and boolean checks.
 */
using UnityEngine;
using System.Collections.Generic;

public interface ITransportData
{
	string GetTitle (string transportID);
	Sprite GetIcon (string transportID);
	Sprite GetImage (string transportID);
	int GetMoney (string transportID);
	int GetVimers (string transportID);
	int GetSell (string transportID);
	int GetLevel (string transportID);
	int GetCapacity (string transportID);
	float GetConsumption (string transportID);
	float GetRefuel (string transportID);
	string GetTransportID ();
	string GetLastViewedID ();
	List<string> GetTransportIDs ();
	List<string> GetAllTransportIDs ();
	/// <summary>
	/// Boolean checks per ID, named for level, money, vimers, default, owned, equipped, unlocked
	/// and new.
	/// </summary>
	bool CheckLevel (string transportID);
	bool CheckMoney (string transportID);
	bool CheckVimers (string transportID);
	bool CheckDefault (string transportID);
	bool CheckOwned (string transportID);
	bool CheckEquip (string transportID);
	bool CheckUnlock (string transportID);
	/// <summary>
	/// HasNew takes no ID, unlike CheckNew, which tests a single transport.
	/// </summary>
	bool HasNew ();
	bool CheckNew (string transportID);
}
