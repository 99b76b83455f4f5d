/*
 * Parses every game configuration string from ConfigurationProviderData into typed records, once,
 * in PostConstruct, and then serves them through Get methods. Each Load method parses one string,
 * takes one named node and fills one field. That field is a single object (field, player,
 * equipment, upgrade, ads, refuel), an array in file order (revives, chests, match patterns, tip
 * patterns, wows), or a dictionary keyed by the record's ID for the rest, with levels keyed by
 * Level and tutorials by position. No loader reads another loader's result, so
 * ConfigurationProviderData is their only shared input. No getter has data until PostConstruct has
 * run.
 */
using Assets.Source.ConfigController.Configs;
using Assets.Source.Configuration;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public sealed class ConfigController : IConfigData
{
	/// <summary>
	/// Each field below stays null until its Load method runs. A second run of that method replaces
	/// the field with a fresh object or collection instead of merging into it.
	/// </summary>
	private FieldInfo field;
	private PlayerInfo player;
	private UpgradeInfo upgrade;
	private EquipmentInfo equipment;
	/// <summary>
	/// Keyed by LevelInfo.Level, not by the entry's position in the JSON array.
	/// </summary>
	private Dictionary<int, LevelInfo> levels;
	private ChestInfo[] chests;
	private Dictionary<string, ArmorInfo> armors;
	private Dictionary<string, WeaponInfo> weapons;
	private Dictionary<string, HelmetInfo> helmets;
	private Dictionary<string, TransportInfo> transports;
	private Dictionary<string, LocationInfo> locations;
	private Dictionary<string, MissionInfo> missions;
	private Dictionary<string, BoostInfo> boosts;
	/// <summary>
	/// Keyed by the tutorial's position in the JSON array, counting from 0.
	/// </summary>
	private Dictionary<int, TutorialInfo> tutorials;
	private Dictionary<string, EnemyInfo>	enemies;
	private Dictionary<int, ItemInfo>	items;
	private Dictionary<int, SpawnInfo>	spawns;
	private Dictionary<string, SoundInfo> sounds;
	private Dictionary<string, MusicInfo> music;
	private MatchPatternInfo[] matchPatterns;
	private TipPatternInfo[] tipPatterns;
	private ReviveInfo[] revives;
	private WowInfo[] wows;
	private Dictionary<string, EffectInfo> effects;
	private Dictionary<string, PurchaseInfo> purchases;
	private AdsInfo adsInfo;
	private RefuelInfo refuelInfo;

	/// <summary>
	/// Must be set before PostConstruct runs, because every loader reads its JSON text from this
	/// object.
	/// </summary>
	[Inject]
	public IConfigurationProviderData ConfigurationProviderData { get; set; }

	/// <summary>
	/// Loads everything in one pass. An exception thrown in any loader stops all the loaders after
	/// it, so their fields stay null.
	/// </summary>
	[PostConstruct]
	public void PostConstruct()
	{
		// Revives, sounds and music load before the game configs. Since no loader depends on
		// another, this order only decides which fields are already filled if a later loader
		// throws.
		LoadRevives();
		LoadSounds();
		LoadMusic();

		// Game configs:
		LoadField();
		LoadPlayerInfo();
		LoadEquipment();
		LoadLevels();
		LoadUpgrade();
		LoadArmors();
		LoadWeapons();
		LoadHelmets();
		LoadTransports();
		LoadChests();
		LoadLocations();
		LoadMissions();
		LoadBoosts();
		LoadTutorials();
		LoadEnemies();
		LoadItems();
		LoadSpawns();
		LoadMatchPatterns();
		LoadTipPatterns();
		LoadWows();
		LoadEffects();
		LoadPurchases();
		LoadAdsInfo();
		LoadRefuelInfo();
	}

	private void LoadRevives()
	{
		// Revives stay in JSON order in an array, so the index GetRevive takes is the position in
		// this array.
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.ReviveConfiguration)["revives"].AsArray;
		int count = array.Count;
		revives = new ReviveInfo[count];
		for(int i = 0 ; i < count ; ++i)
		{
			ReviveInfo info = new ReviveInfo(array[i]);
			revives[i] = info;
		}
	}

	private void LoadSounds()
	{
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.SoundConfiguration)["sounds"].AsArray;
		int count = array.Count;
		sounds = new Dictionary<string, SoundInfo>();
		for(int i = 0 ; i < count ; ++i)
		{
			SoundInfo soundInfo = new SoundInfo(array[i]);
			// A later sound with the same ID replaces an earlier one; every dictionary loader
			// below overwrites by key in the same way.
			sounds[soundInfo.ID] = soundInfo;
		}
	}

	private void LoadMusic()
	{
		var array = JSONNode.Parse(ConfigurationProviderData.MusicConfiguration)["music"].AsArray;
		int count = array.Count;
		music = new Dictionary<string, MusicInfo>();
		for(int i = 0 ; i < count ; ++i)
		{
			MusicInfo musicInfo = new MusicInfo(array[i]);
			music[musicInfo.ID] = musicInfo;
		}
	}
	private void LoadField()
	{
		// Only the node under "field" is passed on; any other top-level keys in this string are
		// ignored.
		JSONNode json = JSONNode.Parse(ConfigurationProviderData.FieldConfiguration)["field"];
		field = new FieldInfo(json);
	}

	private void LoadPlayerInfo()
	{
		JSONNode json = JSONNode.Parse(ConfigurationProviderData.PlayerConfiguration)["player"];
		player = new PlayerInfo(json);
	}

	private void LoadEquipment()
	{
		JSONNode json = JSONNode.Parse(ConfigurationProviderData.EquipmentConfiguration)["equipment"];
		equipment = new EquipmentInfo(json);
	}

	private void LoadLevels()
	{
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.LevelConfiguration)["levels"].AsArray;
		int count = array.Count;
		levels = new Dictionary<int, LevelInfo>();
		for(int i = 0 ; i < count ; ++i)
		{
			LevelInfo levelInfo = new LevelInfo(array[i]);
			// Keying by Level means GetLevel(n) and ContainsLevel(n) use the level number from the
			// data. If two entries have the same number, only the later one is kept.
			levels[levelInfo.Level] = levelInfo;
		}
	}
	
	private void LoadUpgrade()
	{
		JSONNode json = JSONNode.Parse(ConfigurationProviderData.UpgradeConfiguration)["upgrades"];
		// The whole "upgrades" node goes to a single UpgradeInfo instead of being split into
		// entries.
		upgrade = new UpgradeInfo(json);
	}
	
	private void LoadArmors()
	{
		armors = new Dictionary<string, ArmorInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.ArmorConfiguration)["armors"].AsArray;
		foreach(JSONNode json in array)
		{
			ArmorInfo info = new ArmorInfo(json);
			armors[info.ID] = info;
		}
	}

	private void LoadWeapons()
	{
		weapons = new Dictionary<string, WeaponInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.WeaponConfiguration)["weapons"].AsArray;
		foreach (JSONNode json in array)
		{
			WeaponInfo info = new WeaponInfo(json);
			weapons[info.ID] = info;
		}
	}

	private void LoadHelmets()
	{
		helmets = new Dictionary<string, HelmetInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.HelmetConfiguration)["helmets"].AsArray;
		foreach (JSONNode json in array)
		{
			HelmetInfo info = new HelmetInfo(json);
			helmets[info.ID] = info;
		}
	}

	private void LoadTransports()
	{
		transports = new Dictionary<string, TransportInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.TransportConfiguration)["transports"].AsArray;
		foreach (JSONNode json in array)
		{
			TransportInfo info = new TransportInfo(json);
			transports[info.ID] = info;
		}
	}
	
	private void LoadChests()
	{
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.ChestConfiguration)["chests"].AsArray;
		int count = array.Count;
		chests = new ChestInfo[count];
		for(int i = 0 ; i < count ; ++i)
		{
			ChestInfo info = new ChestInfo(array[i]);
			chests[i] = info;
		}
	}
	
	private void LoadLocations()
	{
		locations = new Dictionary<string, LocationInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.LocationConfiguration)["locations"].AsArray;
		foreach (JSONNode json in array)
		{
			LocationInfo info = new LocationInfo(json);
			locations[info.ID] = info;
		}
	}
	
	private void LoadMissions()
	{
		missions = new Dictionary<string, MissionInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.MissionConfiguratiom)["missions"].AsArray;
		foreach (JSONNode json in array)
		{
			MissionInfo info = new MissionInfo(json);
			missions[info.ID] = info;
		}
	}
	
	private void LoadBoosts()
	{
		boosts = new Dictionary<string, BoostInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.BoostConfiguration)["boosts"].AsArray;
		foreach (JSONNode json in array)
		{
			BoostInfo info = new BoostInfo(json);
			boosts[info.ID] = info;
		}
	}
	
	private void LoadTutorials()
	{
		tutorials = new Dictionary<int, TutorialInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.TutorialConfiguration)["tutorials"].AsArray;
		
		// id counts from 0 and is both the dictionary key and the value passed to TutorialInfo.
		// For example, the third array element gets key 2, and GetTutorial(2) returns it.
		int id = 0;
		foreach (JSONNode json in array)
		{
			TutorialInfo info = new TutorialInfo(json, id);
			tutorials[id] = info;
			++id;
		}
	}
	
	private void LoadEnemies()
	{
		enemies = new Dictionary<string, EnemyInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.EnemyConfiguration)["enemies"].AsArray;
		foreach (JSONNode json in array)
		{
			EnemyInfo info = new EnemyInfo(json);
			enemies[info.ID] = info;
		}
	}

	private void LoadItems()
	{
		items = new Dictionary<int, ItemInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.ItemConfiguration)["items"].AsArray;
		foreach (JSONNode json in array)
		{
			ItemInfo info = new ItemInfo(json);
			// Items are keyed by an integer ID, unlike the string-keyed equipment dictionaries.
			items[info.ID] = info;
		}
	}
	
	private void LoadSpawns()
	{
		spawns = new Dictionary<int, SpawnInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.SpawnConfiguration)["spawns"].AsArray;
		foreach (JSONNode json in array)
		{
			SpawnInfo info = new SpawnInfo(json);
			spawns[info.ID] = info;
		}
	}
	
	private void LoadMatchPatterns()
	{
		// Match patterns and tip patterns both read a "patterns" key, each from its own
		// configuration string.
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.MatchPatternConfiguration)["patterns"].AsArray;
		int count = array.Count;
		matchPatterns = new MatchPatternInfo[count];
		for(int i = 0 ; i < count ; ++i)
		{
			matchPatterns[i] = new MatchPatternInfo(array[i]);
		}
	}
	
	private void LoadTipPatterns()
	{
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.TipPatternConfiguration)["patterns"].AsArray;
		int count = array.Count;
		tipPatterns = new TipPatternInfo[count];
		for(int i = 0 ; i < count ; ++i)
		{
			tipPatterns[i] = new TipPatternInfo(array[i]);
		}
	}

	private void LoadWows()
	{
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.WowConfiguration)["wows"].AsArray;
		int count = array.Count;
		wows = new WowInfo[count];
		for(int i = 0 ; i < count ; ++i)
		{
			wows[i] = new WowInfo(array[i]);
		}
	}

	private void LoadEffects()
	{
		effects = new Dictionary<string, EffectInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.EffectConfiguration)["effects"].AsArray;
		foreach (JSONNode json in array)
		{
			EffectInfo info = new EffectInfo(json);
			effects[info.ID] = info;
		}
	}

	private void LoadPurchases()
	{
		purchases = new Dictionary<string, PurchaseInfo>();
		JSONArray array = JSONNode.Parse(ConfigurationProviderData.PurchasesConfiguration)["purchases"].AsArray;
		foreach (JSONNode json in array)
		{
			PurchaseInfo info = new PurchaseInfo(json);
			purchases[info.ID] = info;
		}
	}

	private void LoadAdsInfo()
	{
		JSONNode json = JSONNode.Parse(ConfigurationProviderData.AdsConfiguration)["ads"];
		adsInfo = new AdsInfo(json);
	}

	private void LoadRefuelInfo()
	{
		JSONNode json = JSONNode.Parse(ConfigurationProviderData.RefuelConfiguration)["refuel"];
		refuelInfo = new RefuelInfo(json);
	}

	public FieldInfo GetField()
	{
		return field;
	}

	public PlayerInfo GetPlayer()
	{
		return player;
	}
	
	public EquipmentInfo GetEquipment()
	{
		return equipment;
	}

	/// <summary>
	/// Builds a new array from the dictionary's values on each call, so replacing or reordering its
	/// slots does not touch the stored levels. Its order follows dictionary enumeration, which is
	/// not guaranteed to follow level number or file order, so sort it if order matters.
	/// </summary>
	public LevelInfo[] GetLevels()
	{
		int count = levels.Count;
		LevelInfo[] levelsInArray = new LevelInfo[count];
		levels.Values.CopyTo(levelsInArray, 0);
		return levelsInArray;
	}

	public LevelInfo GetLevel(int level)
	{
		// Throws KeyNotFoundException for a level with no entry; call ContainsLevel first when the
		// number may be out of range.
		return levels[level];
	}

	public bool ContainsLevel(int level)
	{
		return levels.ContainsKey(level);
	}

	/// <summary>
	/// Copies into a new array in the same way as GetLevels; every plural getter that is backed by
	/// a dictionary works like this.
	/// </summary>
	public ArmorInfo[] GetArmors()
	{
		int count = armors.Count;
		ArmorInfo[] armorsInArray = new ArmorInfo[count];
		armors.Values.CopyTo(armorsInArray, 0);
		return armorsInArray;
	}

	public ArmorInfo GetArmor(string id)
	{
		// Throws KeyNotFoundException for an unknown ID, as every single-entry getter backed by a
		// dictionary does.
		return armors[id];
	}

	public WeaponInfo[] GetWeapons()
	{
		int count = weapons.Count;
		WeaponInfo[] armorsInArray = new WeaponInfo[count];
		weapons.Values.CopyTo(armorsInArray, 0);
		return armorsInArray;
	}
	
	public WeaponInfo GetWeapon(string id)
	{
		return weapons[id];
	}
	
	public HelmetInfo[] GetHelmets()
	{
		int count = helmets.Count;
		HelmetInfo[] armorsInArray = new HelmetInfo[count];
		helmets.Values.CopyTo(armorsInArray, 0);
		return armorsInArray;
	}
	
	public HelmetInfo GetHelmet(string id)
	{
		return helmets[id];
	}

	public TransportInfo[] GetTransports()
	{
		int count = transports.Count;
		TransportInfo[] armorsInArray = new TransportInfo[count];
		transports.Values.CopyTo(armorsInArray, 0);
		return armorsInArray;
	}
	
	public TransportInfo GetTransport(string id)
	{
		return transports[id];
	}
	
	/// <summary>
	/// Returns the stored array itself, not a copy, so a caller that writes into it changes what
	/// later callers see. GetRevives, GetMatchPatterns, GetTipPatterns and GetWows behave the same
	/// way.
	/// </summary>
	public ChestInfo[] GetChests()
	{
		return chests;
	}

	public ItemInfo[] GetItems()
	{
		int count = items.Count;
		ItemInfo[] itemsInArray = new ItemInfo[count];
		items.Values.CopyTo(itemsInArray, 0);
		return itemsInArray;
	}
	
	public ItemInfo GetItem(int id)
	{
		// The missing ID is logged first, and the lookup below still throws KeyNotFoundException,
		// so the log shows which ID failed.
		if(!items.ContainsKey(id))
		{
			Debug.Log("ITEM NOT EXIST: " + id);
		}
		return items[id];
	}

	public ReviveInfo[] GetRevives()
	{
		return revives;
	}

	public ReviveInfo GetRevive(int id)
	{
		// id is an index into the JSON-ordered array; any value outside 0 to count-1 throws
		// IndexOutOfRangeException.
		return revives[id];
	}

	public SpawnInfo[] GetSpawns()
	{
		int count = spawns.Count;
		SpawnInfo[] spawnsInArray = new SpawnInfo[count];
		spawns.Values.CopyTo(spawnsInArray, 0);
		return spawnsInArray;
	}
	
	public SpawnInfo GetSpawn(int id)
	{
		return spawns[id];
	}

	public LocationInfo[] GetLocations()
	{
		int count = locations.Count;
		LocationInfo[] locationsInArray = new LocationInfo[count];
		locations.Values.CopyTo(locationsInArray, 0);
		return locationsInArray;
	}

	public LocationInfo GetLocation(string id)
	{
		return locations[id];
	}
	
	public MissionInfo[] GetMissions()
	{
		int count = missions.Count;
		MissionInfo[] missionsInArray = new MissionInfo[count];
		missions.Values.CopyTo(missionsInArray, 0);
		return missionsInArray;
	}
	
	public MissionInfo GetMission(string id)
	{
		return missions[id];
	}
	
	public EnemyInfo[] GetEnemies()
	{
		int count = enemies.Count;
		EnemyInfo[] enemiesInArray = new EnemyInfo[count];
		enemies.Values.CopyTo(enemiesInArray, 0);
		return enemiesInArray;
	}
	
	public EnemyInfo GetEnemy(string id)
	{
		return enemies[id];
	}

	public BoostInfo[] GetBoosts()
	{
		int count = boosts.Count;
		BoostInfo[] boostInInArray = new BoostInfo[count];
		boosts.Values.CopyTo(boostInInArray, 0);
		return boostInInArray;
	}
	
	public BoostInfo GetBoost(string id)
	{
		return boosts[id];
	}

	public TutorialInfo[] GetTutorials()
	{
		int count = tutorials.Count;
		TutorialInfo[] tutorialsInArray = new TutorialInfo[count];
		tutorials.Values.CopyTo(tutorialsInArray, 0);
		return tutorialsInArray;
	}
	
	public TutorialInfo GetTutorial(int id)
	{
		return tutorials[id];
	}

	public MatchPatternInfo[] GetMatchPatterns()
	{
		return matchPatterns;
	}
	
	public TipPatternInfo[] GetTipPatterns()
	{
		return tipPatterns;
	}

	public WowInfo[] GetWows()
	{
		return wows;
	}

	public EffectInfo[] GetEffects()
	{
		int count = effects.Count;
		EffectInfo[] effectsInArray = new EffectInfo[count];
		effects.Values.CopyTo(effectsInArray, 0);
		return effectsInArray;
	}

	public EffectInfo GetEffect(string id)
	{
		return effects[id];
	}

	public PurchaseInfo[] GetPurchases()
	{
		int count = purchases.Count;
		PurchaseInfo[] purchasesInArray = new PurchaseInfo[count];
		purchases.Values.CopyTo(purchasesInArray, 0);
		return purchasesInArray;
	}

	public PurchaseInfo GetPurchase(string id)
	{
		return purchases[id];
	}

	/// <summary>
	/// Returns the single instance built at load time, so every caller shares the same object.
	/// </summary>
	public UpgradeInfo GetUpgrade()
	{
		return upgrade;
	}

	public AdsInfo GetAdsInfo()
	{
		return adsInfo;
	}

	public RefuelInfo GetRefuelInfo()
	{
		return refuelInfo;
	}

	public SoundInfo[] GetSounds()
	{
		int count = sounds.Count;
		SoundInfo[] soundsInArray = new SoundInfo[count];
		sounds.Values.CopyTo(soundsInArray, 0);
		return soundsInArray;
	}

	public SoundInfo GetSound(string id)
	{
		return sounds[id];
	}

	/// <summary>
	/// The parameterless overload copies all entries into a new array, while the string overload
	/// below looks up a single entry by ID.
	/// </summary>
	public MusicInfo[] GetMusic()
	{
		int count = music.Count;
		MusicInfo[] musicInArray = new MusicInfo[count];
		music.Values.CopyTo(musicInArray, 0);
		return musicInArray;
	}

	public MusicInfo GetMusic(string musicID)
	{
		return music[musicID];
	}
}
