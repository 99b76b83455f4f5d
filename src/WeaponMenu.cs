/*
 * An inventory menu for owned weapons. It shows player resources in a centering scroll and the
 * selected weapon's title, level, sell price, damage, penetration and equip, unequip and sell
 * controls. The post-construct call fills the scroll from GetWeaponIDs in list order and selects
 * the first weapon. Scroll indices map back into weaponIDs, and weaponID holds the selection that
 * the Display methods read. Buy and sell events append or remove scroll entries, while equip and
 * unequip events redraw the panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeaponMenu : Menu
{
	#region Inspector

	[Header("Resources")]
	[SerializeField] private Text playerLevel;
	[SerializeField] private Text playerMoney;
	[SerializeField] private Text playerVimers;
	[SerializeField] private Text playerFuel;

	[Header("Info")]
	[SerializeField] private Text title;
	[SerializeField] private Text level;
	[SerializeField] private Text sell;

	[Header("Weapon")]
	[SerializeField] private WeaponView weaponPrefab;
	[SerializeField] private UIScrollCenter weaponScroll;

	[Header("Stats")]
	[SerializeField] private Text damage;
	[SerializeField] private Text penetration;

	[Header("Control")]
	[SerializeField] private GameObject equipContainer;
	[SerializeField] private GameObject unequipContainer;
	[SerializeField] private GameObject sellContainer;

	#endregion

	/// <summary>
	/// The selected weapon. It is set to the first ID at load and then by each scroll centering.
	/// </summary>
	private string weaponID;
	/// <summary>
	/// This list must match the scroll's child order, because the same index is used for both in
	/// SelectWeapon and RemoveWeapon.
	/// </summary>
	private List<string> weaponIDs;
	
	[Inject] public IPlayerData playerData { get; set; }
	[Inject] public IWeaponData weaponData { get; set; }
	[Inject] public IWeaponCommand weaponCommand { get; set; }

	[Inject] public IPlayerListener playerListener { get; set; }
	[Inject] public IWeaponListener weaponListener { get; set; }

	#region Implementations

	public override MenuState State
	{
		get { return MenuState.Weapon; }
	}

	public void DisplayWeaponHelp()
	{
		DisplayAdditive(MenuState.WeaponHelp);
	}

	public void DisplayIAP()
	{
		DisplayAdditive(MenuState.Purchase);
	}

	public void CloseWeapon()
	{
		Close(MenuState.Weapon);
	}

	/// <summary>
	/// Sell, Equip and Unequip only issue commands. The visible changes arrive later through the
	/// weaponListener handlers.
	/// </summary>
	public void Sell()
	{
		weaponCommand.Sell(weaponID);
	}
	
	public void Equip()
	{
		weaponCommand.Equip(weaponID);
	}

	public void Unequip()
	{
		weaponCommand.Unequip(weaponID);
	}

	#endregion

	#region Lifecycle

	[PostConstruct]
	public void PostConstruct()
	{
		Load();
		Listen();
	}

	/// <summary>
	/// Runs the base behaviour first, then reports that the current weapon was viewed.
	/// </summary>
	protected override void OnDisplay()
	{
		base.OnDisplay();
		weaponCommand.View(weaponID);
	}

	private void OnEnable()
	{
		weaponScroll.onCenter += SelectWeapon;
	}

	private void OnDisable()
	{
		weaponScroll.onCenter -= SelectWeapon;
	}

	#endregion

	#region Load

	private void Load()
	{
		LoadResource();
		LoadWeapon();
	}

	private void LoadResource()
	{
		var level = playerData.GetLevel();
		var money = playerData.GetMoney();
		var vimers = playerData.GetVimers();
		var fuel = playerData.GetFuel();

		playerLevel.text = level.ToString();
		playerMoney.text = money.ToString();
		playerVimers.text = vimers.ToString();
		playerFuel.text = fuel.ToString();
	}

	private void LoadWeapon()
	{
		weaponIDs = weaponData.GetWeaponIDs();
		
		foreach (var weaponID in weaponIDs)
		{
			var weaponView = Instantiate(weaponPrefab);
			weaponScroll.AddChild(weaponView.transform);

			var icon = weaponData.GetIcon(weaponID);
			weaponView.SetIcon(icon);
		}

		// An empty list makes this index throw.
		weaponID = weaponIDs[0];
		DisplayInfo();
		DisplayStats();
		DisplayControl();
	}

	#endregion

	#region Listeners

	private void Listen()
	{
		playerListener.onLevel += OnLevelChange;
		playerListener.onMoney += OnMoneyChange;
		playerListener.onVimers += OnVimersChange;
		playerListener.onFuel += OnFuelChange;

		weaponListener.onBuy += OnBuyWeapon;
		weaponListener.onSell += OnSellWeapon;
		weaponListener.onEquip += OnEquipWeapon;
		weaponListener.onUnequip += OnUnequipWeapon;
	}

	private void OnLevelChange()
	{
		var level = playerData.GetLevel();
		playerLevel.text = level.ToString();
	}
	
	private void OnMoneyChange()
	{
		var money = playerData.GetMoney();
		playerMoney.text = money.ToString();
	}
	
	private void OnVimersChange()
	{
		var vimers = playerData.GetVimers();
		playerVimers.text = vimers.ToString();
	}
	
	private void OnFuelChange()
	{
		var fuel = playerData.GetFuel();
		playerFuel.text = fuel.ToString();
	}

	/// <summary>
	/// The event data carries the weapon under the "weaponID" key, and the weapon is appended to
	/// the end of both the list and the scroll.
	/// </summary>
	private void OnBuyWeapon(IDataObject data)
	{
		var weaponID = data.GetString("weaponID");
		CreateWeapon(weaponID);
	}

	/// <summary>
	/// Removes the sold weapon's entry from the list and the scroll by its position in weaponIDs.
	/// </summary>
	private void OnSellWeapon(IDataObject data)
	{
		var weaponID = data.GetString("weaponID");
		RemoveWeapon(weaponID);
	}

	private void OnEquipWeapon(IDataObject data)
	{
		DisplayInfo();
		DisplayStats();
		DisplayControl();
	}

	private void OnUnequipWeapon(IDataObject data)
	{
		DisplayInfo();
		DisplayStats();
		DisplayControl();
	}

	#endregion

	#region Select

	private void SelectWeapon(int index)
	{
		weaponID = weaponIDs[index];
		weaponCommand.View(weaponID);

		DisplayInfo();
		DisplayStats();
		DisplayControl();
	}

	#endregion

	#region Display

	private void DisplayInfo()
	{
		var title = weaponData.GetTitle(weaponID);
		var level = weaponData.GetLevel(weaponID);
		var sell = weaponData.GetSell(weaponID);

		this.title.text = title;
		this.level.text = level.ToString();
		this.sell.text = sell.ToString();
	}

	private void DisplayStats()
	{
		var damage = weaponData.GetDamage(weaponID);
		var rate = weaponData.GetRate(weaponID);
		var penetration = weaponData.GetPenetration(weaponID);
		var healthEffect = weaponData.GetHealthEffect(weaponID);
		var durabilityEffect = weaponData.GetDurabilityEffect(weaponID);
		var damageEffect = weaponData.GetDamageEffect(weaponID);
		var moneyEffect = weaponData.GetMoneyEffect(weaponID);

		this.damage.text = damage.ToString();
		this.penetration.text = penetration.ToString();
	}

	/// <summary>
	/// Equip is offered whenever the weapon is not equipped. Unequip is offered only when it is
	/// equipped and not the default. Sell is offered only when it is neither equipped nor the
	/// default. Example: an equipped default weapon shows no control, and an unequipped default
	/// weapon shows only equip.
	/// </summary>
	private void DisplayControl()
	{
		var isEquip = weaponData.CheckEquip(weaponID);
		var isDefault = weaponData.CheckDefault(weaponID);

		equipContainer.SetActive(!isEquip);
		unequipContainer.SetActive(isEquip && !isDefault);
		sellContainer.SetActive(!isEquip && !isDefault);
	}

	#endregion

	#region Weapon

	/// <summary>
	/// The view and the ID are appended together, so the new scroll child index matches its list
	/// index.
	/// </summary>
	private void CreateWeapon(string weaponID)
	{
		var weaponView = Instantiate(weaponPrefab);
		weaponScroll.AddChild(weaponView.transform);
		
		var icon = weaponData.GetIcon(weaponID);
		weaponView.SetIcon(icon);
		
		weaponIDs.Add(weaponID);
	}

	private void RemoveWeapon(string weaponID)
	{
		// If the ID is absent, IndexOf returns -1 and RemoveAt throws ArgumentOutOfRangeException.
		var index = weaponIDs.IndexOf(weaponID);
		weaponIDs.RemoveAt(index);
		weaponScroll.RemoveChild(index);
	}

	#endregion
}
