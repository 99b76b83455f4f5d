/*
 * Builds an enemy entry from one JSON element. Scalar stats are copied directly, the events array
 * becomes a dictionary keyed by event ID, and the skins array becomes a string array. GetEvent
 * later looks up these events and falls back to an empty default EventInfo, so it never returns
 * null.
 */
using SimpleJSON;
using System.Collections.Generic;

public class EnemyInfo
{
	private string id;
	private string title;
	private string file;
	private string type;
	private int health;
	private int armor;
	private int durability;
	private int damage;
	private int rate;
	private int penetration;
	private int delay;
	private string[] skins;
	private Dictionary<string, EventInfo> events;

	public EnemyInfo(JSONNode json)
	{
		id = json["id"].Value;
		title = json["title"].Value;
		file = json["file"].Value;
		type = json["type"].Value;
		health = json["health"].AsInt;
		armor = json["armor"].AsInt;
		durability = json["durability"].AsInt;
		damage = json["damage"].AsInt;
		rate = json["rate"].AsInt;
		penetration = json["penetration"].AsInt;
		delay = json["delay"].AsInt;
		LoadEvents(json);
		LoadSkins(json);
	}

	public string ID
	{
		get { return id; }
	}
	public string Title
	{
		get { return title; }
	}
	/// <summary>
	/// Returns the value read from the "file" key.
	/// </summary>
	public string Path
	{
		get { return file; }
	}
	public string Type
	{
		get { return type; }
	}
	public int Health
	{
		get { return health; }
	}
	public int Armor
	{
		get { return armor; }
	}
	public int Durability
	{
		get { return durability; }
	}
	public int Damage
	{
		get { return damage; }
	}
	public int Rate
	{
		get { return rate; }
	}
	public int Penetration
	{
		get { return penetration; }
	}
	public int Delay
	{
		get { return delay; }
	}
	public string[] Skins
	{
		get { return skins; }
	}

	private void LoadEvents(JSONNode json)
	{
		events = new Dictionary<string, EventInfo>();
		JSONArray array = json["events"].AsArray;
		// A later event with the same ID overwrites an earlier one.
		foreach (JSONNode eventJson in array)
		{
			EventInfo eventInfo = new EventInfo(eventJson);
			events[eventInfo.ID] = eventInfo;
		}
	}

	private void LoadSkins(JSONNode json)
	{
		JSONArray array = json["skins"].AsArray;
		int count = array.Count;
		skins = new string[count];
		// Skins keep their JSON order, and an empty array gives a zero-length array.
		for(int i = 0 ; i < count ; ++i)
		{
			skins[i] = array[i].Value;
		}
	}

	public EventInfo GetEvent(string eventID)
	{
		if(events.ContainsKey(eventID))
		{
			return events[eventID];
		}
		// Each miss builds a new EventInfo, so a caller can change it without affecting stored
		// events.
		return new EventInfo();
	}
}
