/*
 * Drives the location-selection screen: after construction it fills the resource counters, routes
 * each view's click to a map selection, binds IDs and icons to the views and selects the first
 * one. Centering the scroll on an index changes the selected location, whose title, skull counters
 * and lock or select controls are then redrawn. Player and location listeners keep all of this
 * current, and opening the menu scrolls to the location that location data reports as current.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using strange.extensions.mediation.impl;

// Lớp hiển thị sản tho gồm thông tin + chọn sản thụ
public class LocationMenu : Menu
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

    [SerializeField]
    [Header("Info")]
    private Text title;
    [SerializeField]
    [Space(20)]
    private Text requireSkull;
    [SerializeField]
    private GameObject requireSkullContainer;
    [SerializeField]
    [Space(20)]
    private Text progressSkull;
    [SerializeField]
    private GameObject progressSkullContainer;

    [SerializeField]
    [Header("Location")]
    private List<LocationView> locations;
    [SerializeField]
    private UIScrollCenter locationScroll;

    [Header("Control")]
    [SerializeField]
    private GameObject lockedContainer;
    [SerializeField]
    private GameObject selectContainer;

    /// <summary>
    /// ID of the location shown in the info and control panels; SelectLocation sets it from the
    /// view at the centered index, and the parameterless DisplayMap sends it.
    /// </summary>
    private string locationID;

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public ILocationData LocationData { get; set; }

    [Inject]
    public ILocationCommand LocationCommand { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    [Inject]
    public ILocationListener LocationListener { get; set; }

    public override MenuState State
    {
        get { return MenuState.Location; }
    }

    // Quay lại Shelter
    public void DisplayShelter()
    {
        DisplayExclusive(MenuState.Shelter);
    }

    // Đi đến Character
    public void DisplayCharacter()
    {
        DisplayAdditive(MenuState.Character);
    }

    // Đi đến settings
    public void DisplaySettings()
    {
        DisplayAdditive(MenuState.Settings);
    }

    // Chọn sứ thủ và đi đến Map
    public void DisplayMap()
    {
        // Sends the location chosen by scrolling, while the overload below sends the ID a clicked
        // view reports.
        LocationCommand.Select(locationID);
    }

    // Chọn sứ thủ và đi đến Map
    public void DisplayMap(string locationID)
    {
        LocationCommand.Select(locationID);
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

    protected override void OnDisplay()
    {
        base.OnDisplay();
        // Runs after the base display logic so each opening scrolls to the current location; an ID
        // missing from the list makes IndexOf return -1, which is passed to Center unchanged.
        CenterOnCurrentLocation();
    }

    // Cắt đến sứ thủ hiện tại
    private void CenterOnCurrentLocation()
    {
        var location = LocationData.GetAllLocationIDs();
        var currentLocation = LocationData.GetLocationID();
        var index = location.IndexOf(currentLocation);
        locationScroll.Center(index);
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means centering only changes the
        // selection while this object is active.
        locationScroll.onCenter += SelectLocation;
    }

    private void OnDisable()
    {
        locationScroll.onCenter -= SelectLocation;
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

        foreach (var location in locations)
        {
            // Clicks go to DisplayMap(string), so a clicked view selects its own location
            // directly, and LocationView forwards clicks only while marked interactable.
            location.SetCallback(DisplayMap);
        }

        DisplayLocations();
        // Views need their IDs before SelectLocation reads one, so DisplayLocations runs first;
        // index 0 then fills the info and control panels before any scrolling.
        SelectLocation(0);
    }

    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
        PlayerListener.onMoney += OnMoneyChange;
        PlayerListener.onVimers += OnVimersChange;
        PlayerListener.onFuel += OnFuelChange;
        LocationListener.onUnlock += OnUnlockLocation;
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

    private void OnUnlockLocation()
    {
        // Info and controls depend on the selected location's unlock state and each view's
        // interactability on its own location's, so all three are redrawn.
        DisplayInfo();
        DisplayControl();
        DisplayLocations();
    }

    // Chọn sứ thủ
    private void SelectLocation(int index)
    {
        var locationView = locations[index];
        locationID = locationView.GetID();
        DisplayInfo();
        DisplayControl();
    }

    private void DisplayInfo()
    {
        var title = LocationData.GetTitle(locationID);
        var skull = PlayerData.GetSkull();
        var requireSkull = LocationData.GetRequireSkull(locationID);
        var currentSkull = LocationData.GetCurrentSkull(locationID);
        var totalSkull = LocationData.GetTotalSkull(locationID);
        var unlock = LocationData.CheckUnlock(locationID);
        var levelUnlock = LocationData.CheckSkull(locationID);

        this.title.text = title;
        this.requireSkull.text = string.Format("{0} left", requireSkull);
        this.progressSkull.text = string.Format("{0}/{1}", currentSkull, totalSkull);
        // The requirement counter shows while either check fails and the progress counter only
        // when both pass, so exactly one is visible; e.g. unlocked but CheckSkull false shows "N
        // left".
        requireSkullContainer.SetActive(!unlock || !levelUnlock);
        progressSkullContainer.SetActive(unlock && levelUnlock);
    }

    private void DisplayLocations()
    {
        var locationIDs = LocationData.GetAllLocationIDs();
        var locationCount = locationIDs.Count;

        for (int index = 0; index < locationCount; index++)
        {
            // IDs are paired with views by position, so the serialized list needs at least as many
            // views as location data has IDs; extra views keep their earlier state.
            var locationView = locations[index];
            var locationID = locationIDs[index];
            var icon = LocationData.GetIcon(locationID);
            var unlock = LocationData.CheckUnlock(locationID);

            locationView.SetID(locationID);
            locationView.SetIcon(icon);
            locationView.SetInteractable(unlock);
        }
    }

    private void DisplayControl()
    {
        var unlock = LocationData.CheckUnlock(locationID);
        var levelUnlock = LocationData.CheckSkull(locationID);

        // Same rule as the skull counters: the select control appears only when both checks pass,
        // otherwise the locked control does.
        lockedContainer.SetActive(!levelUnlock || !unlock);
        selectContainer.SetActive(levelUnlock && unlock);
    }
}
