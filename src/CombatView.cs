/*
 * Plays back a queue of combat actions as UI and animation, one at a time. A coroutine started on
 * load polls CombatData, waits the current pause, then passes each action through ExecuteAction.
 * Each step there checks the action's CombatState: one sets the pause before the next action, one
 * updates the sliders and the player or enemy view, and the rest react only to Stable by clearing
 * resources, reporting the result, running the tutorial and setting the input blocker. Equip
 * events from the listeners restyle the player at any time, outside the queue.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Text;

public class CombatView : View {
	[Header("Blocker")]
	[SerializeField] private GameObject blocker;
	[Header("Player")]
	[SerializeField] private Slider playerHealth;
	[SerializeField] private Slider playerDurability;
	[SerializeField] private GameObject playerStatsContainer;
	[SerializeField] private GameObject playerDurabilityContainer;
	[SerializeField] private PlayerView player;
	[Header("Enemy")]
	[SerializeField] private Slider enemyHealth;
	[SerializeField] private Slider enemyDurability;
	[SerializeField] private Slider enemyDelay;
	[SerializeField] private Text enemyDamage;
	[SerializeField] private RawImage delayImage;
	[SerializeField] private GameObject enemyStatsContainer;
	[SerializeField] private GameObject enemyDurabilityContainer;
	[SerializeField] private Transform enemyContainer;
	/// <summary>
	/// Runtime copy of the enemy prefab; null until the first CreateEnemy, then replaced on each
	/// later one.
	/// </summary>
	private EnemyView enemy;
	[Header("Slider")]
	[SerializeField] private float durability;
	[SerializeField] private AnimationCurve curve;
	[Header("Delay")]
	[SerializeField] private float createPlayerDuration;
	[SerializeField] private float createEnemyDuration;
	[SerializeField] private float playerHealthDuration;
	[SerializeField] private float playerDurabilityDuration;
	[SerializeField] private float playerAttackDuration;
	[SerializeField] private float playerSuperDuration;
	[SerializeField] private float playerDamageDuration;
	[SerializeField] private float playerDeadDuration;
	[SerializeField] private float enemyDelayDuration;
	[SerializeField] private float enemyAttackDuration;
	[SerializeField] private float enemyDamageDuration;
	[SerializeField] private float enemyDeadDuration;
	/// <summary>
	/// Pause in seconds before the next queued action plays. It starts at 0 and DelayAction
	/// overwrites it, so it belongs to the action just played, not to the one being waited for.
	/// </summary>
	private float delay;

	[Inject] public IGameData GameData { get; set; }
	[Inject] public ICombatData CombatData { get; set; }
	[Inject] public IFieldData FieldData { get; set; }
	[Inject] public IHelmetData HelmetData { get; set; }
	[Inject] public IWeaponData WeaponData { get; set; }
	[Inject] public IArmorData ArmorData { get; set; }
	[Inject] public IResourceData ResourceData { get; set; }

	[Inject] public IResourceCommand ResourceCommand { get; set; }
	[Inject] public IGameCommand GameCommand { get; set; }
	[Inject] public ITutorialCommand TutorialCommand { get; set; }

	[Inject] public IHelmetListener HelmetListener { get; set; }
	[Inject] public IWeaponListener WeaponListener { get; set; }
	[Inject] public IArmorListener ArmorListener { get; set; }

	[PostConstruct]
	public void PostConstruct () {
		Load();
		Listen();
	}
		
	private void Load () {
		// Dresses the player in the equipment current at load; later changes arrive through the
		// handlers hooked up in Listen.
		string helmetID = HelmetData.GetHelmetID();
		string weaponID = WeaponData.GetWeaponID();
		string armorID = ArmorData.GetArmorID();

		player.SetHelmet(helmetID);
		player.SetWeapon(weaponID);
		player.SetArmor(armorID);

		IEnumerator enumerator = ActionRoutine();
		StartCoroutine(enumerator);
	}

	private void Listen () {
		HelmetListener.onEquip += OnEquipHelmet;
		WeaponListener.onEquip += OnEquipWeapon;
		ArmorListener.onEquip += OnEquipArmor;
	}

	private void OnEquipHelmet (IDataObject data) {
		string helmetID = data.GetString("helmetID");
		player.SetHelmet(helmetID);
	}

	private void OnEquipWeapon (IDataObject data) {
		string weaponID = data.GetString("weaponID");
		player.SetWeapon(weaponID);
	}

	private void OnEquipArmor (IDataObject data) {
		string armorID = data.GetString("armorID");
		player.SetArmor(armorID);
	}

	/// <summary>
	/// Drains every queued action, then checks again once per frame. The wait comes before
	/// ExecuteAction, so it uses the delay set by the previous action: after a PlayerAttack with
	/// playerAttackDuration 0.5, the next action waits 0.5 s, whatever its state.
	/// </summary>
	private IEnumerator ActionRoutine () {
		while (true) {
			while (CombatData.HasAction())  {
				CombatAction combatAction = CombatData.GetAction();

				yield return new WaitForSeconds(delay);

				ExecuteAction(combatAction);
			}

			yield return null;
		}
	}

	private void ExecuteAction (CombatAction combatAction) {
		// The order of these calls is the order of effects on Stable: resources are cleared, then
		// Finish, Win and Lose are called, then the tutorial runs, and the blocker is set last.
		DelayAction(combatAction);
		CombatAction(combatAction);
		CollectAction(combatAction);
		DropAction(combatAction);
		FinishAction(combatAction);
		WinAction(combatAction);
		LoseAction(combatAction);
		TutorialAction(combatAction);
		ControlAction(combatAction);
	}

	private void CombatAction (CombatAction combatAction) {
		CombatState state = combatAction.State;
		switch (state) {
		case CombatState.CreatePlayer:
			CreatePlayer(combatAction);
			break;
		case CombatState.CreateEnemy:
			CreateEnemy(combatAction);
			break;
		case CombatState.PlayerHealth:
			PlayerHealth(combatAction);
			break;
		case CombatState.PlayerDurability:
			PlayerDurability(combatAction);
			break;
		case CombatState.PlayerSuper:
			PlayerSuper(combatAction);
			break;
		case CombatState.PlayerAttack:
			PlayerAttack(combatAction);
			break;
		case CombatState.PlayerDamage:
			PlayerDamage(combatAction);
			break;
		case CombatState.PlayerDead:
			PlayerDead(combatAction);
			break;
		case CombatState.EnemyAttack:
			EnemyAttack(combatAction);
			break;
		case CombatState.EnemyDamage:
			EnemyDamage(combatAction);
			break;
		case CombatState.EnemyDelay:
			EnemyDelay(combatAction);
			break;
		case CombatState.EnemyDead:
			EnemyDead(combatAction);
			break;
		case CombatState.Stable:
			Stable(combatAction);
			break;
		}
	}

	/// <summary>
	/// Stable has no case, so a Stable action leaves delay at its previous value and the action
	/// after it waits as long as the one before.
	/// </summary>
	private void DelayAction (CombatAction combatAction) {
		CombatState state = combatAction.State;
		switch (state) {
		case CombatState.CreatePlayer:
			delay = createPlayerDuration;
			break;
		case CombatState.CreateEnemy:
			delay = createEnemyDuration;
			break;
		case CombatState.PlayerHealth:
			delay = playerHealthDuration;
			break;
		case CombatState.PlayerDurability:
			delay = playerDurabilityDuration;
			break;
		case CombatState.PlayerSuper:
			delay = playerSuperDuration;
			break;
		case CombatState.PlayerAttack:
			delay = playerAttackDuration;
			break;
		case CombatState.PlayerDamage:
			delay = playerDamageDuration;
			break;
		case CombatState.PlayerDead:
			delay = playerDeadDuration;
			break;
		case CombatState.EnemyAttack:
			delay = enemyAttackDuration;
			break;
		case CombatState.EnemyDamage:
			delay = enemyDamageDuration;
			break;
		case CombatState.EnemyDelay:
			delay = enemyDelayDuration;
			break;
		case CombatState.EnemyDead:
			delay = enemyDeadDuration;
			break;
		}
	}

	private void CollectAction (CombatAction combatAction) {
		// Called for every action, whatever its state.
		ResourceCommand.Collect(combatAction);
	}

	private void DropAction (CombatAction combatAction) {
		CombatState state = combatAction.State;
		switch (state) {
		// Only Stable resets health, durability, damage and turns in ResourceCommand.
		case CombatState.Stable:
			ResourceCommand.ClearHealth();
			ResourceCommand.ClearDurability();
			ResourceCommand.ClearDamage();
			ResourceCommand.ClearTurns();
			break;
		}
	}

	private void FinishAction (CombatAction combatAction) {
		CombatState state = combatAction.State;
		switch (state) {
		case CombatState.Stable:
			GameCommand.Finish();
			break;
		}
	}

	private void WinAction (CombatAction combatAction) {
		CombatState state = combatAction.State;
		switch (state) {
		case CombatState.Stable:
			GameCommand.Win();
			break;
		}
	}

	private void LoseAction (CombatAction combatAction) {
		CombatState state = combatAction.State;
		switch (state) {
		case CombatState.Stable:
			GameCommand.Lose();
			break;
		}
	}

	private void ControlAction (CombatAction combatAction) {
		CombatState state = combatAction.State;
		switch (state) {
		case CombatState.Stable:
			EnableControl();
			break;
		}
	}

	private void TutorialAction (CombatAction combatAction) {
		CombatState state = combatAction.State;
		switch (state) {
		case CombatState.Stable:
			TutorialCommand.Tutorial();
			break;
		}
	}

	private void CreatePlayer (CombatAction combatAction) {
		int health = combatAction.playerHealth;
		int durability = combatAction.playerDurability;

		playerHealth.maxValue = health;
		playerDurability.maxValue = durability;

		playerHealth.value = health;
		playerDurability.value = durability;

		// A zero stat hides its whole container; for example, durability 0 hides the durability
		// bar while health stays shown.
		playerStatsContainer.SetActive(health > 0);
		playerDurabilityContainer.SetActive(durability > 0);

		player.Create();
	}

	private void CreateEnemy (CombatAction combatAction) {
		int health = combatAction.enemyHealth;
		int durability = combatAction.enemyDurability;
		// This local int hides the delay field, so creating an enemy does not change the pause
		// between actions.
		int delay = combatAction.enemyDelay;

		enemyHealth.maxValue = health;
		enemyDurability.maxValue = durability;
		enemyDelay.maxValue = delay;

		enemyHealth.value = health;
		enemyDurability.value = durability;
		enemyDelay.value = delay;

		// The UV rect is as wide as the enemy's delay. For example, delay 3 gives (0,0,3,1), which
		// spans three texture widths across the image.
		delayImage.uvRect = new Rect(0, 0, delay, 1);

		enemyStatsContainer.SetActive(health > 0);
		enemyDurabilityContainer.SetActive(durability > 0);

		// Destroys the previous enemy before spawning the next, so only one enemy view sits under
		// enemyContainer.
		if (enemy != null) {
			Destroy(enemy.gameObject);
		}

		string enemySkin = CombatData.GetEnemySkin();
		EnemyView enemyViewOrigin = CombatData.GetEnemyView();
		enemy = Instantiate(enemyViewOrigin);
		// Passing false keeps the prefab's local position, rotation and scale relative to the
		// container rather than its world placement.
		enemy.transform.SetParent(enemyContainer, false);
		enemy.SetSkin(enemySkin);
		enemy.Create();
	}

	private void PlayerHealth (CombatAction combatAction) {
		int health = combatAction.playerHealth;
		SliderSmooth(playerHealth, health);
		player.Health();
	}

	private void PlayerDurability (CombatAction combatAction) {
		int durability = combatAction.playerDurability;
		SliderSmooth(playerDurability, durability);
		player.Durability();
	}

	private void PlayerSuper (CombatAction combatAction) {
		player.Super();
	}

	private void PlayerAttack (CombatAction combatAction) {
		player.Attack();
	}

	private void PlayerDamage (CombatAction combatAction) {
		int health = combatAction.playerHealth;
		int durability = combatAction.playerDurability;

		SliderSmooth(playerHealth, health);
		SliderSmooth(playerDurability, durability);

		player.Damage();
	}

	private void PlayerDead (CombatAction combatAction) {
		// Unlike PlayerDamage, this takes its values from CombatData and not from the action.
		int health = CombatData.GetPlayerHealth();
		int durability = CombatData.GetPlayerDurability();

		SliderSmooth(playerHealth, health);
		SliderSmooth(playerDurability, durability);

		player.Dead();
	}

	private void EnemyDelay (CombatAction combatAction) {
		int delay = combatAction.enemyDelay;

		// The delay bar jumps straight to the new value, without the smooth slider tween.
		enemyDelay.value = delay;
		delayImage.uvRect = new Rect(0, 0, delay, 1);

		enemy.Delay();
	}

	private void EnemyAttack (CombatAction combatAction) {
		int delay = combatAction.enemyDelay;

		enemyDelay.value = delay;
		delayImage.uvRect = new Rect(0, 0, delay, 1);

		enemy.Attack();
	}

	private void EnemyDamage (CombatAction combatAction) {
		int damage = combatAction.enemyDamage;
		int health = combatAction.enemyHealth;
		// Max health comes from CombatData, not from the action. The ratio passed to the animator
		// is health divided by it; for example, 30 of 120 gives 0.25.
		int maxHealth = CombatData.GetEnemyMaxHealth();
		int durability = combatAction.enemyDurability;

		SliderSmooth(enemyHealth, health);
		SliderSmooth(enemyDurability, durability);
		DisplayEnemyDamage(damage);
		enemy.Damage();
		enemy.SetHealth(health, maxHealth);
	}

	private void EnemyDead (CombatAction combatAction) {
		int health = combatAction.enemyHealth;
		int durability = combatAction.enemyDurability;

		SliderSmooth(enemyHealth, health);
		SliderSmooth(enemyDurability, durability);

		enemy.Dead();
	}

	/// <summary>
	/// Stable has no visual step of its own; its effects happen in the other ExecuteAction steps.
	/// </summary>
	private void Stable (CombatAction combatAction) {}

	/// <summary>
	/// The blocker stays active once the game is over, and while the board still has steps to
	/// play, such as the finish-him turn that this Stable's win check has just queued.
	/// </summary>
	private void EnableControl() {
		bool control = GameData.CheckOver() || FieldData.HasAction();
		blocker.SetActive(control);
	}

	private void DisplayEnemyDamage (int enemyDamage) {
		// Zero or negative damage leaves the label and any running fade untouched.
		if( enemyDamage > 0) {
			// StopCoroutine with a string stops only coroutines started with that string, which is
			// why DamageRoutine is started by name below. Each new hit restarts the fade from full
			// red; for example, 25 damage shows "-25".
			StopCoroutine("DamageRoutine");

			StringBuilder text = new StringBuilder();
			text.Append("-");
			text.Append(enemyDamage);
			this.enemyDamage.text = text.ToString();

			StartCoroutine("DamageRoutine");
		}
	}

	private IEnumerator DamageRoutine () {
		Color32 from = new Color32(255, 0, 0, 255);
		Color32 to = new Color32(255, 0, 0, 0);
		float value = 0;

		// Fades the label from opaque red to transparent over about 1.2 seconds. The last frame
		// may push value past 1, which Color.Lerp clamps.
		while (value < 1) {
			value += Time.deltaTime / 1.2f;
			enemyDamage.color = Color.Lerp(from, to, value);

			yield return null;
		}
	}

	private void SliderSmooth (Slider slider, float destination) {
		IEnumerator enumerator = SliderRoutine(slider, destination);
		StartCoroutine(enumerator);
	}

	/// <summary>
	/// Starts from the slider's current value, so a tween that begins while another is running
	/// picks up from wherever the bar is.
	/// </summary>
	private IEnumerator SliderRoutine (Slider slider, float destination) {
		float start = slider.value;
		float value = 0;

		while (value < 1) {
			// Reaches the destination in about 0.2 s, and Mathf.Lerp clamps t so the last step
			// lands exactly on it. For example, going from 80 to 50, the bar shows 65 after 0.1 s.
			value += Time.deltaTime / 0.2f;
			slider.value = Mathf.Lerp(start, destination, value);

			yield return null;
		}
	}
}
