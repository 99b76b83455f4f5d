/*
 * Shows the armor screen: player resource counters, a centered scroll of armor icons, and the
 * selected armor's title, level, sell price, health, armor and equip, unequip and sell controls.
 * After injection, Load fills the counters and builds one icon per armor ID, then Listen attaches
 * player and armor event handlers that keep the texts and the icon list current. armorIDs stays in
 * the same order as the scroll's children, so an index from onCenter maps straight to an armor ID.
 * Buttons send the selected armorID to armorCommand, and the resulting events redraw the panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using IOCMenu = UnityEngine.GameObject;

public class ArmorMenu : Menu
{
    [SerializeField] [Header("Resources")] private Text playerLevel;
    [SerializeField] private Text playerMoney;
    [SerializeField] private Text playerVimers;
    [SerializeField] private Text playerFuel;

    [SerializeField] [Header("Info")] private Text title;
    [SerializeField] private Text level;
    [SerializeField] private Text sell;

    [SerializeField] [Header("Armor")] private ArmorView armorPrefab;
    [SerializeField] private UIScrollCenter armorScroll;

    [SerializeField] [Header("Stats")] private Text health;
    [SerializeField] private Text armor;

    [SerializeField] [Header("Control")] private GameObject equipContainer;
    [SerializeField] private GameObject unequipContainer;
    [SerializeField] private GameObject sellContainer;

    /// <summary>
    /// The selected armor; every Display method and every button command reads it, so Load sets it
    /// before the first redraw.
    /// </summary>
    private string armorID;
    /// <summary>
    /// Armor IDs in scroll child order; CreateArmor appends to both and RemoveArmor removes the
    /// same index from both.
    /// </summary>
    private List<string> armorIDs;

    [Inject]
    public IPlayerData playerData { get; set; }

    [Inject]
    public IArmorData armorData { get; set; }

    [Inject]
    public IArmorCommand armorCommand { get; set; }

    [Inject]
    public IPlayerListener playerListener { get; set; }

    [Inject]
    public IArmorListener armorListener { get; set; }

    #region MenuState
    public override MenuState State { get { return MenuState.Armor; } }
    #endregion

    public void DisplayArmorHelp()
    {
        DisplayAdditive(MenuState.ArmorHelp);
    }

    public void DisplayIAP()
    {
        DisplayAdditive(MenuState.Purchase);
    }

    public void CloseArmor()
    {
        Close(MenuState.Armor);
    }

    /// <summary>
    /// Acts on the selected armor; the onSell event that follows reaches OnSellArmor, which removes
    /// its icon.
    /// </summary>
    public void Sell()
    {
        armorCommand.Sell(armorID);
    }

    public void Equip()
    {
        armorCommand.Equip(armorID);
    }

    public void Unequip()
    {
        armorCommand.Unequip(armorID);
    }

    #region IOC
    /// <summary>
    /// Runs after injection, so Load can read the injected data; the screen is filled before the
    /// event handlers are attached.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }
    #endregion

    #region Display
    protected override void OnDisplay()
    {
        base.OnDisplay();

        // Each time the menu is shown, a View is sent for the current selection, the same command
        // SelectArmor sends when the scroll recenters.
        armorCommand.View(armorID);
    }
    #endregion

    #region Listen
    /// <summary>
    /// onCenter is only handled while this object is enabled, and the handler is detached again in
    /// OnDisable.
    /// </summary>
    private void OnEnable()
    {
        armorScroll.onCenter += SelectArmor;
    }

    private void OnDisable()
    {
        armorScroll.onCenter -= SelectArmor;
    }
    #endregion

    #region Load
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

        armorIDs = armorData.GetArmorIDs();

        // Icons are added in list order, which is what makes armorIDs[i] describe scroll child i.
        foreach (string armorID in armorIDs)
        {
            ArmorView armor = Instantiate(armorPrefab) as ArmorView;

            armorScroll.AddChild(armor.transform);

            Sprite icon = armorData.GetIcon(armorID);

            armor.SetIcon(icon);
        }

        // Starts with the first armor selected; the list needs at least one entry, since indexing
        // an empty list throws.
        armorID = armorIDs[0];

        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }
    #endregion

    #region Listen
    private void Listen()
    {
        playerListener.onLevel += OnLevelChange;
        playerListener.onMoney += OnMoneyChange;
        playerListener.onVimers += OnVimersChange;
        playerListener.onFuel += OnFuelChange;
        armorListener.onBuy += OnBuyArmor;
        armorListener.onSell += OnSellArmor;
        armorListener.onEquip += OnEquipArmor;
        armorListener.onUnequip += OnUnequipArmor;
    }
    #endregion

    #region OnLevelChange
    private void OnLevelChange()
    {
        int level = playerData.GetLevel();

        playerLevel.text = level.ToString();
    }
    #endregion

    #region OnMoneyChange
    private void OnMoneyChange()
    {
        int money = playerData.GetMoney();

        playerMoney.text = money.ToString();
    }
    #endregion

    #region OnVimersChange
    private void OnVimersChange()
    {
        int vimers = playerData.GetVimers();

        playerVimers.text = vimers.ToString();
    }
    #endregion

    #region OnFuelChange
    private void OnFuelChange()
    {
        int fuel = playerData.GetFuel();

        playerFuel.text = fuel.ToString();
    }
    #endregion

    #region OnBuyArmor
    /// <summary>
    /// The payload names the bought armor under the key "armorID"; its icon and ID are appended at
    /// the end.
    /// </summary>
    private void OnBuyArmor(IDataObject data)
    {
        string armorID = data.GetString("armorID");

        CreateArmor(armorID);
    }
    #endregion

    #region OnSellArmor
    private void OnSellArmor(IDataObject data)
    {
        string armorID = data.GetString("armorID");

        RemoveArmor(armorID);
    }
    #endregion

    #region OnEquipArmor
    /// <summary>
    /// Equipping changes only the selected armor's state, so the three panels are redrawn and the
    /// icon list is left as it is.
    /// </summary>
    private void OnEquipArmor(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }
    #endregion

    #region OnUnequipArmor
    private void OnUnequipArmor(IDataObject data)
    {
        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }
    #endregion

    #region Create
    private void CreateArmor(string armorID)
    {
        ArmorView armorView = Instantiate(armorPrefab) as ArmorView;

        armorScroll.AddChild(armorView.transform);

        Sprite icon = armorData.GetIcon(armorID);

        armorView.SetIcon(icon);

        armorIDs.Add(armorID);
    }
    #endregion

    #region Remove
    private void RemoveArmor(string armorID)
    {
        // The ID must be present: IndexOf returns -1 when it is missing, and RemoveAt then throws.
        // Using one index for both removals keeps the list and the scroll aligned.
        int index = armorIDs.IndexOf(armorID);

        armorIDs.RemoveAt(index);

        armorScroll.RemoveChild(index);
    }
    #endregion

    #region Select
    /// <summary>
    /// index is the centered scroll child, e.g. 2 selects armorIDs[2], the third icon.
    /// </summary>
    private void SelectArmor(int index)
    {
        armorID = armorIDs[index];

        armorCommand.View(armorID);

        DisplayInfo();
        DisplayStats();
        DisplayControl();
    }
    #endregion

    #region DisplayInfo
    private void DisplayInfo()
    {
        string title = armorData.GetTitle(armorID);
        int level = armorData.GetLevel(armorID);
        int sell = armorData.GetSell(armorID);

        this.title.text = title;
        this.level.text = level.ToString();
        this.sell.text = sell.ToString();
    }
    #endregion

    #region DisplayStats
    private void DisplayStats()
    {
        int health = armorData.GetHealth(armorID);
        int armor = armorData.GetArmor(armorID);
        int durability = armorData.GetDurability(armorID);
        int healthEffect = armorData.GetHealthEffect(armorID);
        int durabilityEffect = armorData.GetDurabilityEffect(armorID);
        int damageEffect = armorData.GetDamageEffect(armorID);
        int moneyEffect = armorData.GetMoneyEffect(armorID);

        this.health.text = health.ToString();
        this.armor.text = armor.ToString();
    }
    #endregion

    #region DisplayControl
    /// <summary>
    /// Equipped default armor hides all three controls; equipped non-default armor shows only
    /// unequip; unequipped non-default armor shows equip and sell.
    /// </summary>
    private void DisplayControl()
    {
        bool equip = armorData.CheckEquip(armorID);
        bool dflt = armorData.CheckDefault(armorID);

        equipContainer.SetActive(!equip);
        unequipContainer.SetActive(equip && !dflt);
        sellContainer.SetActive(!equip && !dflt);
    }
    #endregion
}
