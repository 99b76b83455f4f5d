/*
 * Shows the player's progress, resources, stats and equipped gear, and keeps them current. After
 * injection it fills every widget from the player, helmet, weapon and armor data sources, then
 * subscribes to their change events. Each handler ignores any event payload, re-reads the current
 * value from the data source and rewrites only the widgets it owns. The public dispatcher methods
 * open other menus on top of this one or close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterMenu : Menu {

	[SerializeField]
	[Header("Progress")]
	private Slider skull;
	[SerializeField]
	private Text level;

	[SerializeField]
	[Header("Resources")]
	private Text money;
	[SerializeField]
	private Text vimers;
	[SerializeField]
	private Text fuel;

	[Header("Stats")]
	[SerializeField]
	private Text health;
	[SerializeField]
	private Text armor;
	[SerializeField]
	private Text damage;

	[Header("Player")]
	[SerializeField]
	private PlayerView character;

	[Header("Equipment")]
	[SerializeField]
	private Image helmetEquipment;
	[SerializeField]
	private Image weaponEquipment;
	[SerializeField]
	private Image armorEquipment;

	#region Dependencies

	[Inject]
	public IPlayerData PlayerData { get; set; }

	[Inject]
	public IHelmetData HelmetData { get; set; }

	[Inject]
	public IWeaponData WeaponData { get; set; }

	[Inject]
	public IArmorData ArmorData { get; set; }

	[Inject]
	public IPlayerListener PlayerListener { get; set; }

	[Inject]
	public IHelmetListener HelmetListener { get; set; }

	[Inject]
	public IWeaponListener WeaponListener { get; set; }

	[Inject]
	public IArmorListener ArmorListener { get; set; }

	public override MenuState State { get { return MenuState.Character; } }

	#endregion

	#region Dispatcher

	public void CloseCharacter() {
		Close (MenuState.Character);
	}

	public void DisplayUpgrade() {
		DisplayAdditive (MenuState.Upgrade);
	}

	public void DisplayHelmet() {
		DisplayAdditive (MenuState.Helmet);
	}

	public void DisplayWeapon() {
		DisplayAdditive (MenuState.Weapon);
	}

	public void DisplayArmor() {
		DisplayAdditive (MenuState.Armor);
	}

	public void DisplayShop() {
		DisplayAdditive (MenuState.Shop);
	}

	public void DisplayIAP() {
		DisplayAdditive (MenuState.Purchase);
	}

	public void DisplayCharacterHelp() {
		DisplayAdditive (MenuState.CharacterHelp);
	}

	#endregion

	#region Life Cycle

	/// <summary>
	/// Fills all widgets from the current data, then subscribes so that later changes are pushed
	/// in; both steps use the injected data and listener properties.
	/// </summary>
	[PostConstruct]
	public void PostConstruct() {
		Load ();
		Listen ();
	}

	#endregion

	#region Management

	private void Load() {
		LoadProgress ();
		LoadResources ();
		LoadStats ();
		LoadEquipment ();
		LoadStats ();
	}

	private void LoadProgress() {
		int min = PlayerData.GetMinSkull ();
		int max = PlayerData.GetMaxSkull ();
		int value = PlayerData.GetSkull ();
		int lvl = PlayerData.GetLevel ();

		// The range is set before the value because a Unity Slider clamps its value to the current
		// min and max; with an old range of 0–10, a value of 15 would be stored as 10.
		skull.minValue = min;
		skull.maxValue = max;
		skull.value = value;
		level.text = lvl.ToString ();
	}

	private void LoadResources() {
		int money = PlayerData.GetMoney ();
		int vimers = PlayerData.GetVimers ();
		int fuel = PlayerData.GetFuel ();

		this.money.text = money.ToString ();
		this.vimers.text = vimers.ToString ();
		this.fuel.text = fuel.ToString ();
	}

	private void LoadStats() {
		int health = PlayerData.GetHealth ();
		int armor = PlayerData.GetArmor ();
		int damage = PlayerData.GetDamage ();

		this.health.text = health.ToString ();
		this.armor.text = armor.ToString ();
		this.damage.text = damage.ToString ();
	}

	/// <summary>
	/// Each slot's ID is read once and used for both the icon lookup and the PlayerView, so the
	/// image and the drawn character show the same item.
	/// </summary>
	private void LoadEquipment() {
        var helmetID = HelmetData.GetHelmetID ();
		var weaponID = WeaponData.GetWeaponID ();
		var armorID = ArmorData.GetArmorID ();

		var helmet = HelmetData.GetIcon (helmetID);
		var weapon = WeaponData.GetIcon (weaponID);;
		var armor = ArmorData.GetIcon (armorID);

		this.helmetEquipment.sprite = helmet;
		this.weaponEquipment.sprite = weapon;
		this.armorEquipment.sprite = armor;

		this.character.SetHelmet (helmetID);
		this.character.SetWeapon (weaponID);
		this.character.SetArmor (armorID);
	}

	#endregion

	#region Messages

	/// <summary>
	/// The eight player events map one to one to text or slider updates; the three equip events
	/// each refresh one equipment slot.
	/// </summary>
	private void Listen() {
		PlayerListener.onLevel += OnLevelChange;
		PlayerListener.onSkull += OnSkullChange;
		PlayerListener.onMoney += OnMoneyChange;
		PlayerListener.onVimers += OnVimersChange;
		PlayerListener.onFuel += OnFuelChange;
		PlayerListener.onHealth += OnHealthChange;
		PlayerListener.onArmor += OnArmorChange;
		PlayerListener.onDamage += OnDamageChange;
		HelmetListener.onEquip += OnEquipHelmet;
		WeaponListener.onEquip += OnEquipWeapon;
		ArmorListener.onEquip += OnEquipArmor;
	}

	/// <summary>
	/// Reapplies min, max and value in the same order as LoadProgress, but leaves the level text
	/// alone.
	/// </summary>
	private void OnSkullChange() {
		int min = PlayerData.GetMinSkull ();
		int max = PlayerData.GetMaxSkull ();
		int value = PlayerData.GetSkull ();

		skull.minValue = min;
		skull.maxValue = max;
		skull.value = value;
	}

	/// <summary>
	/// Repeats all of LoadProgress, so a level change also resets the skull slider's range and
	/// value.
	/// </summary>
	private void OnLevelChange() {
		int min = PlayerData.GetMinSkull ();
		int max = PlayerData.GetMaxSkull ();
		int value = PlayerData.GetSkull ();
		int lvl = PlayerData.GetLevel ();

		skull.minValue = min;
		skull.maxValue = max;
		skull.value = value;
		level.text = lvl.ToString ();
	}

	/// <summary>
	/// Each resource and stat handler updates a single Text from one getter, mirroring the matching
	/// line of LoadResources or LoadStats.
	/// </summary>
	private void OnMoneyChange() {
		int money = PlayerData.GetMoney();
		this.money.text = money.ToString ();
	}

	private void OnVimersChange() {
		int vimers = PlayerData.GetVimers ();
		this.vimers.text = vimers.ToString ();
	}

	private void OnFuelChange() {
		int fuel = PlayerData.GetFuel ();
		this.fuel.text = fuel.ToString ();
	}

	private void OnHealthChange() {
		int health = PlayerData.GetHealth ();
		this.health.text = health.ToString ();
	}

	private void OnArmorChange() {
		int armor = PlayerData.GetArmor ();
		this.armor.text = armor.ToString ();
	}

	private void OnDamageChange() {
		int damage = PlayerData.GetDamage ();
		this.damage.text = damage.ToString ();
	}

	/// <summary>
	/// The event argument is ignored; the equipped ID is fetched again from HelmetData, so the icon
	/// and the character show what the data source reports as current.
	/// </summary>
	private void OnEquipHelmet(IDataObject data) {
		var helmetID = HelmetData.GetHelmetID ();
		var helmet = HelmetData.GetIcon (helmetID);

		this.helmetEquipment.sprite = helmet;
		this.character.SetHelmet(helmetID);
	}

	private void OnEquipWeapon(IDataObject data) {
		var weaponID = WeaponData.GetWeaponID ();
		var weapon = WeaponData.GetIcon (weaponID);

		this.weaponEquipment.sprite = weapon;
		this.character.SetWeapon (weaponID);
	}

	private void OnEquipArmor(IDataObject data) {
		var armorID = ArmorData.GetArmorID ();
		var armor = ArmorData.GetIcon (armorID);

		this.armorEquipment.sprite = armor;
		this.character.SetArmor (armorID);
	}

	#endregion
}
