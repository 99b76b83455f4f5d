/*
 * A shop screen that lists every helmet from GetAllHelmetIDs in a centering scroll. It shows the
 * selected helmet's prices, stats, owned or locked state and a new marker, and buys through the
 * helmet command. PostConstruct loads the counters and one view per helmet and selects the first.
 * Each OnDisplay then records a view, redraws the panels and marker, and scrolls to the last
 * helmet still flagged new. The selection follows the scroll's onCenter index into helmetIDs, and
 * buy, sell and unlock events redraw the panels for the current selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

public class HelmetShopMenu : Menu
{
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
    private Text title;

    [SerializeField]
    private Text level;

    [SerializeField]
    private Text money;

    [SerializeField]
    private Text vimers;

    [Header("Helmet")]
    [SerializeField]
    private HelmetView helmetPrefab;

    [SerializeField]
    private UIScrollCenter helmetScroll;

    [Header("Marker")]
    [SerializeField]
    private GameObject helmetMarker;

    [Header("Stats")]
    [SerializeField]
    private Text health;

    [SerializeField]
    private Text armor;

    [Header("Control")]
    [SerializeField]
    private GameObject ownedContainer;

    [SerializeField]
    private GameObject lockedContainer;

    [SerializeField]
    private GameObject moneyContainer;

    [SerializeField]
    private GameObject vimersContainer;

    /// <summary>
    /// The selected helmet; the Display methods, Buy and the marker logic all read it.
    /// </summary>
    private string helmetID;
    /// <summary>
    /// Parallel to helmetScroll's children, so an onCenter index maps directly to an ID.
    /// </summary>
    private List<string> helmetIDs;

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public IHelmetData HelmetData { get; set; }

    [Inject]
    public IHelmetCommand HelmetCommand { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    [Inject]
    public IHelmetListener HelmetListener { get; set; }

    public override MenuState State { get { return MenuState.HelmetShop; } }

    public void DisplayHelmetShopHelp()
    {
        DisplayAdditive(MenuState.HelmetShopHelp);
    }

    public void DisplayIAP()
    {
        DisplayAdditive(MenuState.Purchase);
    }

    public void CloseHelmetShop()
    {
        Close(MenuState.HelmetShop);
    }

    /// <summary>
    /// The panels and marker are drawn for the current selection first; CenterToNew may then move
    /// the scroll, and its onCenter event selects and redraws the new helmet.
    /// </summary>
    protected override void OnDisplay()
    {
        HelmetCommand.View(helmetID);

        DisplayInfo();
        DisplayStats();
        DisplayControl();

        DisplayMarker();

        CenterToNew();
    }

    /// <summary>
    /// Each missing currency opens its own additive alert, so both alerts can open from one tap;
    /// the buy command is sent after either check.
    /// </summary>
    public void Buy()
    {
        var isMoney = HelmetData.CheckMoney(helmetID);
        var isVimers = HelmetData.CheckVimers(helmetID);

        // CheckMoney and CheckVimers are read as affordability for this helmet; false means the
        // alert opens.
        if (!isMoney)
        {
            DisplayAdditive(MenuState.MoneyAlert);
        }

        if (!isVimers)
        {
            DisplayAdditive(MenuState.VimersAlert);
        }

        HelmetCommand.Buy(helmetID);
    }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();

        Listen();
    }

    void OnEnable()
    {
        // Bound only while enabled; OnDisable removes the same handler.
        helmetScroll.onCenter += SelectHelmet;
    }

    void OnDisable()
    {
        helmetScroll.onCenter -= SelectHelmet;
    }

    private void Load()
    {
        LoadResource();

        // Resources load first so the counters are set before helmet selection fills the panels.
        LoadHelmet();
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

    private void LoadHelmet()
    {
        helmetIDs = HelmetData.GetAllHelmetIDs();

        // CreateHelmet only builds views here, because this loop is iterating helmetIDs and the
        // list must not change during it.
        foreach (var helmetID in helmetIDs)
        {
            CreateHelmet(helmetID);
        }

        // Requires at least one helmet; an empty list throws ArgumentOutOfRangeException here.
        this.helmetID = helmetIDs[0];

        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
        PlayerListener.onMoney += OnMoneyChange;
        PlayerListener.onVimers += OnVimersChange;
        PlayerListener.onFuel += OnFuelChange;

        HelmetListener.onBuy += OnBuyHelmet;
        HelmetListener.onSell += OnSellHelmet;
        HelmetListener.onUnlock += OnUnlockHelmet;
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
    /// Buying or selling can change the selected helmet's owned state and new flag, so the marker
    /// is redrawn too.
    /// </summary>
    private void OnBuyHelmet(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();

        DisplayMarker();
    }

    private void OnSellHelmet(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();

        DisplayMarker();
    }

    /// <summary>
    /// Unlock redraws the panels but leaves the marker as it was.
    /// </summary>
    private void OnUnlockHelmet(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    private void SelectHelmet(int index)
    {
        helmetID = helmetIDs[index];
        HelmetCommand.View(helmetID);

        DisplayInfo();
        DisplayStats();
        DisplayControl();

        // Selecting a helmet can show its marker, and DisplayMarker then reports it as viewed.
        DisplayMarker();
    }

    private void DisplayInfo()
    {
        var title = HelmetData.GetTitle(helmetID);
        var level = HelmetData.GetLevel(helmetID);
        var money = HelmetData.GetMoney(helmetID);
        var vimers = HelmetData.GetVimers(helmetID);

        this.title.text = title;
        this.level.text = level.ToString();
        this.money.text = money.ToString();
        this.vimers.text = vimers.ToString();
    }

    private void DisplayStats()
    {
        int bHealth = HelmetData.GetHealth(helmetID);
        int bArmor = HelmetData.GetArmor(helmetID);
        int bDurability = HelmetData.GetDurability(helmetID);

        int eHealth = HelmetData.GetHealthEffect(helmetID);
        int eDurability = HelmetData.GetDurabilityEffect(helmetID);
        int eDamage = HelmetData.GetDamageEffect(helmetID);
        int eMoney = HelmetData.GetMoneyEffect(helmetID);

        health.text = bHealth.ToString();
        armor.text = bArmor.ToString();

    }

    /// <summary>
    /// Worked cases. Owned: only ownedContainer shows, and both price containers hide. Not owned
    /// with CheckLevel false: lockedContainer shows and both prices hide. Not owned with CheckLevel
    /// true, money price 500 and vimers price 0: only moneyContainer shows.
    /// </summary>
    private void DisplayControl()
    {
        var owned = HelmetData.CheckOwned(helmetID);
        var level = HelmetData.CheckLevel(helmetID);
        var isMoney = HelmetData.GetMoney(helmetID) > 0;
        var isVimers = HelmetData.GetVimers(helmetID) > 0;

        ownedContainer.SetActive(owned);
        lockedContainer.SetActive(!level);

        // The ternary binds after &&, so this reads as (!owned && level) ? isMoney : false.
        moneyContainer.SetActive(!owned && level ? isMoney : false);
        vimersContainer.SetActive(!owned && level ? isVimers : false);
    }

    /// <summary>
    /// The marker mirrors CheckNew for the selection, and a shown marker immediately sends ViewNew
    /// for that helmet.
    /// </summary>
    private void DisplayMarker()
    {
        var isNew = HelmetData.CheckNew(helmetID);

        helmetMarker.SetActive(isNew);

        if (isNew)
        {
            HelmetCommand.ViewNew(helmetID);
        }
    }

    /// <summary>
    /// Searches from last to first and centers the first new helmet it finds. With new helmets at
    /// indices 2 and 5 it centers 5; with none, the scroll stays where it is.
    /// </summary>
    private void CenterToNew()
    {
        int count = helmetIDs.Count;

        for (int iHelmet = count - 1; iHelmet >= 0; iHelmet--)
        {
            var isNew = HelmetData.CheckNew(helmetIDs[iHelmet]);

            if (isNew)
            {
                helmetScroll.Center(iHelmet);
                return;
            }
        }
    }

    /// <summary>
    /// Builds only the view; the caller decides whether helmetIDs also changes.
    /// </summary>
    private void CreateHelmet(string helmetID)
    {
        HelmetView view = Instantiate(helmetPrefab) as HelmetView;
        helmetScroll.AddChild(view.transform);

        var icon = HelmetData.GetIcon(helmetID);
        view.SetIcon(icon);
    }

    /// <summary>
    /// Reuses the list index for the scroll child, which depends on both being in the same order;
    /// the ID must be in helmetIDs.
    /// </summary>
    private void RemoveHelmet(string helmetID)
    {
        var index = helmetIDs.IndexOf(helmetID);

        helmetIDs.RemoveAt(index);
        helmetScroll.RemoveChild(index);
    }
}
