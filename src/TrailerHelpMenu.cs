/*
 * Trailer help overlay that opens itself once: the first time a menu display happens while the
 * state is Trailer. It shows a character view dressed in the currently equipped helmet, weapon and
 * armor. PostConstruct loads the three equipment IDs into the view, then subscribes to the three
 * equip events and to menu displays. Each equip event rereads only the ID of its own category.
 */
using Assets.Source.SaveController;
using UnityEngine;
using UnityEngine.UI;

public class TrailerHelpMenu : Menu
{
    [SerializeField]
    private PlayerView character = default;

    /// <summary>
    /// Uses its own saved key, separate from the shop help flag, so each help screen is shown once
    /// independently.
    /// </summary>
    private readonly SavedValue<bool> alreadyDisplayed = new SavedValue<bool>(false,
        "AlreadyDisplayer.TrailerHelpMenu");

    [Inject]
    public IHelmetData HelmetData { get; set; }
    [Inject]
    public IWeaponData WeaponData { get; set; }
    [Inject]
    public IArmorData ArmorData { get; set; }

    [Inject]
    public IMenuData MenuData { get; set; }

    [Inject]
    public IHelmetListener HelmetListener { get; set; }
    [Inject]
    public IWeaponListener WeaponListener { get; set; }
    [Inject]
    public IArmorListener ArmorListener { get; set; }

    [Inject]
    public IMenuListener MenuListener { get; set; }

    public override MenuState State => MenuState.TrailerHelp;

    public void CloseTrailerHelp()
    {
        Close(MenuState.TrailerHelp);
    }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        LoadEquipment();
    }

    private void LoadEquipment()
    {
        string helmetID = HelmetData.GetHelmetID();
        string weaponID = WeaponData.GetWeaponID();
        string armorID = ArmorData.GetArmorID();

        this.character.SetHelmet(helmetID);
        this.character.SetWeapon(weaponID);
        this.character.SetArmor(armorID);
    }

    private void Listen()
    {
        HelmetListener.onEquip += OnEquipHelmet;
        WeaponListener.onEquip += OnEquipWeapon;
        ArmorListener.onEquip += OnEquipArmor;
        MenuListener.onDisplay += OnMenuDisplay;
    }

    /// <summary>
    /// The payload is not used; the current helmet ID is read back from HelmetData instead.
    /// </summary>
    private void OnEquipHelmet(IDataObject data)
    {
        string helmetID = HelmetData.GetHelmetID();
        this.character.SetHelmet(helmetID);
    }

    private void OnEquipWeapon(IDataObject data)
    {
        string weaponID = WeaponData.GetWeaponID();
        this.character.SetWeapon(weaponID);
    }

    private void OnEquipArmor(IDataObject data)
    {
        string armorID = ArmorData.GetArmorID();
        this.character.SetArmor(armorID);
    }

    private void OnMenuDisplay()
    {
        // The flag goes true before DisplayAdditive, so a display event raised by that call cannot
        // open the help a second time.
        if (!alreadyDisplayed.Value && MenuData.GetState() == MenuState.Trailer)
        {
            alreadyDisplayed.Value = true;
            DisplayAdditive(MenuState.TrailerHelp);
        }
    }
}
