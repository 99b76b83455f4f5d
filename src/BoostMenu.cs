/*
 * Boost purchase popup that shows the player's resources. When BoostData reports a selection, it
 * fills in that boost's title, icon, formatted value and prices, then opens itself additively. The
 * boost ID is not stored here; Buy and OnSelectBoost each ask BoostData for the current one. A buy
 * event closes the popup. PostConstruct fills the resource labels and subscribes to player and
 * boost events once injection is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostMenu : Menu
{ 
	[SerializeField, Header ("Resource")]
	private Text playerLevel;
	[SerializeField]
	private Text playerMoney;
	[SerializeField]
	private Text playerVimers;
	[SerializeField]
	private Text playerFuel;

	[SerializeField, Header ("Boost")]
	private Text title;
	[SerializeField]
	private Image icon;
	[SerializeField]
	private Text value;
	[SerializeField]
	private Text boostMoney;
	[SerializeField]
	private Text boostVimers;
	[SerializeField]
	private GameObject moneyContainer;
	[SerializeField]
	private GameObject vimersContainer;

	[Inject]
	public IPlayerData PlayerData { get; set; }

	[Inject]
	public IBoostData BoostData { get; set; }

	[Inject]
	public IPlayerCommand PlayerCommand { get; set; }

	[Inject]
	public IBoostCommand BoostCommand { get; set; }

	[Inject]
	public IPlayerListener PlayerListener { get; set; }

	[Inject]
	public IBoostListener BoostListener { get; set; }

	public override MenuState State 
	{ 
		get { return MenuState.Boost; }
	}

	public void DisplayBoost ()
	{
		DisplayAdditive (MenuState.Boost);
	}

	public void CloseBoost ()
	{
		Close (MenuState.Boost);
	}


	public void DisplayIAP ()
	{	
		DisplayAdditive (MenuState.Purchase);
	}

	/// <summary>
	/// Only money is checked here; if it is short, the money alert opens and no buy command is
	/// sent.
	/// </summary>
	public void Buy ()
	{
		string id;
		bool hasMoney;

		id = BoostData.GetBoostID ();
		hasMoney = BoostData.CheckMoney (id);  

		if (hasMoney) 
		{
			BoostCommand.Buy (id);
		} 

		else 
		{
			DisplayAdditive (MenuState.MoneyAlert);
		}
	}

	[PostConstruct]
	public void PostConstruct ()
	{
		Load ();
		Listen ();
	}


	private void Load ()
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

	private void Listen ()
	{
		PlayerListener.onLevel += OnLevelChange;
		PlayerListener.onMoney += OnMoneyChange;
		PlayerListener.onVimers += OnVimersChange;
		PlayerListener.onFuel += OnFuelChange;

		BoostListener.onSelect += OnSelectBoost;
		BoostListener.onBuy += OnBuyBoost;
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

	/// <summary>
	/// Runs on each selection event and reads every field fresh for the ID that BoostData reports.
	/// </summary>
	private void OnSelectBoost ()
	{
		string id;
		string title;
		string mask;
		Sprite icon;
		int value;
		int money;
		int vimers;

		id = BoostData.GetBoostID ();
		title = BoostData.GetTitle (id);
		mask = BoostData.GetMask (id);
		icon = BoostData.GetIcon (id);
		value = BoostData.GetValue (id);
		money = BoostData.GetMoney (id);
		vimers = BoostData.GetVimers (id);

		this.title.text = title;
		this.icon.sprite = icon;
		// mask is a format string with a {0} slot, so mask "+{0}%" with value 20 gives "+20%".
		this.value.text = string.Format (mask, value);

		this.boostMoney.text = money.ToString ();
		this.boostVimers.text = vimers.ToString ();

		// A zero price hides its container, so a boost priced only in money shows just the money
		// row.
		moneyContainer.SetActive (money > 0);
		vimersContainer.SetActive (vimers > 0);

		// The menu opens only after its content has been filled in.
		DisplayBoost ();
	}

	/// <summary>
	/// Closes the popup on every buy event, whichever boost was bought.
	/// </summary>
	private void OnBuyBoost ()
	{
		CloseBoost ();
	}
}
