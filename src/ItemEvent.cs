/// <summary>
/// Reads one item event from a SimpleJSON node: three float modifiers, two integers, a string, and
/// three ItemRegistry name-to-count maps built from nested objects. All parsing happens in the
/// constructor, after which the object only exposes getters.
/// </summary>
public class ItemEvent
{
	private float health;
	private float attack;
	private float defence;
	private int spawn;
	private int remove;
	private string explosion;
	private ItemRegistry give;
	private ItemRegistry giveMult;
	private ItemRegistry giveTurn;

	public ItemEvent (SimpleJSON.JSONNode json)
	{
		// The JSON key is heal, while the field and property are named health.
		health = json["heal"].AsFloat;
	    attack = json["attack"].AsFloat;
		defence = json["defence"].AsFloat;
		spawn = json["spawn"].AsInt;
		remove = json["remove"].AsInt;
		explosion = json["explosion"].Value;

		// Each loader reads its own sub-object (give, give_mult, give_turn) and wraps it in a
		// separate ItemRegistry, so the three maps never share entries.
		LoadGive (json);
		LoadGiveMult (json);
		LoadGiveTurn (json);
	}

	public float Health 
	{
		get
		{
			return health;
		}
	}

	public float Attack 
	{
		get
		{
			return attack;
		}
	}

	public float Defence 
	{
		get
		{
			return defence;
		}
	}

	public int Spawn
	{
		get
		{
			return spawn;
		}
	}

	public int Remove
	{
		get
		{
			return remove;
		}
	}

	public string Explode
	{
		get
		{
			return explosion;
		}
	}

	public ItemRegistry Give 
	{
		get 
		{
			return give;
		}
	}

	public ItemRegistry GiveMult 
	{
		get 
		{
			return giveMult;
		}
	}
		
	public ItemRegistry GiveTurn 
	{
		get 
		{
			return giveTurn;
		}
	}

	private void LoadGive (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONNode jsnGive = json["give"];

		give = new ItemRegistry (jsnGive);
	}

	private void LoadGiveMult (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONNode jsnGive = json["give_mult"];

		giveMult = new ItemRegistry (jsnGive);
	}

	private void LoadGiveTurn (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONNode jsnGive = json["give_turn"];

		giveTurn = new ItemRegistry (jsnGive);
	}
}
