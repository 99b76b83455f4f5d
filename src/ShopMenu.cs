/*
 * Drives the shop screen. Its buttons open the helmet, weapon, armor, purchase and chest sub-menus
 * additively or close the shop, and three markers flag categories that have new items.
 * PostConstruct sets each marker from its data object's HasNew, then subscribes to the unlock and
 * view-new events of the three item listeners. Every one of those events rechecks all three
 * categories.
 */
using UnityEngine;

public class ShopMenu : Menu
{
    /// <summary>
    /// One marker per category, each driven by exactly one data object's HasNew.
    /// </summary>
    [SerializeField]
    private GameObject helmetMarker = default;
    [SerializeField]
    private GameObject weaponMarker = default;
    [SerializeField]
    private GameObject armorMarker = default;

    [Inject]
    public IPlayerData PlayerData { get; set; }
    [Inject]
    public IHelmetData HelmetData { get; set; }
    [Inject]
    public IWeaponData WeaponData { get; set; }
    [Inject]
    public IArmorData ArmorData { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }
    [Inject]
    public IHelmetListener HelmetListener { get; set; }
    [Inject]
    public IWeaponListener WeaponListener { get; set; }
    [Inject]
    public IArmorListener ArmorListener { get; set; }

    public override MenuState State => MenuState.Shop;

    /// <summary>
    /// Goes back by closing the Shop state rather than by displaying another state.
    /// </summary>
    public void DisplayShelter()
    {
        Close(MenuState.Shop);
    }

    public void DisplayShopHelp()
    {
        DisplayAdditive(MenuState.ShopHelp);
    }

    public void DisplayHelmetShop()
    {
        DisplayAdditive(MenuState.HelmetShop);
    }

    public void DisplayWeaponShop()
    {
        DisplayAdditive(MenuState.WeaponShop);
    }

    public void DisplayArmorShop()
    {
        DisplayAdditive(MenuState.ArmorShop);
    }

    public void DisplayPurchases()
    {
        DisplayAdditive(MenuState.Purchase);
    }

    public void DisplayChestShop()
    {
        DisplayAdditive(MenuState.Chest);
    }

    /// <summary>
    /// Load only sets the markers; this screen has no resource labels, so Listen subscribes to
    /// equipment events alone.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        LoadMarker();
    }

    private void LoadMarker()
    {
        bool isHelmetNew = HelmetData.HasNew();
        bool isWeaponNew = WeaponData.HasNew();
        bool isArmorNew = ArmorData.HasNew();

        helmetMarker.SetActive(isHelmetNew);
        weaponMarker.SetActive(isWeaponNew);
        armorMarker.SetActive(isArmorNew);
    }

    private void Listen()
    {
        HelmetListener.onUnlock += OnUnlockEquipment;
        HelmetListener.onViewNew += OnViewNewNewNewEquipment;
        WeaponListener.onUnlock += OnUnlockEquipment;
        WeaponListener.onViewNew += OnViewNewNewNewEquipment;
        ArmorListener.onUnlock += OnUnlockEquipment;
        ArmorListener.onViewNew += OnViewNewNewNewEquipment;
    }

    /// <summary>
    /// Both handlers ignore their payload, so an unlock or view in any category refreshes all three
    /// markers.
    /// </summary>
    private void OnUnlockEquipment(IDataObject data)
    {
        DisplayMarker();
    }

    private void OnViewNewNewNewEquipment(IDataObject data)
    {
        DisplayMarker();
    }

    /// <summary>
    /// Runs the same checks as LoadMarker again on each event, so every marker matches the current
    /// HasNew result of its category.
    /// </summary>
    private void DisplayMarker()
    {
        bool isHelmetNew = HelmetData.HasNew();
        bool isWeaponNew = WeaponData.HasNew();
        bool isArmorNew = ArmorData.HasNew();

        helmetMarker.SetActive(isHelmetNew);
        weaponMarker.SetActive(isWeaponNew);
        armorMarker.SetActive(isArmorNew);
    }
}
