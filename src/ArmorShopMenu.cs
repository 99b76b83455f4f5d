/*
 * Shop screen for armor that shows the player's resources, a scrollable row of armor cards, and
 * the selected armor's title, prices, stats and purchase controls. After injection, PostConstruct
 * builds one card per armor ID and subscribes to player and armor events. armorIDs and the scroll
 * children are built in the same order, so a scroll index maps straight to an ID. The armorID
 * field holds the current selection, and every Display method reads it, so it must be set before
 * they run. Selection changes and buy, sell and unlock events all re-run the same display steps
 * against ArmorData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ArmorShopMenu : Menu
{
	[SerializeField, Header ("Resources")]
	private Text playerLevel;
	[SerializeField]
	private Text playerMoney;
	[SerializeField]
	private Text playerVimers;
	[SerializeField]
	private Text playerFuel;

	[SerializeField, Header ("Info")]
	private Text title;
	[SerializeField]
	private Text level;
	[SerializeField]
	private Text money;
	[SerializeField]
	private Text vimers;

	[SerializeField, Header ("Armor")]
	private ArmorView armorPrefab;
	[SerializeField]
	private UIScrollCenter armorScroll;

	[SerializeField, Header ("Marker")]
	private GameObject armorMarker;

	[SerializeField, Header ("Stats")]
	private Text health;
	[SerializeField]
	private Text armor;

	[SerializeField, Header ("Control")]
	private GameObject ownedContainer;
	[SerializeField]
	private GameObject lockedContainer;
	[SerializeField]
	private GameObject moneyContainer;
	[SerializeField]
	private GameObject vimersContainer;

	/// <summary>
	/// Currently selected armor. It starts as the first loaded ID and changes each time the scroll
	/// centers a card.
	/// </summary>
	private string armorID;
	/// <summary>
	/// Kept in the same order as the cards added to armorScroll, so index i here is card i there.
	/// </summary>
	private List<string> armorIDs;

	[Inject]
	public IPlayerData PlayerData { get; set; }

	[Inject]
	public IArmorData ArmorData { get; set; }

	[Inject]
	public IArmorCommand ArmorCommand { get; set; }

	[Inject]
	public IPlayerListener PlayerListener { get; set; }

	[Inject]
	public IArmorListener ArmorListener { get; set; }

	public override MenuState State 
	{ 
		get { return MenuState.ArmorShop; }
	}

	public void DisplayArmorShopHelp ()
	{
		DisplayAdditive (MenuState.ArmorShopHelp);
	}

	public void DisplayIAP ()
	{	
		DisplayAdditive (MenuState.Purchase);
	}

	public void CloseArmorShop ()
	{
		Close (MenuState.ArmorShop);
	}

	/// <summary>
	/// Money and vimers are checked separately, so a shortfall in both opens both alerts, one over
	/// the other.
	/// </summary>
	public void Buy ()
	{
		bool affordable;
		bool fuelerbale;

		affordable = ArmorData.CheckMoney (armorID);
		fuelerbale = ArmorData.CheckVimers (armorID);

		if (!affordable) 
		{
			DisplayAdditive (MenuState.MoneyAlert);
		}

		if (!fuelerbale) 
		{
			DisplayAdditive (MenuState.VimersAlert);
		}

		ArmorCommand.Buy (armorID);
	}

	protected override void OnDisplay ()
	{
		// The view is registered before the panels refresh, so they read the state after viewing.
		ArmorCommand.View (armorID);

		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
		DisplayMarker ();

		// Runs last, after the panels are refreshed; if no armor is new, the scroll position is
		// left as it was.
		CenterToNew ();
	}


	/// <summary>
	/// Runs after the injected properties are set, which both Load and Listen depend on.
	/// </summary>
	[PostConstruct]
	public void PostConstruct ()
	{
		Load ();
		Listen ();
	}


	private void OnEnable ()
	{
		// Paired with the removal in OnDisable, so centering drives the selection only while this
		// menu is enabled.
		armorScroll.onCenter += SelectArmor;
	}

	private void OnDisable ()
	{
		armorScroll.onCenter -= SelectArmor;
	}


	private void Load ()
	{
		LoadResource ();
		LoadArmor ();
	}

	private void LoadResource ()
	{
		int level;
		int money;
		int vimers;
		int fuel;

		level = PlayerData.GetLevel ();
		money = PlayerData.GetMoney ();
		vimers = PlayerData.GetVimers ();
		fuel = PlayerData.GetFuel ();

		playerLevel.text = level.ToString ();
		playerMoney.text = money.ToString ();
		playerVimers.text = vimers.ToString ();
		playerFuel.text = fuel.ToString ();
	}

	private void LoadArmor ()
	{
		ArmorView view;

		armorIDs = ArmorData.GetAllArmorIDs ();

		foreach (string id in armorIDs) 
		{
			// Cards are added in list order, which is what lets SelectArmor turn a scroll index
			// into an ID.
			view = Instantiate (armorPrefab);

			armorScroll.AddChild (view.transform);

			Sprite icon;

			icon = ArmorData.GetIcon (id);
			view.SetIcon (icon);
		}

		// Requires at least one ID, because an empty list makes this index throw.
		armorID = armorIDs [0];

		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
	}


	private void Listen ()
	{
		PlayerListener.onLevel += OnLevelChange;
		PlayerListener.onMoney += OnMoneyChange;
		PlayerListener.onVimers += OnVimersChange;
		PlayerListener.onFuel += OnFuelChange;

		ArmorListener.onBuy += OnBuyArmor;
		ArmorListener.onSell += OnSellArmor;
		ArmorListener.onUnlock += OnUnlockArmor;
	}

	private void OnLevelChange ()
	{
		int level;

		level = PlayerData.GetLevel ();
		playerLevel.text = level.ToString ();
	}

	private void OnMoneyChange ()
	{
		int money;

		money = PlayerData.GetMoney ();
		playerMoney.text = money.ToString ();
	}

	private void OnVimersChange ()
	{
		int vimers;

		vimers = PlayerData.GetVimers ();
		playerVimers.text = vimers.ToString ();
	}

	private void OnFuelChange ()
	{
		int fuel;

		fuel = PlayerData.GetFuel ();
		playerFuel.text = fuel.ToString ();
	}

	private void OnBuyArmor (IDataObject data)
	{
		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
		DisplayMarker ();
	}

	private void OnSellArmor (IDataObject data)
	{
		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
		DisplayMarker ();
	}

	private void OnUnlockArmor (IDataObject data)
	{
		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
	}

	/// <summary>
	/// The index comes from the scroll and is valid for armorIDs only while both sequences keep the
	/// same order.
	/// </summary>
	private void SelectArmor (int index)
	{
		armorID = armorIDs [index];

		ArmorCommand.View (armorID);

		DisplayInfo ();
		DisplayStats ();
		DisplayControl ();
		DisplayMarker ();
	}


	private void DisplayInfo ()
	{
		string title;
		int level;
		int money;
		int vimers;

		title = ArmorData.GetTitle (armorID);
		level = ArmorData.GetLevel (armorID);
		money = ArmorData.GetMoney (armorID);
		vimers = ArmorData.GetVimers (armorID);

		this.title.text = title;
		this.level.text = level.ToString ();
		this.money.text = money.ToString ();
		this.vimers.text = vimers.ToString ();
	}

	private void DisplayStats ()
	{
		int health;
		int armor;
		int durability;
		int healthEffect;
		int durabilityEffect;
		int damageEffect;
		int moneyEffect;

		health = ArmorData.GetHealth (armorID);
		armor = ArmorData.GetArmor (armorID);
		durability = ArmorData.GetDurability (armorID);

		healthEffect = ArmorData.GetHealthEffect (armorID);
		durabilityEffect = ArmorData.GetDurabilityEffect (armorID);
		damageEffect = ArmorData.GetDamageEffect (armorID);
		moneyEffect = ArmorData.GetMoneyEffect (armorID);

		this.health.text = health.ToString ();
		this.armor.text = armor.ToString ();
	}

	/// <summary>
	/// Example: not owned, level met, money price 500 and vimers price 0 shows the money container
	/// and hides the vimers, owned and locked ones. The locked container follows only the level
	/// check, regardless of ownership.
	/// </summary>
	private void DisplayControl ()
	{
		bool owned;
		bool availabel;
		bool hasMoney;
		bool hasVimers;

		owned = ArmorData.CheckOwned (armorID);
		availabel = ArmorData.CheckLevel (armorID);

		hasMoney = ArmorData.GetMoney (armorID) > 0;
		hasVimers = ArmorData.GetVimers (armorID) > 0;

		ownedContainer.SetActive (owned);
		lockedContainer.SetActive (!availabel);
		moneyContainer.SetActive (!owned && availabel && hasMoney);
		vimersContainer.SetActive (!owned && availabel && hasVimers);
	}

	private void DisplayMarker ()
	{
		bool isNew;

		// The new flag is read before ViewNew is sent, so the marker stays visible for this
		// viewing.
		isNew = ArmorData.CheckNew (armorID);
		armorMarker.SetActive (isNew);

		if (isNew) 
		{
			ArmorCommand.ViewNew (armorID);
		}
	}


	/// <summary>
	/// Walks from the last index down and centers the first new armor it finds, so the
	/// highest-indexed new armor wins. For example, with IDs [a, b, c] where a and c are new, index
	/// 2 is centered.
	/// </summary>
	private void CenterToNew ()
	{
		int count;
		string armorID;
		bool isNew;

		count = armorIDs.Count;

		for (int index = count - 1; index >= 0; index--) 
		{
			armorID = armorIDs [index];
			isNew = ArmorData.CheckNew (armorID);

			if (isNew) 
			{
				armorScroll.Center (index);
				return;
			}
		}
	}


	/// <summary>
	/// Appends both a card and the ID at the end, keeping the two sequences aligned.
	/// </summary>
	private void CreateArmor (string armorID)
	{
		ArmorView view;

		view = Instantiate (armorPrefab);

		armorScroll.AddChild (view.transform);

		Sprite icon;

		icon = ArmorData.GetIcon (armorID);
		view.SetIcon (icon);

		armorIDs.Add (armorID);
	}

	/// <summary>
	/// Removes the same index from both sequences so that later indices stay matched.
	/// </summary>
	private void RemoveArmor (string armorID)
	{
		int index;

		index = armorIDs.IndexOf (armorID);
		armorIDs.RemoveAt (index);

		armorScroll.RemoveChild (index);
	}
}
