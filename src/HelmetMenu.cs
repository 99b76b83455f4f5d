/*
 * Shows the player's owned helmets in a centering scroll list, along with resource counters, the
 * selected helmet's info and stats, and equip, unequip and sell controls. After injection, Load
 * builds one view per ID from GetHelmetIDs and selects the first; Listen then keeps the counters
 * and the list in step with player and helmet events. helmetIDs and the scroll's children share
 * indices, so the onCenter index maps straight into helmetIDs. The buttons send the selected
 * helmetID to the helmet command, and the resulting events redraw the panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

public class HelmetMenu : Menu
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
    private Text sell;

    [Header("Helmet")]
    [SerializeField]
    private HelmetView helmetPrefab;

    [SerializeField]
    private UIScrollCenter helmetScroll;

    [Header("Stats")]
    [SerializeField]
    private Text health;

    [SerializeField]
    private Text armor;

    [Header("Control")]
    [SerializeField]
    private GameObject equipContainer;

    [SerializeField]
    private GameObject unequipContainer;

    [SerializeField]
    private GameObject sellContainer;

    /// <summary>
    /// The currently selected helmet; every Display method and button reads it.
    /// </summary>
    private string helmetID;
    /// <summary>
    /// Kept parallel to helmetScroll's children: entry i belongs to the i-th child view.
    /// </summary>
    private List<string> helmetIDs;

    [Inject]
    public IPlayerData playerData { get; set; }

    [Inject]
    public IHelmetData helmetData { get; set; }

    [Inject]
    public IHelmetCommand helmetCommand { get; set; }

    [Inject]
    public IPlayerListener playerListener { get; set; }

    [Inject]
    public IHelmetListener helmetListener { get; set; }

    public override MenuState State { get { return MenuState.Helmet; } }

    public void DisplayHelmetHelp()
    {
        DisplayAdditive(MenuState.HelmetHelp);
    }

    public void DisplayIAP()
    {
        DisplayAdditive(MenuState.Purchase);
    }

    public void CloseHelmet()
    {
        Close(MenuState.Helmet);
    }

    public void Sell()
    {
        helmetCommand.Sell(helmetID);
    }

    public void Equip()
    {
        helmetCommand.Equip(helmetID);
    }

    public void Unequip()
    {
        helmetCommand.Unequip(helmetID);
    }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();

        Listen();
    }

    /// <summary>
    /// Every display sends View for the current selection again, even when the scroll has not
    /// moved.
    /// </summary>
    protected override void OnDisplay()
    {
        base.OnDisplay();

        helmetCommand.View(helmetID);
    }

    /// <summary>
    /// Subscribed only while enabled, so a disabled menu ignores centering; OnDisable removes the
    /// same handler.
    /// </summary>
    void OnEnable()
    {
        helmetScroll.onCenter += SelectHelmet;
    }

    void OnDisable()
    {
        helmetScroll.onCenter -= SelectHelmet;
    }

    private void Load()
    {
        var level = playerData.GetLevel();
        var money = playerData.GetMoney();
        var vimers = playerData.GetVimers();
        var fuel = playerData.GetFuel();

        playerLevel.text = level.ToString();
        playerMoney.text = money.ToString();
        playerVimers.text = vimers.ToString();
        playerFuel.text = fuel.ToString();

        helmetIDs = helmetData.GetHelmetIDs();

        // Views are added in list order, which sets up the index alignment between helmetIDs and
        // the scroll.
        foreach (var helmetID in helmetIDs)
        {
            HelmetView view = Instantiate(helmetPrefab) as HelmetView;
            helmetScroll.AddChild(view.transform);

            var icon = helmetData.GetIcon(helmetID);
            view.SetIcon(icon);
        }

        // Indexes element 0, so GetHelmetIDs must return at least one ID; an empty list throws
        // ArgumentOutOfRangeException here.
        this.helmetID = helmetIDs[0];

        // The three panels are filled for the default selection before any centering event
        // arrives.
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

        helmetListener.onBuy += OnBuyHelmet;
        helmetListener.onSell += OnSellHelmet;
        helmetListener.onEquip += OnEquipHelmet;
        helmetListener.onUnequip += OnUnequipHelmet;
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

    private void OnBuyHelmet(IDataObject data)
    {
        var helmetID = data.GetString("helmetID");

        // The new helmet goes to the end of both the scroll and the list; the current selection
        // does not change.
        CreateHelmet(helmetID);
    }

    private void OnSellHelmet(IDataObject data)
    {
        var helmetID = data.GetString("helmetID");

        // Only the list entry and its view are removed; helmetID itself is not changed here.
        RemoveHelmet(helmetID);
    }

    /// <summary>
    /// Redraws from the data for the current selection, not for the helmet in the event, since
    /// equipping changes what the controls allow.
    /// </summary>
    private void OnEquipHelmet(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    private void OnUnequipHelmet(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    private void CreateHelmet(string helmetID)
    {
        HelmetView view = Instantiate(helmetPrefab) as HelmetView;
        helmetScroll.AddChild(view.transform);

        var icon = helmetData.GetIcon(helmetID);
        view.SetIcon(icon);

        // Appended after AddChild, so both collections have the same count again once this
        // returns.
        helmetIDs.Add(helmetID);
    }

    private void RemoveHelmet(string armorID)
    {
        // The list index is reused for the scroll child, which depends on the two staying aligned;
        // the ID must be present in helmetIDs.
        var index = helmetIDs.IndexOf(armorID);

        helmetIDs.RemoveAt(index);
        helmetScroll.RemoveChild(index);
    }

    /// <summary>
    /// The index comes from the scroll; for example, centering the third child gives 2 and selects
    /// helmetIDs[2].
    /// </summary>
    private void SelectHelmet(int index)
    {
        helmetID = helmetIDs[index];
        helmetCommand.View(helmetID);

        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }

    private void DisplayInfo()
    {
        var title = this.helmetData.GetTitle(helmetID);
        var level = this.helmetData.GetLevel(helmetID);
        var sell = this.helmetData.GetSell(helmetID);

        this.title.text = title;
        this.level.text = level.ToString();
        this.sell.text = sell.ToString();
    }

    private void DisplayStats()
    {
        int bHealth = helmetData.GetHealth(helmetID);
        int bArmor = helmetData.GetArmor(helmetID);
        int bDurability = helmetData.GetDurability(helmetID);

        int eHealth = helmetData.GetHealthEffect(helmetID);
        int eDurability = helmetData.GetDurabilityEffect(helmetID);
        int eDamage = helmetData.GetDamageEffect(helmetID);
        int eMoney = helmetData.GetMoneyEffect(helmetID);

        health.text = bHealth.ToString();
        armor.text = bArmor.ToString();

    }

    /// <summary>
    /// Worked cases. Not equipped and not default: equip and sell show. Not equipped and default:
    /// only equip shows. Equipped and not default: only unequip shows. Equipped and default: all
    /// three hide.
    /// </summary>
    private void DisplayControl()
    {
        var equipped = helmetData.CheckEquip(helmetID);
        var defaulted = helmetData.CheckDefault(helmetID);

        equipContainer.SetActive(!equipped);
        unequipContainer.SetActive(equipped && !defaulted);
        sellContainer.SetActive(!equipped && !defaulted);
    }
}
