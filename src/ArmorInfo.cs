/*
 * Read-only record of one armor entry, copied field by field from a JSON node. ConfigController
 * builds one for each element of its armors array and keys it by ID.
 */
using SimpleJSON;

public class ArmorInfo
{
	private string id;
	private string title;
	private string icon;
	private int level;
	private int money;
	private int vimers;
	private int sell;
	private int durability;
	private int health;
	private int armor;
	private int damageEffect;
	private int durabilityEffect;
	private int healthEffect;
	private int moneyEffect;
	
	/// <summary>
	/// There are no setters, so the object stays exactly as loaded. ID is the key ConfigController
	/// uses, so when two entries share an ID only the later one stays in its dictionary.
	/// </summary>
	public ArmorInfo(JSONNode json)
	{
		id = json["id"].Value;
		title = json["title"].Value;
		icon = json["icon"].Value;
		level = json["level"].AsInt;
		money = json["money"].AsInt;
		vimers = json["vimers"].AsInt;
		sell = json["sell"].AsInt;
		durability = json["durability"].AsInt;
		health = json["health"].AsInt;
		armor = json["armor"].AsInt;
		// The four effect values are stored as read; nothing here links them to the Armor,
		// Durability, Health or Money values.
		damageEffect = json["damageEffect"].AsInt;
		durabilityEffect = json["durabilityEffect"].AsInt;
		healthEffect = json["healthEffect"].AsInt;
		moneyEffect = json["moneyEffect"].AsInt;
	}
	
	public string ID
	{
		get { return id; }
	}
	public string Title
	{
		get { return title; }
	}
	public string Icon
	{
		get { return icon; }
	}
	public int Level
	{
		get { return level; }
	}
	public int Money
	{
		get { return money; }
	}
	public int Vimers
	{
		get { return vimers; }
	}
	public int Sell
	{
		get { return sell; }
	}
	public int Durability
	{
		get { return durability; }
	}
	public int Health
	{
		get { return health; }
	}
	public int Armor
	{
		get { return armor; }
	}
	public int DamageEffect
	{
		get { return damageEffect; }
	}
	public int DurabilityEffect
	{
		get { return durabilityEffect; }
	}
	public int HealthEffect
	{
		get { return healthEffect; }
	}
	public int MoneyEffect
	{
		get { return moneyEffect; }
	}
}
