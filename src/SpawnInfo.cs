using System.Collections.Generic;

/// <summary>
/// Reads a spawn entry from JSON into a weighted list of item IDs and an array of specials. It
/// picks an item ID from the first special whose condition holds, or otherwise from the weighted
/// list.
/// </summary>
public class SpawnInfo
{
	private int id;
	private SpecialInfo[] specials;
	private ChanceList<int> items;

	public SpawnInfo (SimpleJSON.JSONNode json)
	{
		id = json["id"].AsInt;

		LoadItems (json);

		LoadSpecials (json);
	}
	
	public int ID
	{
		get
		{
			return id;
		}
	}

	private void LoadItems (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONArray jsnItems = json["items"].AsArray;

		int count = jsnItems.Count;

		items = new ChanceList<int> ();

		for (int i = 0; i < count; ++i)
		{
			SimpleJSON.JSONNode jsnItem = jsnItems [i];

			int  itemID = jsnItem ["id"].AsInt;
		    float chance = jsnItem ["chance"].AsFloat;

			// Each item ID is added with its chance exactly as read; the values are not normalized
			// here.
			items.Add (itemID, chance);
		}
	}

	private void LoadSpecials (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONArray jsnSpecials = json["special"].AsArray;

		int count = jsnSpecials.Count;

		specials = new SpecialInfo [count];

		for (int i = 0; i < count; ++i)
		{
			SimpleJSON.JSONNode jsnSpecial = jsnSpecials[i];

			specials [i] = new SpecialInfo (jsnSpecial);
		}
	}

	public int GetItemID ()
	{
		return items.Get ();
	}

	public int GetItemID (Dictionary<string, int> items)
	{
		// Specials are checked in JSON order and the first passing one wins; a special with a null
		// condition is skipped. Here items is the parameter, which shadows the field that
		// GetItemID() uses.
		foreach (SpecialInfo specialInfo in specials)
		{
			ICondition condition = specialInfo.Condition;
	
			bool checkResult = condition != null && condition.Check (items);

			if (checkResult)
			{
				return specialInfo.ID;
			}
		}

		return GetItemID ();
	}
}
