/*
 * Reward and effect data for one event, either read from JSON or created empty. The JSON
 * constructor copies the scalar values, then turns the "turn" and "items" objects into
 * string-to-int dictionaries. The parameterless constructor gives a neutral event with zero
 * numbers, empty strings and empty dictionaries, and EnemyInfo.GetEvent returns such an event for
 * an unknown ID.
 */
using SimpleJSON;
using System.Collections.Generic;

public class EventInfo
{
	private string id;
	private int exp;
	private int money;
	private int vimers;
	private int fuel;
	private int key;
	private int chest;
	
	private int limit;
	
	private int health;
	private int durability;
	private int damage;
	
	private bool destruct;
	private string explosion;
	
	private int create;
	private int remove;
	
	private Dictionary<string, int> turn;
	private Dictionary<string, int> items;

	/// <summary>
	/// fuel, key, chest, limit and destruct are not set here and keep the language defaults of 0
	/// and false, so every field of the empty event is zero, false or empty.
	/// </summary>
	public EventInfo()
	{
		id = string.Empty;
		exp = 0;
		money = 0;
		vimers = 0;
		health = 0;
		durability = 0;
		damage = 0;
		explosion = string.Empty;
		create = 0;
		remove = 0;
		turn = new Dictionary<string, int>();
		items = new Dictionary<string, int>();
	}

	public EventInfo(JSONNode json)
	{
		id = json["id"].Value;
		exp = json["exp"].AsInt;
		money = json["money"].AsInt;
		vimers = json["vimers"].AsInt;
		fuel = json["fuel"].AsInt;
		key = json["key"].AsInt;
		chest = json["chest"].AsInt;
		limit = json["limit"].AsInt;
		health = json["health"].AsInt;
		durability = json["durability"].AsInt;
		damage = json["damage"].AsInt;
		destruct = json["destruct"].AsBool;
		explosion = json["explosion"].Value;
		create = json["create"].AsInt;
		remove = json["remove"].AsInt;
		LoadTurn(json);
		LoadItems(json);
	}

	public string ID
	{
		get { return id; }
	}
	public int Exp
	{
		get { return exp; }
	}
	public int Money
	{
		get { return money; }
	}
	public int Vimers
	{
		get { return vimers; }
	}
	public int Fuel
	{
		get { return fuel; }
	}
	public int Key
	{
		get { return key; }
	}
	public int Chest
	{
		get { return chest; }
	}
	
	public int Limit
	{
		get { return limit; }
	}
	
	public int Health
	{
		get { return health; }
	}
	public int Durability
	{
		get { return durability; }
	}
	public int Damage
	{
		get { return damage; }
	}

	public bool Destruct
	{
		get { return destruct; }
	}
	public string Explosion
	{
		get { return explosion; }
	}
	public int Create
	{
		get { return create; }
	}
	public int Remove
	{
		get { return remove; }
	}

	/// <summary>
	/// Returns the stored dictionary itself, so a caller's changes affect this event.
	/// </summary>
	public Dictionary<string, int> Turns
	{
		get { return turn; }
	}
	public Dictionary<string, int> Items
	{
		get { return items; }
	}

	/// <summary>
	/// Each property of the "turn" object becomes one entry, with its value read by AsInt. For
	/// example, {"turn": {"a": 2, "b": 3}} yields two entries: a maps to 2 and b to 3.
	/// </summary>
	private void LoadTurn(JSONNode json)
	{
		turn = new Dictionary<string, int>();
		JSONClass array = json["turn"].AsObject;
		foreach (KeyValuePair<string, SimpleJSON.JSONNode> pair in array)
		{
			turn[pair.Key] = pair.Value.AsInt;
		}
	}

	private void LoadItems(JSONNode json)
	{
		items = new Dictionary<string, int>();
		JSONClass array = json["items"].AsObject;
		foreach (KeyValuePair<string, SimpleJSON.JSONNode> pair in array)
		{
			items[pair.Key] = pair.Value.AsInt;
		}
	}
}
