using System.Collections.Generic;

/// <summary>
/// Reads one item definition from a SimpleJSON node and indexes its events array by each event's
/// ID, so GetEvent can look them up.
/// </summary>
public class ItemInfo
{
	private System.Collections.Generic.Dictionary<string, EventInfo> events;

	private int id;
	private string type;
	private string icon;
	private int removeMin;
	private int removePercent;

	public ItemInfo (SimpleJSON.JSONNode json)
	{
		id = json["id"].AsInt;
		type = json["type"].Value;
		icon = json["icon"].Value;
		removeMin = json["removeMin"].AsInt;
		removePercent = json["removePercent"].AsInt;

		LoadEvents(json);
	}

	public int ID 
	{
		get 
		{
			return id;
		}
	}

	public string Icon 
	{
		get 
		{
			return icon;
		}
	}

	public string Type 
	{
		get 
		{
			return type;
		}
	}

	public int RemoveMin 
	{
		get 
		{
			return removeMin;
		}
	}

	public int RemovePercent 
	{
		get 
		{
			return removePercent;
		}
	}

	private void LoadEvents (SimpleJSON.JSONNode json)
	{
		events = new System.Collections.Generic.Dictionary<string, EventInfo> ();

		SimpleJSON.JSONArray jsnEvents = json["events"].AsArray;

		foreach (SimpleJSON.JSONNode jsnEvent in jsnEvents)
		{
			EventInfo eventInfo = new EventInfo (jsnEvent);
			
			// Indexer assignment is used rather than Add, so a later event with a repeated ID
			// replaces the earlier one instead of throwing.
			events [eventInfo.ID] = eventInfo;
		}
	}

	public EventInfo GetEvent (string eventID)
	{
		if (events.ContainsKey (eventID))
		{
			return events [eventID];
		}

		// An unknown ID yields a new default EventInfo on each call rather than null, so callers
		// need no null check but get a fresh object every time.
		return new EventInfo ();
	}
}
