/*
 * Keeps the player's mission progress and answers mission queries by combining static mission
 * definitions from ConfigData with a persisted MissionModel of unlocked missions. Query methods
 * read the definition for a mission ID. Progress methods read the stored entry, which exists only
 * for unlocked missions, so most of them check CheckUnlock first. Command methods act on the
 * mission GameData reports or on the selected one: they update the stored entry, write the whole
 * model through SaveCommand and then raise the matching event. The model is loaded or seeded once
 * in PostConstruct, so every other member relies on injection and loading having finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using strange.extensions.injector.api;
using UnityEngine;


public class MissionController : IMissionData, IMissionListener, IMissionCommand
{	
	/// <summary>
	/// Storage key under which the whole MissionModel is loaded and saved.
	/// </summary>
	private const string MissionModel = "MissionModel";
	/// <summary>
	/// Holds the selected mission ID and the stored entries keyed by mission ID; CheckUnlock treats
	/// an ID as unlocked exactly when it has an entry here.
	/// </summary>
	private MissionModel missionModel;
	
	[Inject]
	public IConfigData ConfigData { get; set; }
	
	[Inject]
	public ISpriteData SpriteData { get; set; }
	
	[Inject]
	public IPlayerData PlayerData { get; set; }
	
	[Inject]
	public IGameData GameData { get; set; }
	
	[Inject]
	public ILocalizationData LocalizationData { get; set; }
	
	[Inject]
	public ITransportData TransportData { get; set; }
	
	[Inject]
	public ISaveCommand SaveCommand { get; set; }
	
	[Inject]
	public IPlayerCommand PlayerCommand { get; set; }
	
	[Inject]
	public IGameCommand GameCommand { get; set; }
	
	[Inject]
	public IGameListener GameListener { get; set; }
	
	
	#region Signal
	
	/// <summary>
	/// Each event starts with an empty handler, so the commands can raise it without a null check
	/// even when nothing has subscribed.
	/// </summary>
	public event GameDelegate onSkull = delegate { };
	
	public event GameDelegate onScore = delegate { };
	
	public event GameDelegate onSelect = delegate { };
	
	public event GameDelegate onStart = delegate { };
	
	public event GameDelegate onComplete = delegate { };
	
	public event GameDelegate onUnlock = delegate { };
	
	public event GameDelegate onPass = delegate { };
	
	#endregion

	#region IMissionData
	
	public string GetMissionID()
	{
		return missionModel.missionID;
	}
	
	/// <summary>
	/// Follows the enumeration order of the stored entries rather than the configuration order used
	/// by CheckLast; with no stored entries the index becomes -1 and the list indexer throws.
	/// </summary>
	public string GetLastMissionID()
	{
		List<string> missionIDs = this.GetMissionIDs();
		var count = missionIDs.Count;
		return missionIDs[count - 1];
	}
	
	public string GetLocationID(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.Location;
	}
	
	public string GetType(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.Type;
	}
	
	public int GetLimit(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.Limit;
	}
	
	/// <summary>
	/// Scales the mission's base fuel by the current transport's consumption and rounds up, so any
	/// fraction costs a whole unit: base 10 with consumption 1.25 gives 12.5 and so 13.
	/// </summary>
	public int GetFuel(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);	
		var transportID = TransportData.GetTransportID();
		var consumption = TransportData.GetConsumption(transportID);
		return (int)Math.Ceiling(mission.Fuel * consumption);
	}
	
	/// <summary>
	/// The localized title is a format string whose placeholder receives the mission's 1-based
	/// position in configuration order; the third configured mission gets 3, and an ID not found
	/// there gets 0 because IndexOf returns -1.
	/// </summary>
	public string GetTitle(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		var missionIDs = this.GetAllMissionIDs();
		var index = missionIDs.IndexOf(missionID) + 1;
		var title = string.Format(LocalizationData.GetLocalizedString(mission.Title), index);
		return title;
	}
	
	public string GetDescription(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return LocalizationData.GetLocalizedString(mission.Description);
	}
	
	public Sprite GetIcon(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return SpriteData[mission.Icon];
	}
	
	public Sprite GetMarker(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return SpriteData[mission.Marker];
	}


	public int GetPassMoney(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.PassMoney;
	}
	
	public int GetPassVimers(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.PassVimers;
	}

	public float GetMultiplier(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.Multiplier;
	}
	
	public int GetMinExp(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.MinExp;
	}
	
	public int GetMaxExp(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.MaxExp;
	}
	
	public int[] GetSkullExp(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.SkullExp;
	}
	
	public int GetRequireSkull(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.RequireSkull;
	}
	
	/// <summary>
	/// Locked missions have no stored entry, so they report 0 instead of being looked up.
	/// </summary>
	public int GetSkull(string missionID)
	{
		var unlock = this.CheckUnlock(missionID);
		if (unlock) {
			var storedMission = missionModel.missions[missionID];	
			return storedMission.skull;
		}
		return 0;
	}
	
	/// <summary>
	/// Sums skulls over unlocked missions only, since locked ones have no stored entry; CheckSkull
	/// compares this total with a mission's requirement.
	/// </summary>
	public int GetTotalSkull()
	{
		int skull = 0;
		foreach (var storedMission in missionModel.missions.Values) {
			skull += storedMission.skull;
		}
		return skull;
	}
	
	/// <summary>
	/// Same lookup as GetSkull: 0 for a locked mission.
	/// </summary>
	public int GetScore(string missionID)
	{
		var unlock = this.CheckUnlock(missionID);
		if (unlock) {
			var storedMission = missionModel.missions[missionID];	
			return storedMission.score;
		}
		return 0;
	}
	
	public int GetTotalScore()
	{
		int score = 0;
		foreach (var storedMission in missionModel.missions.Values) {
			score += storedMission.score;
		}
		return score;
	}
	
	public int[,] GetSpawnIDs(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.Spawns;
	}
	
	public int[,] GetGenerateIDs(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.Generate;
	}

	public int GetObjectiveCount(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.Tasks.Length;
	}
	
	public int GetObjectiveTarget(string missionID, int index)
	{
		var mission = ConfigData.GetMission(missionID);
		return mission.Tasks[index].Count;
	}
	
	public Sprite GetObjectiveIcon(string missionID, int index)
	{
		var mission = ConfigData.GetMission(missionID);
		return SpriteData[mission.Tasks[index].Icon];
	}
	
	/// <summary>
	/// Copies the configured boost array into a new list, so callers can change the list without
	/// touching the array.
	/// </summary>
	public List<string> GetBoostIDs(string missionID)
	{
		var mission = ConfigData.GetMission(missionID);
		return new List<string>(mission.Boosts);
	}

	/// <summary>
	/// Lists only unlocked missions, in the enumeration order of the stored entries.
	/// </summary>
	public List<string> GetMissionIDs()
	{
		var missionIDs = new List<string>();	
		foreach (var storedMission in missionModel.missions.Values) {
			var missionID = storedMission.ID;
			missionIDs.Add(missionID);
		}
		return missionIDs;
	}
	
	/// <summary>
	/// Lists every configured mission in configuration order; GetTitle, CheckLast and Unlock depend
	/// on this order to number missions and find the next one.
	/// </summary>
	public List<string> GetAllMissionIDs()
	{
		List<string> missionIDs = new List<string>();
		
		var missions = ConfigData.GetMissions();
		foreach (var mission in missions) {
			var missionID = mission.ID;
			missionIDs.Add(missionID);	
		}
		
		return missionIDs;		
	}
	
	public List<string> GetAllMissionIDs(string locationID)
	{
		List<string> missionIDs = new List<string>();
		
		var missions = ConfigData.GetMissions();
		foreach (var mission in missions) {
			if (locationID == mission.Location) {
				var missionID = mission.ID;
				missionIDs.Add(missionID);	
			}
		}
		
		return missionIDs;		
	}
	
	public bool CheckUnlock(string missionID)
	{
		return missionModel.missions.ContainsKey(missionID);
	}

	public bool CheckComplete(string missionID)
	{
		if (missionModel.missions.ContainsKey(missionID)) {
			var storedMission = this.GetMission(missionID);
			return storedMission.complete;
		}
		return false;
	}

	/// <summary>
	/// Compares with the last mission in configuration order; an empty configuration makes the
	/// index -1 and the list indexer throws.
	/// </summary>
	public bool CheckLast(string missionID)
	{
		var missionIDs = this.GetAllMissionIDs();
		var count = missionIDs.Count - 1;
		return missionID == missionIDs[count];
	}
	
	public bool CheckFuel(string missionID)
	{
		var require = this.GetFuel(missionID);
		var fuel = PlayerData.GetFuel();
		return fuel >= require;
	}
	
	public bool CheckSkull(string missionID)
	{
		var skull = this.GetTotalSkull();
		var require = this.GetRequireSkull(missionID);
		return skull >= require;
	}
	
	/// <summary>
	/// Reads the stored entry without an unlock check, so the mission is expected to be unlocked
	/// already.
	/// </summary>
	public bool CheckPass(string missionID)
	{
		var storedMission = this.GetMission(missionID);
		return storedMission.pass;
	}
	
	public bool CheckPassMoney(string missionID)
	{
		var money = PlayerData.GetMoney();
		var require = this.GetPassMoney(missionID);
		return money >= require;
	}
	
	public bool CheckPassVimers(string missionID)
	{
		var vimers = PlayerData.GetVimers();
		var require = this.GetPassVimers(missionID);
		return vimers >= require;
	}
	
	#endregion
	

	#region IMissionCommand
	
	/// <summary>
	/// Keeps the best result: a stored 3 stays 3 when 2 arrives, while 4 replaces it. The save and
	/// onSkull happen either way, as long as the mission GameData reports is unlocked.
	/// </summary>
	public void SetSkull(int value)
	{
		var missionID = GameData.GetMissionID();
		var unlock = this.CheckUnlock(missionID);
		if (unlock) {
			var storedMission = this.GetMission(missionID);
			storedMission.skull = Mathf.Max(storedMission.skull, value);
			Save();
			onSkull();
		}
	}
	
	public void SetScore(int value)
	{
		var missionID = GameData.GetMissionID();
		var unlock = this.CheckUnlock(missionID);
		if (unlock) {
			var storedMission = this.GetMission(missionID);
			storedMission.score = Mathf.Max(storedMission.score, value);
			Save();
			onScore();
		}
	}
	
	/// <summary>
	/// Only unlocked missions can be selected; the choice reaches storage with the next Save made
	/// by another command, since none is made here.
	/// </summary>
	public void Select(string missionID)
	{
		var unlock = this.CheckUnlock(missionID);
		if (unlock) {
			missionModel.missionID = missionID;
			onSelect();
		}
	}
	
	/// <summary>
	/// Checks both prices before deducting either, so nothing is charged unless both can be paid;
	/// then the pass flag is stored and saved before onPass.
	/// </summary>
	public void Pass(string missionID)
	{
		var passMoney = this.CheckPassMoney(missionID);
		var passVimers = this.CheckPassVimers(missionID);
		if (passMoney && passVimers) {
			var money = this.GetPassMoney(missionID);
			var vimers = this.GetPassVimers(missionID);
			PlayerCommand.RemoveMoney(money);
			PlayerCommand.RemoveVimers(vimers);
			var storedMission = this.GetMission(missionID);
			storedMission.pass = true;
			Save();
			onPass();
		}
	}

	/// <summary>
	/// Starts the selected mission, not the one GameData reports. Fuel is checked and deducted
	/// first, then onStart listeners run before GameCommand.Start; without enough fuel nothing
	/// happens.
	/// </summary>
	public void Start()
	{
		var missionID = this.GetMissionID();
		var fuel = this.GetFuel(missionID);
		var check = this.CheckFuel(missionID);
		if (check) {
			PlayerCommand.RemoveFuel(fuel);
			onStart();
			GameCommand.Start(missionID);
		}
	}
	
	/// <summary>
	/// Marks the mission GameData reports as complete if it is unlocked, then saves and raises
	/// onComplete.
	/// </summary>
	public void Complete()
	{
		var missionID = GameData.GetMissionID();
		var unlock = this.CheckUnlock(missionID);
		if (unlock) {
			var storedMission = this.GetMission(missionID);
			storedMission.complete = true;
			Save();
			onComplete();
		}
	}

	/// <summary>
	/// Unlocks the mission after the current game mission in configuration order: with configured
	/// IDs a, b, c and b just played, index 2 yields c. Nothing happens for the last mission, for a
	/// locked current mission or when the next one is already unlocked, so existing progress is not
	/// replaced.
	/// </summary>
	public void Unlock()
	{
		var missionID = GameData.GetMissionID();
		var unlock = this.CheckUnlock(missionID);
		var check = this.CheckLast(missionID);
		if (unlock && !check) {
			var missionIDs = this.GetAllMissionIDs();
			var index = missionIDs.IndexOf(missionID) + 1;
			missionID = missionIDs[index];
			unlock = this.CheckUnlock(missionID);
			if (!unlock) {
				var storedMission = new Mission(missionID);
				missionModel.missions[missionID] = storedMission;
				Save();
				onUnlock();
			}
		}
	}
	
	/// <summary>
	/// Discards all stored progress and creates a fresh entry for each configured mission, saving
	/// and raising onUnlock once per mission; the selected mission ID is left as it was.
	/// </summary>
	public void UnlockAll()
	{
		missionModel.missions.Clear();
		var missionIDs = this.GetAllMissionIDs();
		foreach (var missionID in missionIDs) {
			var storedMission = new Mission(missionID);
			missionModel.missions[missionID] = storedMission;
			Save();
			onUnlock();
		}
	}
	
	#endregion

	#region Main
	
	/// <summary>
	/// Runs after injection, which Load needs for SaveCommand and ConfigData.
	/// </summary>
	[PostConstruct]
	public void PostConstruct()
	{
		this.Load();
	}
	
	/// <summary>
	/// When nothing is saved yet, seeds the model with the player's default mission as both the
	/// selected and the only unlocked mission and stores it at once, so later lookups find an
	/// entry.
	/// </summary>
	private void Load()
	{
		var loaded = SaveCommand.Load<MissionModel>(MissionModel, out missionModel);
		if (!loaded) {			
			var player = ConfigData.GetPlayer();
			
			missionModel = new MissionModel();

			var missionID = player.DefaultMission;
			var defaultMission = new Mission(missionID);

			missionModel.missionID = missionID;
			missionModel.missions[missionID] = defaultMission;
			
			Save();
		}
	}
	
	private void Save()
	{
		SaveCommand.Save<MissionModel>(MissionModel, missionModel);
	}
	
	#endregion
	
	#region Info
	
	/// <summary>
	/// Looks up the stored entry without an unlock check, so callers are expected to have confirmed
	/// the ID is unlocked.
	/// </summary>
	private Mission GetMission(string missionID)
	{
		return missionModel.missions[missionID];
	}
	
	#endregion
}
