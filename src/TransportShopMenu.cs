/*
 * A shop menu that lists every transport in a centering scroll, shows the player's level, money,
 * vimers and fuel, and shows the selected transport's price, stats and buy controls. The
 * injector's post-construct call builds the scroll in the order of transportIDs and selects the
 * first entry. After that, the index the scroll reports on centering is mapped back into
 * transportIDs, so the list and the scroll's children must stay in the same order. The transportID
 * field is the shared selection that every Display method reads. Player events rewrite the
 * resource texts, and transport events redraw the panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TransportShopMenu : Menu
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
	[SerializeField] private Text money;
	[SerializeField] private Text vimers;

	[Header("Transport")]
	[SerializeField] private TransportView transportPrefab;
	[SerializeField] private UIScrollCenter transportScroll;

	[Header("Marker")]
	[SerializeField] private GameObject transportMarker;

	[Header("Stats")]
	[SerializeField] private Text capacity;
	[SerializeField] private Text consumption;
	[SerializeField] private Text refuel;

	[Header("Control")]
	[SerializeField] private GameObject ownedContainer;
	[SerializeField] private GameObject lockedContainer;
	[SerializeField] private GameObject moneyContainer;
	[SerializeField] private GameObject vimersContainer;

	#endregion

	/// <summary>
	/// The currently shown transport. LoadTransport sets it first, then each scroll centering
	/// replaces it, and Buy plus every Display method read it.
	/// </summary>
	private string transportID;
	/// <summary>
	/// Index i here must be the scroll's child i, because SelectTransport and RemoveTransport use
	/// one index for both.
	/// </summary>
	private List<string> transportIDs;
	
	[Inject] public IPlayerData PlayerData { get; set; }
	[Inject] public ITransportData TransportData { get; set; }
	[Inject] public ITransportCommand TransportCommand { get; set; }

	[Inject] public IPlayerListener PlayerListener { get; set; }
	[Inject] public ITransportListener TransportListener { get; set; }

	#region Implementations

	public override MenuState State
	{
		get { return MenuState.TransportShop; }
	}

	public void DisplayTransportShopHelp()
	{
		DisplayAdditive(MenuState.TransportShopHelp);
	}

	public void DisplayIAP()
	{
		DisplayAdditive(MenuState.Purchase);
	}

	public void CloseTransportShop()
	{
		Close(MenuState.TransportShop);
	}

	public void Buy()
	{
		// Each failed currency check opens its own alert on top of this menu, so both alerts can
		// appear at once.
		var isMoney = TransportData.CheckMoney(transportID);
		var isVimers = TransportData.CheckVimers(transportID);
		
		if (!isMoney) DisplayAdditive(MenuState.MoneyAlert);
		if (!isVimers) DisplayAdditive(MenuState.VimersAlert);
		
		TransportCommand.Buy(transportID);
	}

	/// <summary>
	/// Runs each time the menu is shown and refreshes every panel for the current selection. It
	/// then moves the scroll to a new transport, if there is one.
	/// </summary>
	protected override void OnDisplay()
	{
		TransportCommand.View(transportID);
		DisplayInfo();
		DisplayStats();
		DisplayControl();
		DisplayMarker();
		CenterToNew();
	}

	#endregion

	#region Lifecycle

	[PostConstruct]
	public void PostConstruct()
	{
		Load();
		Listen();
	}

	private void OnEnable()
	{
		// The handler is added here and removed in OnDisable, so scroll centering drives the
		// selection only while this object is enabled, and re-enabling never adds a second
		// handler.
		transportScroll.onCenter += SelectTransport;
	}

	private void OnDisable()
	{
		transportScroll.onCenter -= SelectTransport;
	}

	#endregion

	#region Load

	private void Load()
	{
		LoadResource();
		LoadTransport();
	}

	private void LoadResource()
	{
		var level = PlayerData.GetLevel();
		var money = PlayerData.GetMoney();
		var vimers = PlayerData.GetVimers();
		var fuel = PlayerData.GetFuel();
		
		playerLevel.text = level.ToString();
		playerMoney.text = money.ToString();
		playerVimers.text = vimers.ToString();
		playerFuel.text = fuel.ToString();
	}

	private void LoadTransport()
	{
		transportIDs = TransportData.GetAllTransportIDs();
		
		foreach (var transportID in transportIDs)
		{
			// Views are added in list order, so child i of the scroll shows transportIDs[i].
			var transportView = Instantiate(transportPrefab);
			transportScroll.AddChild(transportView.transform);

			var icon = TransportData.GetIcon(transportID);
			transportView.SetIcon(icon);
		}

		// An empty list makes this index throw. At load, no View command is sent and the marker is
		// not updated.
		transportID = transportIDs[0];
		DisplayInfo();
		DisplayStats();
		DisplayControl();
	}

	#endregion

	#region Listeners

	private void Listen()
	{
		PlayerListener.onLevel += OnLevelChange;
		PlayerListener.onMoney += OnMoneyChange;
		PlayerListener.onVimers += OnVimersChange;
		PlayerListener.onFuel += OnFuelChange;

		TransportListener.onBuy += OnBuyTransport;
		TransportListener.onSell += OnSellTransport;
		TransportListener.onUnlock += OnUnlockTransport;
	}

	private void OnLevelChange()
	{
		var level = PlayerData.GetLevel();
		playerLevel.text = level.ToString();
	}

	private void OnMoneyChange()
	{
		var money = PlayerData.GetMoney();
		playerMoney.text = money.ToString();
	}

	private void OnVimersChange()
	{
		var vimers = PlayerData.GetVimers();
		playerVimers.text = vimers.ToString();
	}

	private void OnFuelChange()
	{
		var fuel = PlayerData.GetFuel();
		playerFuel.text = fuel.ToString();
	}

	/// <summary>
	/// The event data is not read. The panels are redrawn for whatever transport is selected.
	/// </summary>
	private void OnBuyTransport(IDataObject data)
	{
		DisplayInfo();
		DisplayStats();
		DisplayControl();
		DisplayMarker();
	}

	private void OnSellTransport(IDataObject data)
	{
		DisplayInfo();
		DisplayStats();
		DisplayControl();
		DisplayMarker();
	}

	/// <summary>
	/// Unlocking refreshes the panels but leaves the new marker as it was.
	/// </summary>
	private void OnUnlockTransport(IDataObject data)
	{
		DisplayInfo();
		DisplayStats();
		DisplayControl();
	}

	#endregion

	#region Select

	/// <summary>
	/// The index comes from the scroll's onCenter event and must lie within transportIDs.
	/// </summary>
	private void SelectTransport(int index)
	{
		transportID = transportIDs[index];

		TransportCommand.View(transportID);
		
		DisplayInfo();
		DisplayStats();
		DisplayControl();
		DisplayMarker();
	}

	#endregion

	#region Display

	private void DisplayInfo()
	{
		var title = TransportData.GetTitle(transportID);
		var level = TransportData.GetLevel(transportID);
		var money = TransportData.GetMoney(transportID);
		var vimers = TransportData.GetVimers(transportID);
		
		this.title.text = title;
		this.level.text = level.ToString();
		this.money.text = money.ToString();
		this.vimers.text = vimers.ToString();
	}

	private void DisplayStats()
	{
		var capacity = TransportData.GetCapacity(transportID);
		var consumption = TransportData.GetConsumption(transportID);
		var refuel = TransportData.GetRefuel(transportID);

		this.capacity.text = capacity.ToString();
		// Consumption is shown with one decimal, so 3 becomes "3.0". Refuel is shown as a
		// multiplier, so 1.5 becomes "x1.5".
		this.consumption.text = consumption.ToString("F1");
		this.refuel.text = string.Format("x{0:0.0}", refuel);
	}

	/// <summary>
	/// Example: a transport that is not owned, has its level met, costs 500 money and 0 vimers
	/// shows only the money container. An owned transport whose level check fails shows both the
	/// owned and the locked containers.
	/// </summary>
	private void DisplayControl()
	{
		var isOwned = TransportData.CheckOwned(transportID);
		var isLevel = TransportData.CheckLevel(transportID);
		var isMoney = TransportData.GetMoney(transportID) > 0;
		var isVimers = TransportData.GetVimers(transportID) > 0;

		ownedContainer.SetActive(isOwned);
		lockedContainer.SetActive(!isLevel);
		moneyContainer.SetActive(!isOwned && isLevel && isMoney);
		vimersContainer.SetActive(!isOwned && isLevel && isVimers);
	}
	
	private void DisplayMarker()
	{
		// When the transport is new, the marker is shown and ViewNew is reported for it.
		var isNew = TransportData.CheckNew(transportID);

		transportMarker.SetActive(isNew);

		if (isNew)
		{
			TransportCommand.ViewNew(transportID);
		}
	}

	#endregion

	#region CenterNew

	/// <summary>
	/// The scan runs from the last entry to the first, so the new transport with the highest index
	/// is centered. If none is new, the scroll does not move.
	/// </summary>
	private void CenterToNew()
	{
		var total = transportIDs.Count;

		for (var i = total - 1; i >= 0; i--)
		{
			var transportID = transportIDs[i];
			var isNew = TransportData.CheckNew(transportID);

			if (isNew)
			{
				transportScroll.Center(i);
				break;
			}
		}
	}

	#endregion

	#region Transport

	/// <summary>
	/// The view and the ID are appended together, which keeps scroll children and transportIDs
	/// aligned.
	/// </summary>
	private void CreateTransport(string transportID)
	{
		var transportView = Instantiate(transportPrefab);
		transportScroll.AddChild(transportView.transform);
		
		var icon = TransportData.GetIcon(transportID);
		transportView.SetIcon(icon);
		
		transportIDs.Add(transportID);
	}

	private void RemoveTransport(string transportID)
	{
		// If the ID is absent, IndexOf returns -1 and RemoveAt throws ArgumentOutOfRangeException.
		// The list and the scroll are trimmed at the same index.
		var index = transportIDs.IndexOf(transportID);
		transportIDs.RemoveAt(index);
		transportScroll.RemoveChild(index);
	}

	#endregion
}
