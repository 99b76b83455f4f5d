/*
 * Keeps the garage screen's equipped-transport image and its new-transport marker up to date.
 * After injection it loads both from the transport data, then listens for equip, unlock and
 * view-new events. Equip events swap the image using the ID carried in the event. Unlock and
 * view-new events ask again whether any new transports remain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;

public class GarageMenu : Menu
{
    [Header("Info")]
    [SerializeField]
    private Image transport;

    [Header("Marker")]
    [SerializeField]
    private GameObject transportMarker;

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public ITransportData TransportData { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    [Inject]
    public ITransportListener TransportListener { get; set; }

    public override MenuState State { get { return MenuState.Garage; } }

    /// <summary>
    /// Leaving the garage is done by closing its own state; no other state is opened from here.
    /// </summary>
    public void DisplayShelter()
    {
        Close(MenuState.Garage);
    }

    public void DisplayShopHelp()
    {
        DisplayAdditive(MenuState.GarageHelp);
    }

    public void DisplayTransportShop()
    {
        DisplayAdditive(MenuState.TransportShop);
    }

    public void DisplayTransport()
    {
        DisplayAdditive(MenuState.Transport);
    }

    [PostConstruct]
    public void PostConstruct()
    {
        // Load runs before Listen, so the image and marker are filled before any event can update
        // them.
        Load();

        Listen();
    }

    private void Load()
    {
        LoadTransport();

        LoadMarker();
    }

    private void LoadTransport()
    {
        string transportID = TransportData.GetTransportID();

        Sprite transportSprite = TransportData.GetImage(transportID);
        transport.sprite = transportSprite;
    }

    private void LoadMarker()
    {
        // The marker shows the result of a fresh HasNew query; no count is kept in this class.
        var hasNewTransports = TransportData.HasNew();

        transportMarker.SetActive(hasNewTransports);
    }

    private void Listen()
    {
        TransportListener.onEquip += OnEquipTransport;
        TransportListener.onUnlock += OnUnlockTransport;
        TransportListener.onViewNew += OnViewNewTransport;
    }

    private void OnEquipTransport(IDataObject data)
    {
        // Uses the ID from the event payload rather than asking TransportData for the equipped ID
        // again.
        var transportID = data.GetString("transportID");
        Sprite transportSprite = TransportData.GetImage(transportID);
        transport.sprite = transportSprite;
    }

    private void OnUnlockTransport(IDataObject data)
    {
        DisplayMarker();
    }

    private void OnViewNewTransport(IDataObject data)
    {
        DisplayMarker();
    }

    /// <summary>
    /// Unlocking and viewing can each change whether anything is new, so both events lead here and
    /// query again.
    /// </summary>
    private void DisplayMarker()
    {
        var hasNewTransports = TransportData.HasNew();

        transportMarker.SetActive(hasNewTransports);
    }
}
