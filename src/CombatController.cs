/*
 * Runs a turn-based fight between the player and a series of enemies, recording every change as a
 * CombatAction snapshot in a queue that a consumer drains with HasAction and GetAction. After
 * injection, PostConstruct builds the CombatModel, loads enemy views and subscribes to game start,
 * revive and win. Start resets the model from the mission config. Each Combat call runs the
 * player's turn, then the enemy's turn, then a closing Stable snapshot. Max stats come from player
 * and resource data, and current stats live in the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CombatController : ICombatData, ICombatListener, ICombatCommand
{
	//IOC

	[Inject]
	public IGameData GameData{ set; get; }

	[Inject]
	public IConfigData ConfigData{ set; get; }

	[Inject]
	public IPlayerData PlayerData{ set; get; }

	[Inject]
	public IResourceData ResourceData{ set; get; }

	[Inject]
	public IProgressData ProgressData{ set; get; }

	[Inject]
	public IGameListener GameListener{ set; get; }

	//Model

	private CombatModel combatModel;

	/// <summary>
	/// Each backing delegate starts as an empty lambda, so invoking it needs no null check even
	/// with no subscribers.
	/// </summary>
	private GameDelegate onEnemyDeadDelegate = () => {};
	public event GameDelegate onEnemyDead
	{
		add { onEnemyDeadDelegate += value; }
		remove { onEnemyDeadDelegate -= value; }
	}

	private GameDelegate onPlayerAttackDelegate = () => {};
	public event GameDelegate onPlayerAttack
	{
		add { onPlayerAttackDelegate += value; }
		remove { onPlayerAttackDelegate -= value; }
	}

	private GameDelegate onPlayerDurabilityDelegate = () => {};
	public event GameDelegate onPlayerDurability
	{
		add { onPlayerDurabilityDelegate += value; }
		remove { onPlayerDurabilityDelegate -= value; }
	}

	//ICombatData

	public int GetPlayerMaxHealth()
	{
		// Base value plus an integer percentage boost; e.g. 150 health with a boost of 20 gives
		// 150 + 30 = 180. The durability and damage getters use the same formula.
		int playerHealth = PlayerData.GetHealth();
		int boost = playerHealth * ResourceData.GetHealthBoost() / 100;
		return playerHealth + boost;
	}

	public int GetPlayerMaxDurability()
	{
		int playerDurability = PlayerData.GetDurability();
		int boost = playerDurability * ResourceData.GetDurabilityBoost() / 100;
		return playerDurability + boost;
	}

	public int GetPlayerHealth()
	{
		Player player = GetPlayer();
		return player.health;
	}

	public int GetPlayerArmor()
	{
		return PlayerData.GetArmor();
	}

	public int GetPlayerDurability()
	{
		Player player = GetPlayer();
		return player.durability;
	}

	public int GetPlayerDamage()
	{
		int damage = PlayerData.GetDamage();
		int boost = damage * ResourceData.GetDamageBoost() / 100;
		return damage + boost;
	}

	public int GetPlayerPenetration()
	{
		return PlayerData.GetPenetration();
	}

	public int GetPlayerLastTotalDamage()
	{
		return combatModel.lastPlayerTotalDamage;
	}

	public int GetPlayerLastTotalDurability()
	{
		return combatModel.lastPlayerTotalDurability;
	}

	public int GetEnemyMaxDelay()
	{
		// Max values come from the current enemy's config entry by ID; the enemy getters return 0
		// when no enemy is current.
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			string id = GetEnemyID();
			EnemyInfo enemy = ConfigData.GetEnemy(id);
			return enemy.Delay;
		}
		return 0;
	}

	public int GetEnemyMaxHealth()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			string id = GetEnemyID();
			EnemyInfo enemy = ConfigData.GetEnemy(id);
			return enemy.Health;
		}
		return 0;
	}

	public int GetEnemyMaxDurability()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			string id = GetEnemyID();
			EnemyInfo enemy = ConfigData.GetEnemy(id);
			return enemy.Durability;
		}
		return 0;
	}

	public int GetEnemyDelay()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			Enemy enemy = GetEnemy();
			return (enemy == null ? 0 : enemy.delay);
		}
		return 0;
	}

	public int GetEnemyHealth()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			Enemy enemy = GetEnemy();
			return (enemy == null ? 0 : enemy.health);
		}
		return 0;
	}

	public int GetEnemyArmor()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			string id = GetEnemyID();
			EnemyInfo enemy = ConfigData.GetEnemy(id);
			return enemy.Armor;
		}
		return 0;
	}

	public int GetEnemyDurability()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			Enemy enemy = GetEnemy();
			return enemy.durability;
		}
		return 0;
	}

	public int GetEnemyDamage()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			string id = GetEnemyID();
			EnemyInfo enemy = ConfigData.GetEnemy(id);
			return enemy.Damage;
		}
		return 0;
	}

	public int GetEnemyPenetration()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			string id = GetEnemyID();
			EnemyInfo enemy = ConfigData.GetEnemy(id);
			return enemy.Penetration;
		}
		return 0;
	}

	public int GetLastEnemyDamage()
	{
		// In this class lastDamage is written only by PlayerAttack, so this is the damage the
		// enemy last took.
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			Enemy enemy = GetEnemy();
			return (enemy == null ? 0 : enemy.lastDamage);
		}
		return 0;
	}

	public string GetGameType()
	{
		string id = GameData.GetMissionID();
		MissionInfo mission = ConfigData.GetMission(id);
		return mission.Type;
	}

	public string GetBattleType()
	{
		string id = GameData.GetMissionID();
		MissionInfo mission = ConfigData.GetMission(id);
		return mission.Battle;
	}

	public string GetEnemyID()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			Enemy enemy = GetEnemy();
			return enemy.ID;
		}
		return string.Empty;
	}

	public string GetEnemySkin()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			string id = GetEnemyID();
			EnemyInfo enemy = ConfigData.GetEnemy(id);
			string[] skins = enemy.Skins;
			int length = skins.Length;
			if(length > 0)
			{
				// Range with int bounds excludes the maximum, so the index spans 0 to length - 1;
				// an empty skin list yields string.Empty.
				int index = UnityEngine.Random.Range(0, length);
				return skins[index];
			}
		}
		return string.Empty;
	}



	public EnemyView GetEnemyView()
	{
		string id = GetEnemyID();
		// The current enemy's ID must be a key filled by LoadEnemies, else the dictionary indexer
		// throws KeyNotFoundException.
		return combatModel.enemies[id];
	}

	public bool CheckPlayerSuper()
	{
		int turn = ResourceData.GetTurn("combination_grenade");
		return (turn > 0);
	}

	public bool CheckPlayerHealth()
	{
		Player player = GetPlayer();
		return (player.health > 0);
	}

	public bool CheckPlayerDurability()
	{
		Player player = GetPlayer();
		return (player.durability > 0);
	}

	public bool CheckEnemies()
	{
		return (combatModel.enemyIDs.Count > 0);
	}

	public bool CheckEnemy()
	{
		return (combatModel.enemy != null);
	}

	public bool CheckPlayer()
	{
		return combatModel.player.health > 0;
	}

	public bool CheckEnemyHealth()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			Enemy enemy = GetEnemy();
			return (enemy.health > 0);
		}
		return false;
	}

	public bool CheckEnemyDurability()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			Enemy enemy = GetEnemy();
			return (enemy.durability > 0);
		}
		return false;
	}

	public bool CheckEnemyDelay()
	{
		bool isEnemy = CheckEnemy();
		if(isEnemy)
		{
			Enemy enemy = GetEnemy();
			return enemy.delay > 0;
		}
		return false;
	}

	public bool HasAction()
	{
		return combatModel.actions.Count > 0;
	}

	public CombatAction GetAction()
	{
		// Dequeue throws on an empty queue, so callers check HasAction first; actions come out in
		// the order they were added.
		return combatModel.actions.Dequeue();
	}

	//ICombatCommand

	public void Combat()
	{
		// The player acts first, so an enemy killed this turn never strikes back.
		TurnPlayer();
		TurnEnemy();
		AddAction(CombatState.Stable);
	}

	public void AddAction(CombatState state)
	{
		// Snapshots current stats with no event and enemyID left unset; enemy fields read 0 when
		// no enemy is current.
		CombatAction action = new CombatAction(state);
		action.playerHealth = GetPlayerHealth();
		action.playerDurability = GetPlayerDurability();
		action.enemyHealth = GetEnemyHealth();
		action.enemyDurability = GetEnemyDurability();
		action.enemyDelay = GetEnemyDelay();
		action.enemyDamage = GetLastEnemyDamage();
		combatModel.actions.Enqueue(action);
	}

	public void AddAction(CombatState state, string action)
	{
		// Looks up the named event in the current enemy's config and also records the enemy ID;
		// used for the Delay, Attack and Dead events.
		string id = GetEnemyID();
		EnemyInfo enemy = ConfigData.GetEnemy(id);
		EventInfo info = enemy.GetEvent(action);
		CombatAction combat = new CombatAction(state, info);
		combat.playerHealth = GetPlayerHealth();
		combat.playerDurability = GetPlayerDurability();
		combat.enemyID = GetEnemyID();
		combat.enemyHealth = GetEnemyHealth();
		combat.enemyDurability = GetEnemyDurability();
		combat.enemyDelay = GetEnemyDelay();
		combat.enemyDamage = GetLastEnemyDamage();
		combatModel.actions.Enqueue(combat);
	}

	[PostConstruct]
	public void PostConstruct()
	{
		// Load runs before Listen so the model exists before any start event reaches Create.
		Load();
		Listen();
	}

	//Private Method

	//Init

	private void Load()
	{
		combatModel	= new CombatModel();
		LoadEnemies();
	}

	private void LoadEnemies()
	{
		
		EnemyInfo[] enemies = ConfigData.GetEnemies();
		
		foreach (EnemyInfo item in enemies)
		{
			string id = item.ID;
			string path = item.Path;
			// Resources.Load returns null when no asset is at the path; the entry is stored
			// anyway, and a repeated ID overwrites the earlier view.
			EnemyView view = Resources.Load<EnemyView>(path);
			combatModel.enemies[id] = view;
		}
	}
	
	
	//BroadCast
	
	private void Listen()
	{
		GameListener.onStart += OnStartGame;
		GameListener.onRevive += OnReviveGame;
		GameListener.onWin += OnWinGame;
	}
	
	private void OnStartGame()
	{
		Create();
	}

	private void OnReviveGame()
	{
		bool isPlayerDead = GameData.CheckPlayerDead();
		// A dead player is rebuilt from the revive percentages, e.g. max health 200 and revive
		// health 50 give 100. Pending actions are cleared first; the enemy is left as it was.
		if(isPlayerDead)
		{
			CreateActions();
			int added = GameData.GetReviveHealth();
			int addedDurability = GameData.GetReviveDurability();
			int maxHealth = GetPlayerMaxHealth();
			int maxDurability = GetPlayerMaxDurability();
			int health = maxHealth * added / 100;
			int durability = maxDurability * addedDurability / 100;
			combatModel.player = new Player();
			combatModel.player.health = health;
			combatModel.player.durability = durability;
			AddAction(CombatState.CreatePlayer);
		}
		else
		{
			// A living player just gains one health and one durability, with no cap at the max.
			combatModel.player.health += 1;
			combatModel.player.durability+= 1;
			AddAction(CombatState.CreatePlayer);
		}
	}

	private void OnWinGame()
	{
		// Only the Safe mission type reacts: it queues a damage and a death snapshot and raises
		// onEnemyDead without changing the enemy's stored health.
		string gameType = GetGameType();
		switch (gameType)
		{
		case "Safe":
			AddAction(CombatState.EnemyDamage);
			AddAction(CombatState.EnemyDead);
			onEnemyDeadDelegate();
			break;
		}
	}

	//Game Controller
	
	private void Create()
	{
		// Old actions are dropped, and the enemy queue is refilled from the mission's list in
		// order.
		CreateActions();
		
		string id = GameData.GetMissionID();
		MissionInfo mission = ConfigData.GetMission(id);
		
		//Enemies
		
		combatModel.enemy = null;
		combatModel.enemyIDs.Clear();
		foreach (string enemy in mission.Enemies)
		{
			combatModel.enemyIDs.Enqueue(enemy);
		}
		
		//Player
		
		combatModel.player = new Player();
		combatModel.player.health = GetPlayerMaxHealth();
		combatModel.player.durability = GetPlayerMaxDurability();
		// CreatePlayer is queued while enemy is still null, so that snapshot carries zero enemy
		// stats.
		AddAction(CombatState.CreatePlayer);
		
		
		//Enemy
		
		bool isEnmey = CheckEnemies();
		if(isEnmey)
		{
			string type = GetBattleType();
			string enemy;
			// Queue and Loop both dequeue the first ID. Random picks one without removing it. An
			// unknown type returns with no enemy, whereas CreateEnemy dequeues in that case.
			switch(type)
			{
			case "Queue":
				enemy = combatModel.enemyIDs.Dequeue();
				break;
			case "Random":
				string[] enemies = combatModel.enemyIDs.ToArray();
				int length = enemies.Length;
				int index = UnityEngine.Random.Range(0, length);
				enemy = enemies[index];
				break;
			case "Loop":
				enemy = combatModel.enemyIDs.Dequeue();
				break;
			default:
				return;
			}
			
			combatModel.enemy = new Enemy(enemy);
			combatModel.enemy.health = GetEnemyMaxHealth();
			combatModel.enemy.durability = GetEnemyMaxDurability();
			combatModel.enemy.delay = GetEnemyMaxDelay();
			AddAction(CombatState.CreateEnemy);
		}
	}

	private void CreateActions()
	{
		combatModel.actions.Clear();
	}

	private Player GetPlayer()
	{
		return combatModel.player;
	}

	private Enemy GetEnemy()
	{
		return combatModel.enemy;
	}

	//Combat

	private void TurnPlayer()
	{
		// Healing and refilling need a living player; the attack and death check need an enemy
		// with health left.
		bool isPlayer = CheckPlayerHealth();
		if(isPlayer)
		{
			PlayerHealth();
			PlayerDurability();
		}
		bool isEnemy = CheckEnemyHealth();
		if(isEnemy)
		{
			PlayerAttack();
			EnemyDead();
		}
	}

	private void TurnEnemy()
	{
		// All three checks are read before acting. If both sides are alive, the enemy counts down,
		// may strike, and player death is checked. If the enemy is dead or absent and the mission
		// is not complete, the next enemy spawns, so a kill and a respawn land in one Combat call.
		bool isEnemy = CheckEnemyHealth();
		bool isPlayer = CheckPlayerHealth();
		bool isComplete = GameData.CheckComplete();
		if(isEnemy && isPlayer)
		{
			EnemyDelay();
			EnemyAttack();
			PlayerDead();
		}
		else if(isEnemy == false && isComplete == false)
		{
			CreateEnemy();
		}
	}

	private void CreatePlayer()
	{
		Player player = new Player();
		player.health = GetPlayerMaxHealth();
		player.durability = GetPlayerMaxDurability();
		combatModel.player = player;
		AddAction(CombatState.CreatePlayer);
	}

	private void PlayerHealth()
	{
		int health = GetPlayerHealth();
		int maxHealth = GetPlayerMaxHealth();
		int added = ResourceData.GetHealth();
		// Heals by a percentage of max, capped at max; e.g. max 200, health 50, added 10 gives
		// min(200, 70) = 70. No action is queued if the result is 0 or below.
		health = Mathf.Min(maxHealth, health + (maxHealth * added / 100));
		if(health > 0)
		{
			Player player = GetPlayer();
			player.health = health;
			AddAction(CombatState.PlayerHealth);
		}
	}

	private void PlayerDurability()
	{
		int durability = GetPlayerDurability();
		int maxDurability = GetPlayerMaxDurability();
		int added = ResourceData.GetDurability();
		int durabilityAdd = (maxDurability * added / 100);
		// The full refill amount is stored even when the cap cuts it, and the event fires whether
		// or not durability changed.
		combatModel.lastPlayerTotalDurability = durabilityAdd;
		durability = Mathf.Min(maxDurability, durability + durabilityAdd);
		if(durability > 0)
		{
			Player player = GetPlayer();
			player.durability = durability;
			AddAction(CombatState.PlayerDurability);
		}
		onPlayerDurabilityDelegate();
	}

	private void PlayerAttack()
	{
		int damage = GetPlayerDamage();
		int penetration = GetPlayerPenetration();
		int health = GetEnemyHealth();
		int armor = GetEnemyArmor();
		int durability = GetEnemyDurability();
		int added = ResourceData.GetDamage();
		
		// The resource value scales damage as a percentage, so 0 means no attack. Example: boosted
		// damage 100, added 150, penetration 20, armor 40, enemy durability above 0 gives damage
		// 150 and pen 30; durability drops by 150, armor cuts damage to 110, and health drops by
		// 30 + 110 = 140. With no durability left, the full 150 hits health and pen is ignored.
		damage = (damage * added / 100);
		combatModel.lastPlayerTotalDamage = damage;
		int pen = (damage * penetration / 100);
		
		if(durability > 0)
		{
			durability-=damage;
			damage = Mathf.Max(0, (damage - armor));
			health -= pen;
		}

		health-=damage;
		// Enemy stats change only if damage remains after armor; if armor absorbs it all, the
		// durability and penetration losses are not stored and no action is queued. onPlayerAttack
		// fires either way.
		if(damage > 0)
		{
			Enemy enemy = GetEnemy();
			enemy.health = Mathf.Max(0, health);
			enemy.lastDamage = damage;
			enemy.durability = Mathf.Max(0, durability);
			bool isSuper = CheckPlayerSuper();
			CombatState state = (isSuper ? CombatState.PlayerSuper : CombatState.PlayerAttack);
			AddAction(state);
			AddAction(CombatState.EnemyDamage);
		}
		onPlayerAttackDelegate();
	}

	private void PlayerDead()
	{
		bool isDead = !CheckPlayerHealth();
		if(isDead)
		{
			AddAction(CombatState.PlayerDead);
		}
	}

	private void CreateEnemy()
	{
		bool isEnmey = CheckEnemies();
		if(isEnmey)
		{
			string type = GetBattleType();
			string enemy;
			switch(type)
			{
			case "Queue":
				// CheckEnemies guards every Dequeue; Random never removes IDs, so under it the
				// pool never empties.
				enemy = combatModel.enemyIDs.Dequeue();
				break;
			case "Random":
				string[] enemies = combatModel.enemyIDs.ToArray();
				enemy = enemies[UnityEngine.Random.Range(0, enemies.Length)];
				break;
			case "Loop":
				enemy = combatModel.enemyIDs.Dequeue();
				break;
			default:
				enemy	= (combatModel.enemyIDs.Dequeue());
				break;
			}
			
			combatModel.enemy = new Enemy(enemy);
			combatModel.enemy.health = GetEnemyMaxHealth();
			combatModel.enemy.durability = GetEnemyMaxDurability();
			combatModel.enemy.delay = GetEnemyMaxDelay();
			AddAction(CombatState.CreateEnemy);
		}
	}

	private void EnemyDelay()
	{
		int delay = GetEnemyDelay();
		int maxDelay = GetEnemyMaxDelay();
		// Delay drops by one per enemy turn, floored at 0, and a Delay event is queued every turn.
		delay = Mathf.Max(0, delay - 1);
		Enemy enemy = GetEnemy();
		enemy.delay = delay;
		AddAction(CombatState.EnemyDelay, "Delay");
	}

	private void EnemyAttack()
	{
		int delay = GetEnemyDelay();
		// Strikes only once delay reaches 0, then resets it to max; e.g. with max 2, an enemy
		// created at 2 goes to 1, then to 0 and strikes, then resets to 2.
		if(delay > 0) return;
		Enemy enemy = GetEnemy();
		enemy.delay = GetEnemyMaxDelay();
		int damage = GetEnemyDamage();
		int penetration = GetEnemyPenetration();
		int health = GetPlayerHealth();
		int armor = GetPlayerArmor();
		int durability = GetPlayerDurability();
		
		// Armor shields up to the remaining durability, and penetration lets a share of that
		// shield through. Example: damage 50, armor 20, durability 10, penetration 50 gives shield
		// 10 and pen 5; health drops by 45, and durability falls to -40, stored as 0.
		int add = Mathf.Min(armor, durability);
		int pen = (add * penetration / 100);
		health -= (damage - add + pen);
		durability -= damage;

		if(damage > 0)
		{
			Player player = GetPlayer();
			player.health = Mathf.Max(0, health);
			player.durability = Mathf.Max(0, durability);
			AddAction(CombatState.EnemyAttack, "Attack");
			AddAction(CombatState.PlayerDamage);
		}
	}

	private void EnemyDead()
	{
		// CheckEnemyHealth is also false with no enemy; TurnPlayer calls this only when an enemy
		// had health before the attack. A dead enemy stays in the model at 0 health until
		// TurnEnemy replaces it.
		bool isDead = !CheckEnemyHealth();
		if(isDead)
		{
			AddAction(CombatState.EnemyDead, "Dead");
			onEnemyDeadDelegate();
		}
	}
}
