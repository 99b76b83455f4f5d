/*
 * Drives the trailer screen, which shows the player's health, armor and damage and a character
 * view wearing the equipped gear. PostConstruct fills the three stat labels from PlayerData and
 * the three equipment slots from the item data. It then subscribes so that each stat event rereads
 * one value and each equip event rereads one slot. The buttons open the equipment, character, help
 * and chest menus additively, or close the trailer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrailerMenu : Menu
{
    [SerializeField, Header("Stats")]
    private Text health = default;
    [SerializeField]
    private Text armor = default;
    [SerializeField]
    private Text damage = default;

    /// <summary>
    /// PlayerView that receives equipment IDs through SetHelmet, SetWeapon and SetArmor.
    /// </summary>
    [SerializeField, Header("Player")]
    private PlayerView character = default;

    [Inject]
    public IPlayerData PlayerData { get; set; }
    [Inject]
    public IChestData ChestData { get; set; }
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

    public override MenuState State => MenuState.Trailer;

    /// <summary>
    /// Leaves the trailer by closing its own state.
    /// </summary>
    public void DisplayShelter()
    {
        Close(MenuState.Trailer);
    }

    public void DisplayTrailerHelp()
    {
        DisplayAdditive(MenuState.TrailerHelp);
    }

    public void DisplayCharacter()
    {
        DisplayAdditive(MenuState.Character);
    }

    public void DisplayHelmet()
    {
        DisplayAdditive(MenuState.Helmet);
    }

    public void DisplayWeapon()
    {
        DisplayAdditive(MenuState.Weapon);
    }

    public void DisplayArmor()
    {
        DisplayAdditive(MenuState.Armor);
    }

    /// <summary>
    /// Picks the chest menu by count. A ChestCount of 2, or any value above 0, opens
    /// ChestOpenDialog; 0 or a negative count opens the Chest menu instead.
    /// </summary>
    public void DisplayChest()
    {
        int chestCount = ChestData.ChestCount;

        if (chestCount > 0)
        {
            DisplayAdditive(MenuState.ChestOpenDialog);
        }
        else
        {
            DisplayAdditive(MenuState.Chest);
        }
    }

    /// <summary>
    /// Load runs before Listen, so the view starts from the current stats and gear, and the events
    /// handle only later changes.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        LoadStats();
        LoadEquipment();
    }

    private void LoadStats()
    {
        int playerHealth = PlayerData.GetHealth();
        int playerArmor = PlayerData.GetArmor();
        int playerDamage = PlayerData.GetDamage();

        this.health.text = playerHealth.ToString();
        this.armor.text = playerArmor.ToString();
        this.damage.text = playerDamage.ToString();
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
        // Health, armor and damage each have their own handler, so one event updates only one
        // label.
        PlayerListener.onHealth += OnHealthChange;
        PlayerListener.onArmor += OnArmorChange;
        PlayerListener.onDamage += OnDamageChange;

        HelmetListener.onEquip += OnEquipHelmet;
        WeaponListener.onEquip += OnEquipWeapon;
        ArmorListener.onEquip += OnEquipArmor;
    }

    private void OnHealthChange()
    {
        int playerHealth = PlayerData.GetHealth();
        this.health.text = playerHealth.ToString();
    }

    private void OnArmorChange()
    {
        int playerArmor = PlayerData.GetArmor();
        this.armor.text = playerArmor.ToString();
    }

    private void OnDamageChange()
    {
        int playerDamage = PlayerData.GetDamage();
        this.damage.text = playerDamage.ToString();
    }

    /// <summary>
    /// The equip handlers ignore the payload and ask the data object for the equipped ID, so the
    /// view shows whatever is equipped after the change.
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
}
