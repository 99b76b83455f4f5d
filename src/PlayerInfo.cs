/// <summary>
/// Reads player values from a SimpleJSON node: twenty integers covering resources, stats, effect
/// bonuses and upgrade levels, plus six strings named for a default helmet, weapon, armor,
/// transport, location and mission. Every value is copied once in the constructor and only getters
/// follow, so the object is fixed after construction.
/// </summary>
public class PlayerInfo
{
    private int money;
    private int vimers;
	private int	fuel;
	private int keys;
	/// <summary>
	/// exp and level are read independently; the constructor does not derive one from the other.
	/// </summary>
	private int	exp;
	private int level;
	private int skull;
	private int health;
	private int armor;
	private int damage;
	private int durability;
	private int penetration;
	private int	rate;
	/// <summary>
	/// Effect values are stored as plain integers next to the base stats, without being applied to
	/// them.
	/// </summary>
	private int	damageEffect;
	private int durabilityEffect;
	private int healthEffect;
	private int moneyEffect;
	/// <summary>
	/// These three level fields sit apart from level above; nothing here ties them to it or to the
	/// base health, armor and damage.
	/// </summary>
	private int healthLevel;
	private int armorLevel;
	private int damageLevel;
	/// <summary>
	/// The default strings are stored raw; nothing here checks that they match any helmet, weapon,
	/// location or mission entry.
	/// </summary>
	private string defaultHelmet;
	private string defaultWeapon;
	private string defaultArmor;
	private string defaultTransport;
	private string defaultLocation;
	private string defaultMission;

    /// <summary>
    /// Each key is read once, with no presence or range check. The JSON keys match the field names
    /// exactly, so renaming a key in the data requires the same change here.
    /// </summary>
    public PlayerInfo(SimpleJSON.JSONNode json)
    {
        money = json["money"].AsInt;
		vimers = json["vimers"].AsInt;
		fuel = json["fuel"].AsInt;
		keys = json["keys"].AsInt;
		exp = json["exp"].AsInt;
		level = json["level"].AsInt;
		skull = json["skull"].AsInt;
		health = json["health"].AsInt;
		armor = json["armor"].AsInt;
		damage = json["damage"].AsInt;
		durability = json["durability"].AsInt;
		penetration = json["penetration"].AsInt;
		rate = json["rate"].AsInt;
		damageEffect = json["damageEffect"].AsInt;
		durabilityEffect = json["durabilityEffect"].AsInt;
		healthEffect = json["healthEffect"].AsInt;
		moneyEffect = json["moneyEffect"].AsInt;
		healthLevel = json["healthLevel"].AsInt;
		armorLevel = json["armorLevel"].AsInt;
		damageLevel = json["damageLevel"].AsInt;
		defaultHelmet = json["defaultHelmet"].Value;
		defaultWeapon = json["defaultWeapon"].Value;
		defaultArmor = json["defaultArmor"].Value;
		defaultTransport = json["defaultTransport"].Value;
		defaultLocation = json["defaultLocation"].Value;
		defaultMission = json["defaultMission"].Value;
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

	public int Fuel
	{
		get 
		{
			return fuel;
		}
	}

	public int Keys
	{
		get 
		{
			return keys;
		}
	}

	public int Exp
	{
		get 
		{
			return exp;
		}
	}

	public int Level
	{
		get 
		{
			return level;
		}
	}

	public int Skull
	{
		get 
		{
			return skull;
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

	public int Damage
	{
		get 
		{
			return damage;
		}
	}

	public int Durability
	{
		get 
		{
			return durability;
		}
	}

	public int Penetration
	{
		get 
		{
			return penetration;
		}
	}

	public int Rate
	{
		get 
		{
			return rate;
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

	public int HealthLevel
	{
		get 
		{
			return healthLevel;
		}
	}

	public int ArmorLevel
	{
		get 
		{
			return armorLevel;
		}
	}

	public int DamageLevel
	{
		get 
		{
			return damageLevel;
		}
	}

	public string DefaultHelmet
	{
		get 
		{
			return defaultHelmet;
		}
	}

	public string DefaultWeapon
	{
		get 
		{
			return defaultWeapon;
		}
	}

	public string DefaultArmor
	{
		get 
		{
			return defaultArmor;
		}
	}

	public string DefaultTransport
	{
		get 
		{
			return defaultTransport;
		}
	}

	public string DefaultLocation
	{
		get 
		{
			return defaultLocation;
		}
	}

	public string DefaultMission
	{
		get 
		{
			return defaultMission;
		}
	}
}
