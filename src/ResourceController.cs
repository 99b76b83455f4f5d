using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The tally of one mission: what the board and the fight collect, the boosts taken for it, and
/// at the end of the game the rewards handed to the player and the mission's progress.
/// </summary>
public class ResourceController : IResourceData, IResourceCommand, IResourceListener
{
	private ResourceModel resourceModel = new ResourceModel();

	private int healthBoost;
	private int durabilityBoost;
	private int damageBoost;
	private int slowerBoost;

	/// <summary>
	/// What the player already received of this tally; Finish is raised at every stable board once
	/// the game is over, and again after a revive, so only the rest is handed on.
	/// </summary>
	private ResourceModel given = new ResourceModel();
	private bool progressSaved;

	public event GameDelegate onHealth = delegate { };
	public event GameDelegate onDurability = delegate { };
	public event GameDelegate onDamage = delegate { };
	public event GameDelegate onMoney = delegate { };
	public event GameDelegate onVimers = delegate { };
	public event GameDelegate onFuel = delegate { };
	public event GameDelegate onChest = delegate { };
	public event GameDelegate onExp = delegate { };
	public event GameDelegate onSkull = delegate { };
	public event GameDelegate onItem = delegate { };
	public event GameDelegate onTurn = delegate { };
	public event GameDelegate onPrize = delegate { };
	public event GameDelegate onAllChests = delegate { };

	[Inject]
	public IConfigData ConfigData { get; set; }
	[Inject]
	public IGameData GameData { get; set; }
	[Inject]
	public IGameListener GameListener { get; set; }
	[Inject]
	public IMissionData MissionData { get; set; }
	[Inject]
	public IMissionCommand MissionCommand { get; set; }
	[Inject]
	public IPlayerData PlayerData { get; set; }
	[Inject]
	public IPlayerCommand PlayerCommand { get; set; }
	[Inject]
	public IPlayerListener PlayerListener { get; set; }
	[Inject]
	public IBoostData BoostData { get; set; }
	[Inject]
	public IChestCommand ChestCommand { get; set; }
	[Inject]
	public ILimitCommand LimitCommand { get; set; }

	#region Data
	public int GetHealth () { return resourceModel.health; }
	public int GetDurability () { return resourceModel.durability; }
	public int GetDamage () { return resourceModel.damage; }
	public int GetMoney () { return resourceModel.money; }
	public int GetVimers () { return resourceModel.vimers; }
	public int GetFuel () { return resourceModel.fuel; }
	public int GetChest () { return resourceModel.chest; }
	public int GetLastHealth () { return resourceModel.lastHealth; }
	public int GetLastDurability () { return resourceModel.lastDurability; }
	public int GetLastDamage () { return resourceModel.lastDamage; }
	public int GetLastMoney () { return resourceModel.lastMoney; }
	public int GetLastVimers () { return resourceModel.lastVimers; }
	public int GetLastFuel () { return resourceModel.lastFuel; }
	public int GetLastChest () { return resourceModel.lastChest; }
	public int GetHealthBoost () { return healthBoost; }
	public int GetDurabilityBoost () { return durabilityBoost; }
	public int GetDamageBoost () { return damageBoost; }
	public int GetSlowerBoost () { return slowerBoost; }
	public bool CheckHealthBoost () { return healthBoost > 0; }
	public bool CheckDurabilityBoost () { return durabilityBoost > 0; }
	public bool CheckDamageBoost () { return damageBoost > 0; }
	public bool CheckSlowerBoost () { return slowerBoost > 0; }

	/// <summary>
	/// The rewards of the level the player has reached: its money and vimers, and the upgrade
	/// points that each level gives (UpgradeController grants those).
	/// </summary>
	public int GetLevelMoney () { return ConfigData.GetLevel(PlayerData.GetLevel()).Money; }
	public int GetLevelVimers () { return ConfigData.GetLevel(PlayerData.GetLevel()).Vimers; }
	public int GetLevelPoints () { return ConfigData.GetUpgrade().Level; }

	public string GetPrizeType () { return resourceModel.reward.Key; }
	public int GetPrizeCount () { return resourceModel.reward.Value; }
	public KeyValuePair<string, int> GetReward () { return resourceModel.reward; }
	public int GetMinExp () { return resourceModel.minExp; }
	public int GetMaxExp () { return resourceModel.maxExp; }
	public int GetExp () { return resourceModel.exp; }
	public int GetSkull () { return resourceModel.skull; }
	public List<string> GetItems () { return resourceModel.items.Keys.ToList(); }
	public Dictionary<string, int> GetItemDictionary () { return resourceModel.items; }
	public int GetItem (string item) { return GetCount(resourceModel.items, item); }
	public Dictionary<string, int> GetLastItemDictionary () { return resourceModel.lastItems; }
	public int GetLastItem (string item) { return GetCount(resourceModel.lastItems, item); }
	public List<string> GetTurns () { return resourceModel.turns.Keys.ToList(); }
	public Dictionary<string, int> GetTurnDictionary () { return resourceModel.turns; }
	public int GetTurn (string item) { return GetCount(resourceModel.turns, item); }
	#endregion

	#region Command
	/// <summary>
	/// Adds everything the action's event carries to the tally at once; a key counts as the item
	/// "key", and the moves it gives go to the limit.
	/// </summary>
	public void Collect (IAction action) {
		EventInfo info = action.Action;
		if (info == null) {
			return;
		}

		if (info.Health != 0) { AddHealth(info.Health); }
		if (info.Durability != 0) { AddDurability(info.Durability); }
		if (info.Damage != 0) { AddDamage(info.Damage); }
		if (info.Money != 0) { AddMoney(info.Money); }
		if (info.Vimers != 0) { AddVimers(info.Vimers); }
		if (info.Fuel != 0) { AddFuel(info.Fuel); }
		if (info.Chest != 0) { AddChest(info.Chest); }
		if (info.Exp != 0) { AddExp(info.Exp); }
		if (info.Key != 0) { AddItem("key", info.Key); }
		if (info.Limit != 0) { LimitCommand.Add(info.Limit); }
		foreach (KeyValuePair<string, int> item in info.Items) {
			AddItem(item.Key, item.Value);
		}
		foreach (KeyValuePair<string, int> turn in info.Turns) {
			AddTurn(turn.Key, turn.Value);
		}
	}

	public void AddHealth (int value) { resourceModel.health += value; resourceModel.lastHealth = value; onHealth(); }
	public void AddDurability (int value) { resourceModel.durability += value; resourceModel.lastDurability = value; onDurability(); }
	public void AddDamage (int value) { resourceModel.damage += value; resourceModel.lastDamage = value; onDamage(); }
	public void AddMoney (int value) { resourceModel.money += value; resourceModel.lastMoney = value; onMoney(); }
	public void AddVimers (int value) { resourceModel.vimers += value; resourceModel.lastVimers = value; onVimers(); }
	public void AddFuel (int value) { resourceModel.fuel += value; resourceModel.lastFuel = value; onFuel(); }
	public void AddChest (int value) { resourceModel.chest += value; resourceModel.lastChest = value; onChest(); }

	/// <summary>
	/// Exp counts with the mission's multiplier; each skull threshold that the exp reaches gives a
	/// skull, e.g. thresholds 50, 100, 150 and 120 exp give 2.
	/// </summary>
	public void AddExp (int value) {
		resourceModel.exp += Mathf.RoundToInt(value * resourceModel.multiplier);
		onExp();

		string missionID = GameData.GetMissionID();
		int skull = MissionData.GetSkullExp(missionID).Count(exp => resourceModel.exp >= exp);
		if (skull != resourceModel.skull) {
			resourceModel.skull = skull;
			onSkull();
		}
	}

	public void AddItem (string item, int value) {
		resourceModel.items[item] = GetItem(item) + value;
		resourceModel.lastItems[item] = value;
		onItem();
	}

	public void AddTurn (string item, int value) {
		resourceModel.turns[item] = GetTurn(item) + value;
		onTurn();
	}

	public void ClearHealth () { resourceModel.health = 0; onHealth(); }
	public void ClearDurability () { resourceModel.durability = 0; onDurability(); }
	public void ClearDamage () { resourceModel.damage = 0; onDamage(); }
	public void ClearItems () { resourceModel.items.Clear(); resourceModel.lastItems.Clear(); onItem(); }
	public void ClearTurns () { resourceModel.turns.Clear(); onTurn(); }
	#endregion

	[PostConstruct]
	public void PostConstruct () {
		GameListener.onStart += OnStartGame;
		GameListener.onFinish += OnFinishGame;
		PlayerListener.onLevel += OnLevelChange;
	}

	/// <summary>
	/// A new tally for the mission, and the boosts the player owns are used up for it; the
	/// "slower" boost adds its moves to the limit that LimitController has just set.
	/// </summary>
	private void OnStartGame () {
		string missionID = GameData.GetMissionID();
		MissionInfo mission = ConfigData.GetMission(missionID);

		resourceModel = new ResourceModel();
		resourceModel.multiplier = mission.Multiplier;
		resourceModel.minExp = mission.MinExp;
		resourceModel.maxExp = mission.MaxExp;
		resourceModel.reward = mission.Reward;
		given = new ResourceModel();
		progressSaved = false;

		healthBoost = BoostData.GetBoost("health");
		durabilityBoost = BoostData.GetBoost("durability");
		damageBoost = BoostData.GetBoost("damage");
		slowerBoost = BoostData.GetBoost("slower");
		LimitCommand.Add(slowerBoost);
	}

	/// <summary>
	/// The collected money, vimers, fuel, chests and exp go to the player; a won mission also gives
	/// the skulls by which its best grows and its prize, keeps its best skulls and score and unlocks
	/// the next mission.
	/// </summary>
	private void OnFinishGame () {
		PlayerCommand.AddMoney(resourceModel.money - given.money);
		PlayerCommand.AddVimers(resourceModel.vimers - given.vimers);
		PlayerCommand.AddFuel(resourceModel.fuel - given.fuel);
		PlayerCommand.AddExp(resourceModel.exp - given.exp);
		int chests = resourceModel.chest - given.chest;
		if (chests > 0) {
			ChestCommand.AddChests(chests);
			onAllChests();
		}
		given.money = resourceModel.money;
		given.vimers = resourceModel.vimers;
		given.fuel = resourceModel.fuel;
		given.exp = resourceModel.exp;
		given.chest = resourceModel.chest;

		if (GameData.CheckWin() && !progressSaved) {
			progressSaved = true;
			string missionID = GameData.GetMissionID();
			PlayerCommand.AddSkull(Mathf.Max(0, resourceModel.skull - MissionData.GetSkull(missionID)));
			MissionCommand.SetSkull(resourceModel.skull);
			MissionCommand.SetScore(resourceModel.exp);
			MissionCommand.Complete();
			MissionCommand.Unlock();
			GivePrize();
		}
	}

	private void GivePrize () {
		KeyValuePair<string, int> reward = resourceModel.reward;
		switch (reward.Key) {
		case "money": PlayerCommand.AddMoney(reward.Value); break;
		case "vimers": PlayerCommand.AddVimers(reward.Value); break;
		case "exp": PlayerCommand.AddExp(reward.Value); break;
		case "fuel": PlayerCommand.AddFuel(reward.Value); break;
		case "chest": ChestCommand.AddChests(reward.Value); break;
		}
		if (reward.Key != null) {
			onPrize();
		}
	}

	private void OnLevelChange () {
		PlayerCommand.AddMoney(GetLevelMoney());
		PlayerCommand.AddVimers(GetLevelVimers());
	}

	private static int GetCount (Dictionary<string, int> dictionary, string item) {
		int count;
		return dictionary.TryGetValue(item, out count) ? count : 0;
	}
}
