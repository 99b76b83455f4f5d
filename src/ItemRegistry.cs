using System.Collections.Generic;

/// <summary>
/// Maps item names to integer counts, taken from the keys and values of a JSON object.
/// </summary>
public class ItemRegistry
{
	private Dictionary<string, int> registry;

	public ItemRegistry (SimpleJSON.JSONNode json)
	{
		registry = new Dictionary<string, int> ();

		SimpleJSON.JSONClass jsonEvents = json.AsObject;

		foreach (KeyValuePair<string, SimpleJSON.JSONNode> itemPair in jsonEvents)
		{
			registry[itemPair.Key] = itemPair.Value.AsInt;
		}
	}

	public string[] GetItems ()
	{
		int count = registry.Count;

		string[] items = new string [count];

		registry.Keys.CopyTo (items, 0);

		return items;
	}

	public int GetCount (string name)
	{
		// This uses the Dictionary indexer, so a name not in the registry throws
		// KeyNotFoundException; GetItems lists the valid names.
		return registry[name];
	}
}
