/*
 * Chest screen that shows the player's level, money, vimers, fuel and chest count. It shows a buy
 * button when no chest is owned and an open button otherwise. On PostConstruct it fills every
 * label once, subscribes to player and chest listener events so each label is re-read from the
 * data when it changes, then sets the buttons. Button handlers either add another menu state on
 * top or close this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestMenu : Menu
{
	#region Dependencies

	[Inject]
	public IPlayerData playerData { get; set; }

	[Inject]
	public IChestData chestData { get; set; }

	[Inject]
	public IPlayerListener playerListener { get; set; }

	[Inject]
	public IChestListener chestListener { get; set; }

	#endregion dependencies

	#region Attributes

	[Header("Resources")]
	[SerializeField]
	private Text playerLevel;
	[SerializeField]
	private Text playerMoney;
	[SerializeField]
	private Text playerVimers;
	[SerializeField]
	private Text playerFuel;

	[Header("Info")]
	[SerializeField]
	private Text playerChests;

	[Header("Control")]
	[SerializeField]
	private GameObject buyButton;
	[SerializeField]
	private GameObject openButton;

	#endregion attributes

	#region Properties

	public override MenuState State
	{
		get { return MenuState.Chest; }
	}

	#endregion properties

	#region Methods

	/// <summary>
	/// DisplayChestShop and DisplayIAP both add the same Purchase state.
	/// </summary>
	public void DisplayChestShop()
	{
		DisplayAdditive(MenuState.Purchase);
	}
	public void DisplayChestHelp()
	{
		DisplayAdditive(MenuState.ChestHelp);
	}
	public void CloseChest()
	{
		Close(MenuState.Chest);
	}
	public void DisplayIAP()
	{
		DisplayAdditive(MenuState.Purchase);
	}
	public void Open()
	{
		DisplayAdditive(MenuState.ChestOpenDialog);
	}

	[PostConstruct]
	public void PostConstruct()
	{
		// Load supplies the starting values; the listener handlers only run on later changes, so
		// skipping Load would leave the labels unset until then.
		Load();
		Listen();
		RefreshButtons();
	}

	private void Load()
	{
		playerLevel.text = playerData.GetLevel().ToString();
		playerMoney.text = playerData.GetMoney().ToString();
		playerVimers.text = playerData.GetVimers().ToString();
		playerFuel.text = playerData.GetFuel().ToString();
		playerChests.text = chestData.ChestCount.ToString();
	}

	private void Listen()
	{
		playerListener.onLevel += OnLevelChange;
		playerListener.onMoney += OnMoneyChange;
		playerListener.onVimers += OnVimersChange;
		playerListener.onFuel += OnFuelChange;
		// Adding and removing chests share one handler, which also reruns RefreshButtons so the
		// buttons follow the count.
		chestListener.onAddChests += OnChestsesCountChange;
		chestListener.onRemoveChests += OnChestsesCountChange;
	}
	private void OnLevelChange()
	{
		int level = playerData.GetLevel();
		playerLevel.text = level.ToString();
	}
	private void OnMoneyChange()
	{
		int money = playerData.GetMoney();
		playerMoney.text = money.ToString();
	}
	private void OnVimersChange()
	{
		int vimers = playerData.GetVimers();
		playerVimers.text = vimers.ToString();
	}
	private void OnFuelChange()
	{
		int fuel = playerData.GetFuel();
		playerFuel.text = fuel.ToString();
	}
	private void OnChestsesCountChange()
	{
		RefreshButtons();
		playerChests.text = chestData.ChestCount.ToString();
	}

	private void RefreshButtons()
	{
		// With a count of 0 only buy is shown; with a count of 3 only open is shown.
		var hasChest = chestData.ChestCount > 0;
		buyButton.SetActive(!hasChest);
		openButton.SetActive(hasChest);
	}
	#endregion methods
}
