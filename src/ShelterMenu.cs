/*
 * Drives the shelter hub screen. Its buttons open other menus, most of them additively, and the
 * rest of the class keeps the resource labels and two "new item" markers current. PostConstruct
 * first writes the player's level, money, vimers and fuel, plus the HasNew flags of the helmet,
 * weapon, armor and transport data, into the UI. It then subscribes to the player and item
 * listeners. Each resource event rereads one value from PlayerData, and each unlock or view-new
 * event recomputes both markers from scratch instead of using the event payload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShelterMenu : Menu
{
    /// <summary>
    /// Labels assigned in the scene; each shows one integer from PlayerData as plain ToString text.
    /// </summary>
    [SerializeField, Header("Resources")]
    private Text playerLevel = default;
    [SerializeField]
    private Text playerMoney = default;
    [SerializeField]
    private Text playerVimers = default;
    [SerializeField]
    private Text playerFuel = default;

    /// <summary>
    /// Badge objects switched with SetActive. The equipment one stands for helmet, weapon and armor
    /// together; the transport one stands for transport only.
    /// </summary>
    [SerializeField, Header("Marker")]
    private GameObject equipmentMarker = default;
    [SerializeField]
    private GameObject transportMarker = default;

    [Inject]
    public IPlayerData PlayerData { get; set; }
    [Inject]
    public IHelmetData HelmetData { get; set; }
    [Inject]
    public IWeaponData WeaponData { get; set; }
    [Inject]
    public IArmorData ArmorData { get; set; }
    [Inject]
    public ITransportData TransportData { get; set; }
    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public ILocationCommand LocationCommand { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }
    [Inject]
    public IHelmetListener HelmetListener { get; set; }
    [Inject]
    public IWeaponListener WeaponListener { get; set; }
    [Inject]
    public IArmorListener ArmorListener { get; set; }
    [Inject]
    public ITransportListener TransportListener { get; set; }

    public override MenuState State => MenuState.Shelter;

    public void DisplayShelterHelp()
    {
        DisplayAdditive(MenuState.ShelterHelp);
    }

    public void DisplayShop()
    {
        DisplayAdditive(MenuState.Shop);
    }

    public void DisplayGarage()
    {
        DisplayAdditive(MenuState.Garage);
    }

    public void DisplayTrailer()
    {
        DisplayAdditive(MenuState.Trailer);
    }

    /// <summary>
    /// Unlike the other buttons, this calls no Display method. It looks up the location of the last
    /// mission in MissionData and passes that location ID to LocationCommand.Select.
    /// </summary>
    public void DisplayMap()
    {
        string lastMissionID = MissionData.GetLastMissionID();
        string locationID = MissionData.GetLocationID(lastMissionID);
        LocationCommand.Select(locationID);
    }

    /// <summary>
    /// The only button in this class that uses DisplayExclusive instead of DisplayAdditive.
    /// </summary>
    public void DisplayLocation()
    {
        DisplayExclusive(MenuState.Location);
    }

    public void DisplayCharacter()
    {
        DisplayAdditive(MenuState.Character);
    }

    public void DisplaySettings()
    {
        DisplayAdditive(MenuState.Settings);
    }

    public void DisplayIAP()
    {
        DisplayAdditive(MenuState.Purchase);
    }

    /// <summary>
    /// Load runs before Listen, so the labels and markers start from the current data, and later
    /// changes arrive through the listener events.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        LoadResource();
        LoadMarker();
    }

    private void LoadResource()
    {
        int level = PlayerData.GetLevel();
        int money = PlayerData.GetMoney();
        int vimers = PlayerData.GetVimers();
        int fuel = PlayerData.GetFuel();

        this.playerLevel.text = level.ToString();
        this.playerMoney.text = money.ToString();
        this.playerVimers.text = vimers.ToString();
        this.playerFuel.text = fuel.ToString();
    }

    private void LoadMarker()
    {
        bool isHelmetNew = HelmetData.HasNew();
        bool isWeaponNew = WeaponData.HasNew();
        bool isArmorNew = ArmorData.HasNew();
        // A new item in any one of the three equipment categories lights the shared marker; for
        // example, helmet true with weapon and armor false gives true.
        bool isEquipmentNew = isHelmetNew || isWeaponNew || isArmorNew;
        bool isTransportNew = TransportData.HasNew();

        equipmentMarker.SetActive(isEquipmentNew);
        transportMarker.SetActive(isTransportNew);
    }

    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
        PlayerListener.onMoney += OnMoneyChange;
        PlayerListener.onVimers += OnVimersChange;
        PlayerListener.onFuel += onFuelChange;

        // Transport events go to the same two handlers as the equipment events. That works because
        // every handler recomputes both markers.
        HelmetListener.onUnlock += OnUnlockEquipment;
        HelmetListener.onViewNew += OnViewNewNewNewNewEquipment;
        WeaponListener.onUnlock += OnUnlockEquipment;
        WeaponListener.onViewNew += OnViewNewNewNewNewEquipment;
        ArmorListener.onUnlock += OnUnlockEquipment;
        ArmorListener.onViewNew += OnViewNewNewNewNewEquipment;
        TransportListener.onUnlock += OnUnlockEquipment;
        TransportListener.onViewNew += OnViewNewNewNewNewEquipment;
    }

    private void OnLevelChange()
    {
        int level = PlayerData.GetLevel();
        this.playerLevel.text = level.ToString();
    }

    private void OnMoneyChange()
    {
        int money = PlayerData.GetMoney();
        this.playerMoney.text = money.ToString();
    }

    private void OnVimersChange()
    {
        int vimers = PlayerData.GetVimers();
        this.playerVimers.text = vimers.ToString();
    }

    private void onFuelChange()
    {
        int fuel = PlayerData.GetFuel();
        this.playerFuel.text = fuel.ToString();
    }

    /// <summary>
    /// The IDataObject argument is ignored; the handler only starts a full marker recompute.
    /// </summary>
    private void OnUnlockEquipment(IDataObject data)
    {
        DisplayMarker();
    }

    private void OnViewNewNewNewNewEquipment(IDataObject data)
    {
        DisplayMarker();
    }

    /// <summary>
    /// Repeats the LoadMarker checks on every event, so both markers match all four HasNew results
    /// at the time of the event.
    /// </summary>
    private void DisplayMarker()
    {
        bool isHelmetNew = HelmetData.HasNew();
        bool isWeaponNew = WeaponData.HasNew();
        bool isArmorNew = ArmorData.HasNew();
        bool isEquipmentNew = isHelmetNew || isWeaponNew || isArmorNew;
        bool isTransportNew = TransportData.HasNew();

        equipmentMarker.SetActive(isEquipmentNew);
        transportMarker.SetActive(isTransportNew);
    }
}
