/// <summary>
/// Reads revive settings from JSON: money and vimers amounts, health and durability values, and a
/// limit, all integers fixed at construction.
/// </summary>
public class ReviveInfo
{
	private int money;
	private int vimers;
	private int health;
	private int durability;
	private int limit;

	public ReviveInfo (SimpleJSON.JSONNode json)
	{
		money = json["money"].AsInt;
		vimers = json["vimers"].AsInt;
		health = json["health"].AsInt;
		durability = json["durability"].AsInt;
		// limit is stored as read; nothing here counts uses against it.
		limit = json["limit"].AsInt;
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

	public int Health
	{
		get 
		{
			return health;
		}
	}

	public int Durability
	{
		get 
		{
			return durability;
		}
	}

	public int Limit
	{
		get 
		{
			return limit;
		}
	}
}
