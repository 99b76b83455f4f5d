/*
 * Runs the map screen for the selected location. After construction it fills the resource
 * counters, numbers the mission views from 1, routes their clicks to mission selection, then draws
 * missions, the marker and the navigation controls. Listeners refresh counters and redraw the map
 * when the level, mission unlocks or skulls change; a location selection shows the matching
 * location object and switches the exclusive menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

// Lớp hiển thị Map với thế giới, sứ thủ và mission
public class MapMenu : Menu
{
    [SerializeField]
    [Header("Resources")]
    private Text playerLevel;
    [SerializeField]
    private Text playerMoney;
    [SerializeField]
    private Text playerVimers;
    [SerializeField]
    private Text playerFuel;

    /// <summary>
    /// Matched by position to the IDs from GetLocationIDs; only the object whose ID equals the
    /// selected one is active.
    /// </summary>
    [SerializeField]
    [Header("Location")]
    private List<GameObject> locations;

    [SerializeField]
    [Header("Mission")]
    private List<MissionView> missions;

    [SerializeField]
    [Header("Control")]
    private GameObject locationContainer;
    [SerializeField]
    private GameObject shelterContainer;
    [SerializeField]
    private GameObject characterContainer;

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public ILocationData LocationData { get; set; }

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    [Inject]
    public ILocationListener LocationListener { get; set; }

    [Inject]
    public IMissionListener MissionListener { get; set; }

    public override MenuState State
    {
        get { return MenuState.Map; }
    }

    // Quay lại Shelter
    public void DisplayShelter()
    {
        DisplayExclusive(MenuState.Shelter);
    }

    // Đi đến Location
    public void DisplayLocation()
    {
        DisplayExclusive(MenuState.Location);
    }

    // Đi đến settings
    public void DisplaySettings()
    {
        DisplayAdditive(MenuState.Settings);
    }

    // Đi đến Character
    public void DisplayCharacter()
    {
        DisplayAdditive(MenuState.Character);
    }

    // Đi đến IAP
    public void DisplayIAP()
    {
        DisplayAdditive(MenuState.Purchase);
    }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        var level = PlayerData.GetLevel();
        var money = PlayerData.GetMoney();
        var vimers = PlayerData.GetVimers();
        var fuel = PlayerData.GetFuel();

        playerLevel.text = level.ToString();
        playerMoney.text = money.ToString();
        playerVimers.text = vimers.ToString();
        playerFuel.text = fuel.ToString();

        // Names start at 1 and follow list order, so the first view reads "1" whichever mission ID
        // it later receives.
        var index = 1;

        foreach (var mission in missions)
        {
            var name = index.ToString();
            mission.SetName(name);
            mission.SetCallback(SelectMission);
            index++;
        }

        DisplayInfo();
    }

    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
        PlayerListener.onMoney += OnMoneyChange;
        PlayerListener.onVimers += OnVimersChange;
        PlayerListener.onFuel += OnFuelChange;
        // Location selection drives both the visible location object and which exclusive menu is
        // shown.
        LocationListener.onSelect += OnSelectLocation;
        MissionListener.onUnlock += OnUnlockMission;
        MissionListener.onSkull += OnSkullChange;
    }

    private void OnLevelChange()
    {
        var level = PlayerData.GetLevel();
        playerLevel.text = level.ToString();
        // Level also decides which navigation controls appear, so a level change redraws the whole
        // map info, not just the counter.
        DisplayInfo();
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

    private void OnSelectLocation()
    {
        var locationID = LocationData.GetLocationID();
        var locationIDs = LocationData.GetLocationIDs();
        // Taking the smaller count keeps the loop inside both lists when their lengths differ;
        // objects beyond it are left as they were.
        var count = Mathf.Min(locations.Count, locationIDs.Count);

        for (int index = 0; index < count; index++)
        {
            var location = locations[index];
            location.SetActive(locationID == locationIDs[index]);
        }

        var level = PlayerData.GetLevel();

        // A player above level 1 selecting "location_1" is sent to the shelter instead; every
        // other case, including level 1 in that location, opens the map.
        if (level > 1 && locationID == "location_1")
        {
            DisplayExclusive(MenuState.Shelter);
        }
        else
        {
            DisplayExclusive(MenuState.Map);
        }
    }

    private void OnUnlockMission()
    {
        DisplayInfo();
    }

    private void OnSkullChange()
    {
        DisplayInfo();
    }

    // Chọn mission
    private void SelectMission(string missionID)
    {
        MissionCommand.Select(missionID);
    }

    private void DisplayInfo()
    {
        DisplayMissions();
        DisplayMarker();
        DisplayControl();
    }

    // Hiển thị thông tin mission
    private void DisplayMissions()
    {
        var missionIDs = MissionData.GetMissionIDs();
        var missionCount = missionIDs.Count;

        // Views are paired with IDs by position, so the mission list needs at least as many views
        // as the location has missions; each paired view becomes interactable.
        for (int index = 0; index < missionCount; index++)
        {
            var mission = missions[index];
            var missionID = missionIDs[index];
            var skull = MissionData.GetSkull(missionID);
            var icon = MissionData.GetIcon(missionID);
            var marker = MissionData.GetMarker(missionID);

            mission.SetID(missionID);
            mission.SetSkull(skull);
            mission.SetIcon(icon);
            mission.SetMarker(marker);
            mission.SetInteractable(true);
        }
    }

    private void DisplayMarker()
    {
        var missionIDs = MissionData.GetMissionIDs();
        var missionCount = missionIDs.Count;

        for (int index = 0; index < missionCount; index++)
        {
            var missionID = missionIDs[index];
            var mission = missions[index];
            // Only the last mission shows its marker instead of skulls; e.g. with 4 missions,
            // index 3 shows the marker and indices 0 to 2 show skulls.
            var showMarker = index == missionCount - 1;

            mission.SetSkullActive(!showMarker);
            mission.SetMarkerActive(showMarker);
        }
    }

    private void DisplayControl()
    {
        var level = PlayerData.GetLevel();
        // All three navigation controls stay hidden at level 1 and appear only above it.
        locationContainer.SetActive(level > 1);
        shelterContainer.SetActive(level > 1);
        characterContainer.SetActive(level > 1);
    }
}
