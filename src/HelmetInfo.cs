/// <summary>
/// Reads one helmet entry from a SimpleJSON node into read-only fields: three strings and eleven
/// integers, each taken from the key of the same name. Every value is copied once in the
/// constructor and only getters follow, so an instance never changes after it is built.
/// </summary>
public class HelmetInfo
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
	/// No key is checked for presence or range; whatever Value or AsInt yields for a missing or
	/// malformed key is stored as is.
	/// </summary>
	public HelmetInfo (SimpleJSON.JSONNode json)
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
		// The four effect values are kept as separate integers beside the base stats; nothing here
		// combines them.
		damageEffect = json["damageEffect"].AsInt;
		durabilityEffect = json["durabilityEffect"].AsInt;
		healthEffect = json["healthEffect"].AsInt;
		moneyEffect = json["moneyEffect"].AsInt;
	}

	public string ID
	{
		get 
		{
			return id;
		}
	}

	public string Title
	{
		get 
		{
			return title;
		}
	}

	public string Icon
	{
		get 
		{
			return icon;
		}
	}

	public int Level
	{
		get 
		{
			return level;
		}
	}

	public int Money
	{
		get 
		{
			return money;
		}
	}

	public int Vimers
	{
		get 
		{
			return vimers;
		}
	}

	public int Sell
	{
		get 
		{
			return sell;
		}
	}

	public int Durability
	{
		get 
		{
			return durability;
		}
	}

	public int Health
	{
		get 
		{
			return health;
		}
	}

	public int Armor
	{
		get 
		{
			return armor;
		}
	}

	public int DamageEffect
	{
		get 
		{
			return damageEffect;
		}
	}

	public int DurabilityEffect
	{
		get 
		{
			return durabilityEffect;
		}
	}

	public int HealthEffect
	{
		get 
		{
			return healthEffect;
		}
	}

	public int MoneyEffect
	{
		get 
		{
			return moneyEffect;
		}
	}
}
