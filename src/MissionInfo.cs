using System.Collections.Generic;

/// <summary>
/// Reads one mission definition from a SimpleJSON node. Scalar fields come straight from same-named
/// keys, while helper loaders build arrays, two integer grids, task and special objects, and a
/// single reward pair. The constructor runs every loader once and only getters follow. The array
/// properties return the stored arrays themselves, so a caller that writes into them changes this
/// mission's data.
/// </summary>
public class MissionInfo
{
	private string id;
	private string location;
	private string type;
	private string battle;
	private int	limit;
	private int	fuel;
	private string title;
	private string description;
	private string icon;
	private string marker;
	private float multiplier;
	private int minExp;
	private int maxExp;
	private int[] skullExp;
	private int requireSkull;
	private int passMoney;
	private int passVimers;
	private string[] boosts;
	private TaskInfo[] tasks;
	private string[] enemies;
	private int[,] generate;
	private int[,] spawns;
	private SpecialInfo[] specials;

	/// <summary>
	/// This holds one reward kind and its amount; see LoadReward for how the kind is chosen.
	/// </summary>
	private KeyValuePair<string, int> reward;

	public MissionInfo (SimpleJSON.JSONNode json)
	{
		id = json["id"].Value;
		title = json["title"].Value;
		description = json["description"].Value;
		type = json["type"].Value;
		battle = json["battle"].Value;
		location = json["location"].Value; 
		limit = json["limit"].AsInt;
		fuel = json["fuel"].AsInt;
		icon = json["icon"].Value;
		marker = json["marker"].Value;
		// multiplier is the only float among the scalar fields.
		multiplier = json["multiplier"].AsFloat;
		minExp = json["minExp"].AsInt;
		maxExp = json["maxExp"].AsInt;
		requireSkull = json["requireSkull"].AsInt;
		passMoney = json["passMoney"].AsInt;
		passVimers = json["passVimers"].AsInt;

		// Each loader reads only the JSON and fills its own field, so the order of these calls
		// does not affect the result.
		LoadSkullExp (json);
		LoadBoosts (json);
		LoadTasks (json);
		LoadEnemies (json);
		LoadSpecials (json);
		LoadSpawns (json);
		LoadGenerate (json);
		LoadReward (json);
	}

	public string ID
	{
		get 
		{
			return id;
		}
	}

	public string Location
	{
		get 
		{
			return location;
		}
	}

	public string Type
	{
		get 
		{
			return type;
		}
	}
		
	public string Battle
	{
		get 
		{
			return battle;
		}
	}

	public int Limit
	{
		get 
		{
			return limit;
		}
	}

	public int Fuel
	{
		get 
		{
			return fuel;
		}
	}

	public string Title
	{
		get 
		{
			return title;
		}
	}

	public string Description
	{
		get 
		{
			return description;
		}
	}

	public string Icon
	{
		get 
		{
			return icon;
		}
	}

	public string Marker
	{
		get 
		{
			return marker;
		}
	}

	public float Multiplier
	{
		get 
		{
			return multiplier;
		}
	}

	public int MinExp
	{
		get 
		{
			return minExp;
		}
	}

	public int MaxExp
	{
		get 
		{
			return maxExp;
		}
	}

	public int[] SkullExp	
	{
		get 
		{
			return skullExp;
		}
	}

	public int RequireSkull
	{
		get 
		{
			return requireSkull;
		}
	}

	public int PassMoney
	{
		get 
		{
			return passMoney;
		}
	}

	public int PassVimers
	{
		get 
		{
			return passVimers;
		}
	}

	public string[] Boosts
	{
		get 
		{
			return boosts;
		}
	}
		
	public TaskInfo[] Tasks
	{
		get 
		{
			return tasks;
		}
	}

	public string[] Enemies
	{
		get 
		{
			return enemies;
		}
	}
		
	public int[,] Generate
	{
		get 
		{
			return generate;
		}
	}

	public int[,] Spawns
	{
		get 
		{
			return spawns;
		}
	}

	public SpecialInfo[] Specials
	{
		get 
		{
			return specials;
		}
	}

	public KeyValuePair<string, int> Reward
	{
		get 
		{
			return reward;
		}
	}

	/// <summary>
	/// Picks the first reward kind with a positive amount, checking money, vimers, exp, key, fuel,
	/// then chest. For example, {"money": 0, "vimers": 5, "exp": 10} skips money because 0 is not
	/// positive and yields ("vimers", 5), ignoring exp.
	/// </summary>
	private void LoadReward (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONNode jsnReward = json["reward"];

		if ((jsnReward ["money"] != null) && (jsnReward["money"].AsInt > 0))
		{
			reward = new KeyValuePair<string, int>("money", jsnReward["money"].AsInt);

			return;
		}

		if ((jsnReward ["vimers"] != null) && (jsnReward["vimers"].AsInt > 0))
		{
			reward = new KeyValuePair<string, int>("vimers", jsnReward["vimers"].AsInt);

			return;
		}

		if ((jsnReward ["exp"] != null) && (jsnReward["exp"].AsInt > 0))
		{
			reward = new KeyValuePair<string, int>("exp", jsnReward["exp"].AsInt);

			return;
		}

		if ((jsnReward ["key"] != null) && (jsnReward["key"].AsInt > 0))
		{
			reward = new KeyValuePair<string, int>("key", jsnReward["key"].AsInt);

			return;
		}

		if ((jsnReward ["fuel"] != null) && (jsnReward["fuel"].AsInt > 0))
		{
			reward = new KeyValuePair<string, int>("fuel", jsnReward["fuel"].AsInt);

			return;
		}

		if ((jsnReward ["chest"] != null) && (jsnReward["chest"].AsInt > 0))
		{
			reward = new KeyValuePair<string, int>("chest", jsnReward["chest"].AsInt);

			return;
		}

		// When no kind is positive, the pair is left at its default: a null key and an amount of
		// 0.
		reward = new KeyValuePair<string, int>();
	}

	private void LoadSkullExp (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONArray jsnSkullExp = json["skullExp"].AsArray;

		// An empty skullExp array gives a zero-length array, with entries otherwise kept in JSON
		// order.
		int count = jsnSkullExp.Count;

		skullExp = new int [count];

		for (int i = 0; i < count; ++i)
		{
			skullExp [i] = jsnSkullExp [i].AsInt;
		}
	}

	private void LoadBoosts (SimpleJSON.JSONNode json )
	{
		SimpleJSON.JSONArray jsnBoosts = json["boosts"].AsArray;

		int count = jsnBoosts.Count;

		boosts = new string [count];

		for (int i = 0; i < count; ++i)
		{
			// Boost entries are kept as raw strings in JSON order; nothing here resolves them
			// against other config.
			boosts [i] = jsnBoosts [i].Value;
		}
	}

	private void LoadTasks (SimpleJSON.JSONNode json)
    {
		SimpleJSON.JSONArray jsnTasks = json["tasks"].AsArray;

		int count = jsnTasks.Count;

		tasks = new TaskInfo [count];

		for (int i = 0; i < count; ++i)
		{
			// Each task entry is parsed by TaskInfo, keeping the JSON order.
			tasks [i] = new TaskInfo (jsnTasks [i]);
		}
    }

	private void LoadEnemies (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONArray jsnEnemies = json ["enemies"].AsArray;

		int count = jsnEnemies.Count;

		enemies = new string [count];

		for (int i = 0; i < count; ++i)
		{
			enemies [i] = jsnEnemies [i].Value;
		}
	}

	private void LoadSpecials (SimpleJSON.JSONNode json)
	{
		// Specials are read from the key special, in the singular form.
		SimpleJSON.JSONArray jsnSpecials = json["special"].AsArray;

		int count = jsnSpecials.Count;

		specials = new SpecialInfo [count];

		for (int i = 0; i < count; ++i)
		{
			SimpleJSON.JSONNode jsnSpecial = jsnSpecials[i];

			specials [i] = new SpecialInfo (jsnSpecial);
		}
	}

	private void LoadSpawns (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONArray jsnGrid = json["spawns"].AsArray;

		int row = jsnGrid.Count;
		// The column count comes from the first row alone, so the grid needs at least one row and
		// every row must be at least that long; extra entries in longer rows are dropped.
		int column = jsnGrid [0].Count;

		spawns = new int [row, column];

		for (int r = 0; r < row; ++r)
		{
			SimpleJSON.JSONArray jsnItems = jsnGrid [r].AsArray;

			for (int c = 0; c < column; ++c)
			{
				// Cells are indexed [row, column], matching the JSON nesting of rows that hold
				// columns.
				spawns [r, c] = jsnItems [c].AsInt;
			}
		}
	}

	private void LoadGenerate (SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONArray jsnGenerate = json["generate"].AsArray;

		int row = jsnGenerate.Count;
		// This uses the same rectangular layout as the spawns grid, with the width taken from the
		// first row.
		int column = jsnGenerate [0].Count;

		generate = new int [row, column];

		for (int r = 0; r < row; ++r)
		{
			SimpleJSON.JSONArray jsnItems = jsnGenerate [r].AsArray;

			for (int c = 0; c < column; ++c)
			{
				generate [r, c] = jsnItems [c].AsInt;
			}
		}
	}
}
