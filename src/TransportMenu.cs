/*
 * Drives the transport screen, where the player scrolls through owned transports, sees one
 * transport's details and equips, unequips or sells it. Load fills the resource labels, builds one
 * scroll child per ID from ITransportData and selects the first ID. After that, the index from the
 * scroll's onCenter picks the selected ID out of transportIDs. Buy and sell events add or remove
 * entries in both the scroll and the list, equip and unequip events redraw the panels, and the
 * buttons pass the selected ID to ITransportCommand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TransportMenu : Menu
{
    [SerializeField, Header("Resources")]
    private Text playerLevel = default;
    [SerializeField]
    private Text playerMoney = default;
    [SerializeField]
    private Text playerVimers = default;
    [SerializeField]
    private Text playerFuel = default;

    [SerializeField, Header("Info")]
    private Text title = default;
    [SerializeField]
    private Text level = default;
    [SerializeField]
    private Text sell = default;

    [SerializeField, Header("Transport")]
    private TransportView transportPrefab = default;
    [SerializeField]
    private UIScrollCenter transportScroll = default;

    [SerializeField, Header("Stats")]
    private Text capacity = default;
    [SerializeField]
    private Text consumption = default;
    [SerializeField]
    private Text refuel = default;

    [SerializeField, Header("Control")]
    private GameObject equipContainer = default;
    [SerializeField]
    private GameObject unequipContainer = default;
    [SerializeField]
    private GameObject sellContainer = default;

    /// <summary>
    /// ID of the transport whose details are on screen. Load sets it to the first entry, and each
    /// scroll center replaces it.
    /// </summary>
    private string transportID;
    /// <summary>
    /// Kept in the same order as the scroll's children, because SelectTransport and RemoveTransport
    /// use a single index for both.
    /// </summary>
    private List<string> transportIDs;

    [Inject]
    public IPlayerData playerData { get; set; }
    [Inject]
    public ITransportData transportData { get; set; }

    [Inject]
    public ITransportCommand transportCommand { get; set; }

    [Inject]
    public IPlayerListener playerListener { get; set; }
    [Inject]
    public ITransportListener trasnportListener { get; set; }

    public override MenuState State => MenuState.Transport;

    public void DisplayTransportHelp()
    {
        DisplayAdditive(MenuState.TransportHelp);
    }

    public void CloseTransport()
    {
        Close(MenuState.Transport);
    }

    public void DisplayIAP()
    {
        DisplayAdditive(MenuState.Purchase);
    }

    /// <summary>
    /// Sell, Equip and Unequip act on the selected transportID; the screen changes only when the
    /// matching listener event comes back.
    /// </summary>
    public void Sell()
    {
        this.transportCommand.Sell(this.transportID);
    }

    public void Equip()
    {
        this.transportCommand.Equip(this.transportID);
    }

    public void Unequip()
    {
        this.transportCommand.Unequip(this.transportID);
    }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    /// <summary>
    /// Each time the menu is displayed, the selected transport is reported to
    /// ITransportCommand.View, just as SelectTransport does when the scroll moves.
    /// </summary>
    protected override void OnDisplay()
    {
        base.OnDisplay();
        transportCommand.View(transportID);
    }

    /// <summary>
    /// Scroll selection is followed only while the object is enabled. The handler is attached in
    /// OnEnable and detached in OnDisable, so repeated enabling does not stack subscriptions.
    /// </summary>
    private void OnEnable()
    {
        transportScroll.onCenter += SelectTransport;
    }

    private void OnDisable()
    {
        transportScroll.onCenter -= SelectTransport;
    }

    private void Load()
    {
        int level = playerData.GetLevel();
        int money = playerData.GetMoney();
        int vimers = playerData.GetVimers();
        int fuel = playerData.GetFuel();

        playerLevel.text = level.ToString();
        playerMoney.text = money.ToString();
        playerVimers.text = vimers.ToString();
        playerFuel.text = fuel.ToString();

        transportIDs = transportData.GetTransportIDs();

        // The loop variable hides the transportID field, so the field is set only after the loop,
        // through this.
        foreach (var transportID in transportIDs)
        {
            TransportView view = Instantiate(transportPrefab);
            transportScroll.AddChild(view.transform);

            Sprite icon = this.transportData.GetIcon(transportID);
            view.SetIcon(icon);
        }

        // Needs at least one transport: with an empty list this index throws
        // ArgumentOutOfRangeException before any panel is drawn.
        this.transportID = this.transportIDs[0];

        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    private void Listen()
    {
        playerListener.onLevel += OnLevelChange;
        playerListener.onMoney += OnMoneyChange;
        playerListener.onVimers += OnVimersChange;
        playerListener.onFuel += OnFuelChange;

        trasnportListener.onBuy += OnBuyTransport;
        trasnportListener.onSell += OnSellTransport;
        trasnportListener.onEquip += OnEquipTransport;
        trasnportListener.onUnequip += OnUnequipTransport;
    }

    private void OnLevelChange()
    {
        int level = playerData.GetLevel();
        this.playerLevel.text = level.ToString();
    }

    private void OnMoneyChange()
    {
        int money = playerData.GetMoney();
        this.playerMoney.text = money.ToString();
    }

    private void OnVimersChange()
    {
        int vimers = playerData.GetVimers();
        this.playerVimers.text = vimers.ToString();
    }

    private void OnFuelChange()
    {
        int fuel = playerData.GetFuel();
        this.playerFuel.text = fuel.ToString();
    }

    private void OnBuyTransport(IDataObject data)
    {
        string transportID = data.GetString("transportID");
        CreateTransport(transportID);
    }

    private void OnSellTransport(IDataObject data)
    {
        string transportID = data.GetString("transportID");
        RemoveTransport(transportID);
    }

    /// <summary>
    /// Equip state decides which control containers apply, so the panels are redrawn for the
    /// selected transport, whichever transport the event was about.
    /// </summary>
    private void OnEquipTransport(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    private void OnUnequipTransport(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    /// <summary>
    /// The view and the list entry are added together, so the index passed by onCenter keeps
    /// matching the list.
    /// </summary>
    private void CreateTransport(string transportID)
    {
        TransportView view = Instantiate(this.transportPrefab);
        this.transportScroll.AddChild(view.transform);

        Sprite icon = this.transportData.GetIcon(transportID);
        view.SetIcon(icon);

        transportIDs.Add(transportID);
    }

    /// <summary>
    /// One index removes the entry from both the list and the scroll. If the ID is missing, IndexOf
    /// returns -1 and RemoveAt throws before the scroll is touched.
    /// </summary>
    private void RemoveTransport(string transportID)
    {
        int index = transportIDs.IndexOf(transportID);

        this.transportIDs.RemoveAt(index);

        this.transportScroll.RemoveChild(index);
    }

    private void SelectTransport(int index)
    {
        this.transportID = transportIDs[index];

        this.transportCommand.View(transportID);

        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    private void DisplayInfo()
    {
        string title = transportData.GetTitle(transportID);
        int level = this.transportData.GetLevel(transportID);
        int sell = transportData.GetSell(transportID);

        this.title.text = title;
        this.level.text = level.ToString();
        this.sell.text = sell.ToString();
    }

    private void DisplayStats()
    {
        int capacity = this.transportData.GetCapacity(transportID);
        float consumption = this.transportData.GetConsumption(transportID);
        float refuel = this.transportData.GetRefuel(transportID);


        this.capacity.text = capacity.ToString();
        // Consumption prints one decimal (3.14 gives "3.1"), and refuel gets an x prefix with one
        // decimal (2 gives "x2.0"). Both use the current culture's decimal separator.
        this.consumption.text = consumption.ToString("F1");
        this.refuel.text = string.Format("x{0:0.0}", refuel);
    }

    /// <summary>
    /// The controls follow the equip and default flags. An unequipped non-default transport shows
    /// equip and sell; an equipped non-default one shows only unequip; an unequipped default one
    /// shows only equip; an equipped default one shows none.
    /// </summary>
    private void DisplayControl()
    {
        bool isEquip = transportData.CheckEquip(transportID);
        bool isDefault = transportData.CheckDefault(transportID);

        this.equipContainer.SetActive(!isEquip);
        this.unequipContainer.SetActive(isEquip && !isDefault);
        this.sellContainer.SetActive(!isEquip && !isDefault);
    }
}
