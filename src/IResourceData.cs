/*
 * Read access to player resources: current values with matching Last values, boost amounts and
 * checks, per-level earnings, experience range, items, turns, prize and reward.
 */
using System.Collections.Generic;

public interface IResourceData
{
	int GetHealth ();
	int GetDurability ();
	int GetDamage ();
	int GetMoney ();
	int GetVimers ();
	int GetFuel ();
	int GetChest ();
	/// <summary>
	/// Each current getter from health through chest has a Last counterpart here.
	/// </summary>
	int GetLastHealth ();
	int GetLastDurability ();
	int GetLastDamage ();
	int GetLastMoney ();
	int GetLastVimers ();
	int GetLastFuel ();
	int GetLastChest ();
	int GetHealthBoost ();
	int GetDurabilityBoost ();
	int GetDamageBoost ();
	int GetSlowerBoost ();
	int GetLevelMoney ();
	int GetLevelVimers ();
	int GetLevelPoints ();
	string GetPrizeType ();
	int GetPrizeCount ();
	bool CheckHealthBoost ();
	bool CheckDurabilityBoost ();
	bool CheckDamageBoost ();
	bool CheckSlowerBoost ();
	/// <summary>
	/// The minimum and maximum experience are paired with the current experience value below.
	/// </summary>
	int GetMinExp ();
	int GetMaxExp ();
	int GetExp ();
	int GetSkull ();
	/// <summary>
	/// Items and turns can be read as a name list, as a name-to-count dictionary, or as one count
	/// by name.
	/// </summary>
	List<string> GetItems ();
	Dictionary<string, int> GetItemDictionary ();
	int GetItem (string item);
	Dictionary<string, int> GetLastItemDictionary ();
	int GetLastItem (string item);
	List<string> GetTurns ();
	Dictionary<string, int> GetTurnDictionary ();
	int GetTurn (string item);
	KeyValuePair <string, int> GetReward ();
}
