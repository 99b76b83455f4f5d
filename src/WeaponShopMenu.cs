/*
 * Drives the weapon shop screen. After injection it fills the player resource labels and builds
 * one scroll entry per weapon ID, keeping weaponIDs in the same order as the scroll children so
 * that a centred index maps straight to an ID. The selected weaponID is the shared state every
 * Display helper reads. Scroll selection, opening the menu, and buy, sell and unlock events
 * refresh the info, stats, controls and new-weapon marker; each resource event updates only its
 * own label.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using System.Collections.Generic;

public class WeaponShopMenu : Menu {
	#region Field
	[Header ("Resources")]
	[SerializeField] private Text playerLevel;
	[SerializeField] private Text playerMoney;
	[SerializeField] private Text playerVimers;
	[SerializeField] private Text playerFuel;

	[Header ("Info")]
	[SerializeField] private Text title;
	[SerializeField] private Text level;
	[SerializeField] private Text money;
	[SerializeField] private Text vimers;

	[Header ("Weapon")]
	[SerializeField] private WeaponView weaponPrefab;
	[SerializeField] private UIScrollCenter weaponScroll;
	[SerializeField] [Header ("Marker")] private GameObject weaponMarker;

	[Header ("Stats")]
	[SerializeField] private Text damage;
	[SerializeField] private Text penetration;

	[SerializeField] [Header ("Control")] private GameObject ownedContainer;
	[SerializeField] private GameObject lockedContainer;
	[SerializeField] private GameObject moneyContainer;
	[SerializeField] private GameObject vimersContainer;

	/// <summary>
	/// ID whose info, stats and controls are shown; it is set in LoadWeapon and SelectWeapon.
	/// </summary>
	private string weaponID;
	/// <summary>
	/// Its order matches the scroll children added in LoadWeapon, so index lookups line up.
	/// </summary>
	private List<string> weaponIDs;
	#endregion

	#region Inject
	[Inject] public IPlayerData PlayerData { get; set; }
	[Inject] public IWeaponData WeaponData { get; set; }
	[Inject] public IWeaponCommand WeaponCommand { get; set; }

	[Inject] public IPlayerListener PlayerListener { get; set; }
	[Inject] public IWeaponListener WeaponListener { get; set; }
	#endregion

	#region MenuState
	public override MenuState State {
		get { return MenuState.WeaponShop; }
	}
	#endregion

	#region Button
	public void DisplayWeaponShopHelp() {
		DisplayAdditive (MenuState.WeaponShopHelp);
	}

	public void DisplayIAP() {
		DisplayAdditive (MenuState.Purchase);
	}

	public void CloseWeaponShop() {
		Close (MenuState.WeaponShop);
	}

	/// <summary>
	/// Both checks run first, so one call can stack the money and vimers alerts; the buy command is
	/// issued whatever the checks return.
	/// </summary>
	public void Buy() {
		bool moneyCheck = WeaponData.CheckMoney (weaponID);
		bool vimersCheck = WeaponData.CheckVimers (weaponID);

		if (!moneyCheck) {
			DisplayAdditive (MenuState.MoneyAlert);
		}

		if (!vimersCheck) {
			DisplayAdditive (MenuState.VimersAlert);
		}

		WeaponCommand.Buy (weaponID);
	}
	#endregion

	#region Menu
	/// <summary>
	/// Reports a view of the current weapon before refreshing the panels, then centres the scroll
	/// on the last weapon still flagged new.
	/// </summary>
	protected override void OnDisplay () {
		WeaponCommand.View (weaponID);

		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
		DisplayMarker ();
		CenterToNew ();
	}
	#endregion

	#region MonoBehaviour
	[PostConstruct]
	public void PostConstruct() {
		Load ();
		Listen ();
	}

	/// <summary>
	/// Scroll centring drives selection only while the menu object is enabled.
	/// </summary>
	private void OnEnable() {
		weaponScroll.onCenter += SelectWeapon;
	}

	private void OnDisable () {
		weaponScroll.onCenter -= SelectWeapon;
	}
	#endregion

	#region Load
	/// <summary>
	/// Resources load before weapons; LoadWeapon also renders the panels for the first weapon.
	/// </summary>
	private void Load() {
		LoadResource ();
		LoadWeapon ();
	}

	private void LoadResource() {
		int level = PlayerData.GetLevel ();
		int money = PlayerData.GetMoney ();
		int vimers = PlayerData.GetVimers ();
		int fuel = PlayerData.GetFuel ();

		playerLevel.text = level.ToString ();
		playerMoney.text = money.ToString ();
		playerVimers.text = vimers.ToString ();
		playerFuel.text = fuel.ToString ();
	}

	private void LoadWeapon() {
		weaponIDs = WeaponData.GetAllWeaponIDs ();

		// The loop variable shadows the weaponID field; the field is set only after the loop.
		foreach (string weaponID in weaponIDs) {
			WeaponView weaponView = Instantiate (weaponPrefab) as WeaponView;

			weaponScroll.AddChild (weaponView.transform);

			Sprite icon = WeaponData.GetIcon (weaponID);
			weaponView.SetIcon (icon);
		}

		// Needs at least one ID, since an empty list throws here; the first weapon becomes the
		// initial selection.
		weaponID = weaponIDs [0];
		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
	}
	#endregion
	
	#region Listen
	private void Listen() {
		// Each resource event refreshes only its own label by rereading PlayerData.
		PlayerListener.onLevel += OnLevelChange;
		PlayerListener.onMoney += OnMoneyChange;
		PlayerListener.onVimers += OnVimersChange;
		PlayerListener.onFuel += OnFuelChange;

		WeaponListener.onBuy += OnBuyWeapon;
		WeaponListener.onSell += OnSellWeapon;
		WeaponListener.onUnlock += OnUnlockWeapon;
	}

	private void OnLevelChange() {
		int level = PlayerData.GetLevel ();
		playerLevel.text = level.ToString ();
	}

	private void OnMoneyChange() {
		int money = PlayerData.GetMoney ();
		playerMoney.text = money.ToString ();
	}

	private void OnVimersChange() {
		int vimers = PlayerData.GetVimers ();
		playerVimers.text = vimers.ToString ();
	}

	private void OnFuelChange() {
		int fuel = PlayerData.GetFuel ();
		playerFuel.text = fuel.ToString ();
	}

	/// <summary>
	/// Buying and selling both change ownership, so the controls and the marker are refreshed for
	/// the current selection.
	/// </summary>
	private void OnBuyWeapon(IDataObject data) {		
		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
		DisplayMarker ();
	}

	private void OnSellWeapon(IDataObject data) {
		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
		DisplayMarker ();
	}

	/// <summary>
	/// Unlocking refreshes info, stats and controls but leaves the new marker as it is.
	/// </summary>
	private void OnUnlockWeapon(IDataObject data) {
		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
	}
	#endregion

	#region Select
	private void SelectWeapon(int index) {
		// The index comes from the scroll's onCenter event and indexes weaponIDs directly.
		weaponID = weaponIDs [index];
		WeaponCommand.View (weaponID);

		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
		DisplayMarker ();
	}
	#endregion

	#region Display
	private void DisplayInfo() {
		string titleOfWeapon = WeaponData.GetTitle(weaponID);
		int levelOfWeapon = WeaponData.GetLevel(weaponID);
		int moneyOfWeapon = WeaponData.GetMoney (weaponID);
		int vimersOfWeapon = WeaponData.GetVimers (weaponID);

		title.text = titleOfWeapon;
		level.text = levelOfWeapon.ToString();
		money.text = moneyOfWeapon.ToString();
		vimers.text = vimersOfWeapon.ToString();
	}

	private void DisplayStats() {
		int damageOfWeapon = WeaponData.GetDamage (weaponID);
		int rateOfWeapon = WeaponData.GetRate (weaponID);
		int penetrationOfWeapon = WeaponData.GetPenetration (weaponID);
		int healthEffectOfWeapon = WeaponData.GetHealthEffect (weaponID);
		int durabilityEffectOfWeapon = WeaponData.GetDurabilityEffect (weaponID);
		int damageEffectOfWeapon = WeaponData.GetDamageEffect (weaponID);
		int moneyEffectOfWeapon = WeaponData.GetMoneyEffect (weaponID);

		damage.text = damageOfWeapon.ToString ();
		penetration.text = penetrationOfWeapon.ToString ();
	}

	/// <summary>
	/// A price above zero in a currency is what lets that currency's container show.
	/// </summary>
	private void DisplayControl() {
		bool ownedOfWeapon =  WeaponData.CheckOwned(weaponID);
		bool unlockedOfWeapon = WeaponData.CheckLevel(weaponID);
		bool hasMoneyOfWeapon = WeaponData.GetMoney (weaponID) > 0;
		bool hasVimersOfWeapon = WeaponData.GetVimers (weaponID) > 0;

		ownedContainer.SetActive (ownedOfWeapon);
		// The locked container shows whenever CheckLevel fails, regardless of ownership.
		lockedContainer.SetActive (!unlockedOfWeapon);
		// A price shows only for a weapon that is not owned and is unlocked; for example, unowned,
		// unlocked, money 500 and vimers 0 shows the money container only.
		moneyContainer.SetActive (!ownedOfWeapon &&  unlockedOfWeapon ? hasMoneyOfWeapon : false);
		vimersContainer.SetActive (!ownedOfWeapon && unlockedOfWeapon ? hasVimersOfWeapon : false);

	}

	private void DisplayMarker() {
		// The marker reflects the new flag read before ViewNew, so it stays visible for this
		// viewing.
		bool isNew = WeaponData.CheckNew (weaponID);
		weaponMarker.SetActive (isNew);

		if (isNew) {
			WeaponCommand.ViewNew (weaponID);
		}
	}
		
	/// <summary>
	/// Scans from the end, so the highest-index new weapon wins; if no weapon is new, the scroll
	/// stays put.
	/// </summary>
	private void CenterToNew() {
		int weaponCount = weaponIDs.Count;

		for (int index = weaponCount - 1; index >= 0; index--) {
			string weaponID = weaponIDs [index];
			bool isNew = WeaponData.CheckNew (weaponID);

			if (isNew) {
				weaponScroll.Center (index);
				return;
			}
		}
	}
	#endregion

	#region Action
	private void CreateWeapon(string weaponID) {
		WeaponView weaponView = Instantiate (weaponPrefab) as WeaponView;

		weaponScroll.AddChild (weaponView.transform);

		Sprite icon = WeaponData.GetIcon (weaponID);
		weaponView.SetIcon (icon);

		weaponIDs.Add (weaponID);
	}

	private void RemoveReapon(string weaponID) {
		int index = weaponIDs.IndexOf (weaponID);
		weaponIDs.RemoveAt (index);

		weaponScroll.RemoveChild (index);
	}
	#endregion
}
