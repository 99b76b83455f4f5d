/*
 * Runs the in-app purchase screen. It shows the player's level and currencies, a fixed fuel offer,
 * one generated entry per store product, and a refuel countdown. PostConstruct fills every view
 * from the data interfaces, subscribes to player changes and to store initialisation, then starts
 * a coroutine that updates the countdown once per second. Each entry gets the same Purchase
 * callback, so any click ends in PurchaseCommand with that entry's ID. When the store reports it
 * is ready, the prices are rewritten on the existing views rather than recreated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseMenu : Menu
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
    [Header("Purchase")]
    private PurchaseView fuelPurchase;

    [SerializeField]
    private PurchaseView purchasePrefab;

    [SerializeField]
    private Transform purchaseParent;

    /// <summary>
    /// Maps each product ID to the view created for it in LoadPurchase, and LoadPurchasesPrice uses
    /// it to find the views to update.
    /// </summary>
    private Dictionary<string, PurchaseView> purchases;

    [Header("RefuelTime")]
    [SerializeField]
    private Text refuelTime;

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public IPurchaseData PurchaseData { get; set; }

    [Inject]
    public IRefuelData RefuelData { get; set; }

    [Inject]
    public IPurchaseCommand PurchaseCommand { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    [Inject]
    public IPurchaseListener PurchaseListener { get; set; }

    public override MenuState State
    {
        get
        {
            return MenuState.Purchase;
        }
    }

    public void ClosePurchase()
    {
        Close(MenuState.Purchase);
    }

    /// <summary>
    /// Load runs before Listen so the purchases dictionary exists before OnStoreInit can index it.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
        StartRefuelCoroutine();
    }

    private void Load()
    {
        LoadResource();
        LoadFuel();
        LoadPurchase();
    }

    private void LoadResource()
    {
        int level = PlayerData.GetLevel();
        int money = PlayerData.GetMoney();
        int vimers = PlayerData.GetVimers();
        int fuel = PlayerData.GetFuel();

        playerLevel.text = level.ToString();
        playerMoney.text = money.ToString();
        playerVimers.text = vimers.ToString();
        playerFuel.text = fuel.ToString();
    }

    /// <summary>
    /// Fills the fixed fuel view, which is placed in the scene rather than instantiated, and routes
    /// its click to Purchase.
    /// </summary>
    private void LoadFuel()
    {
        string purchaseID = PurchaseData.GetFuelPurchaseID();
        Sprite icon = PurchaseData.GetIcon(purchaseID);
        string title = PurchaseData.GetTitle(purchaseID);
        string price = PurchaseData.GetLocalPrice(purchaseID);
        string currencySign = PurchaseData.GetCurrencySign(purchaseID);

        fuelPurchase.SetID(purchaseID);
        fuelPurchase.SetIcon(icon);
        fuelPurchase.SetTitle(title);
        fuelPurchase.SetPrice(price, currencySign);
        fuelPurchase.SetCallback(Purchase);
    }

    /// <summary>
    /// Creates one view from the prefab for each product ID. If an ID appears twice, both views are
    /// created but the dictionary keeps only the later one.
    /// </summary>
    private void LoadPurchase()
    {
        purchases = new Dictionary<string, PurchaseView>();

        List<string> IDs = PurchaseData.GetAllPurchaseIDs();

        foreach (string purchaseID in IDs)
        {
            Sprite icon = PurchaseData.GetIcon(purchaseID);
            string title = PurchaseData.GetTitle(purchaseID);
            string price = PurchaseData.GetLocalPrice(purchaseID);
            string currencySign = PurchaseData.GetCurrencySign(purchaseID);

            PurchaseView purchase = Instantiate(purchasePrefab);
            // Passing false keeps the prefab's local layout values under the new parent instead of
            // preserving its world position.
            purchase.transform.SetParent(purchaseParent, false);

            purchase.SetID(purchaseID);
            purchase.SetIcon(icon);
            purchase.SetTitle(title);
            purchase.SetPrice(price, currencySign);
            purchase.SetCallback(Purchase);

            purchases[purchaseID] = purchase;
        }
    }

    /// <summary>
    /// Rewrites the fuel price once the store has initialised, pairing the local price with the
    /// currency code.
    /// </summary>
    private void LoadFuelPrice()
    {
        string purchaseID = PurchaseData.GetFuelPurchaseID();

        string price = PurchaseData.GetLocalPrice(purchaseID);
        string currencySign = PurchaseData.GetCurrencyCode(purchaseID);

        fuelPurchase.SetPrice(price, currencySign);
    }

    /// <summary>
    /// Looks each ID up with the indexer, so an ID that LoadPurchase did not create a view for
    /// throws KeyNotFoundException here.
    /// </summary>
    private void LoadPurchasesPrice()
    {
        List<string> IDs = PurchaseData.GetAllPurchaseIDs();

        foreach (string purchaseID in IDs)
        {
            string price = PurchaseData.GetLocalPrice(purchaseID);
            string currencySign = PurchaseData.GetCurrencyCode(purchaseID);

            purchases[purchaseID].SetPrice(price, currencySign);
        }
    }

    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
        PlayerListener.onMoney += OnMoneyChange;
        PlayerListener.onVimers += OnVimersChange;
        PlayerListener.onFuel += OnFuelChange;

        PurchaseListener.onInit += OnStoreInit;
    }

    private void OnLevelChange()
    {
        int level = PlayerData.GetLevel();

        playerLevel.text = level.ToString();
    }

    private void OnMoneyChange()
    {
        int money = PlayerData.GetMoney();

        playerMoney.text = money.ToString();
    }

    private void OnVimersChange()
    {
        int vimers = PlayerData.GetVimers();

        playerVimers.text = vimers.ToString();
    }

    private void OnFuelChange()
    {
        int fuel = PlayerData.GetFuel();

        playerFuel.text = fuel.ToString();
    }

    /// <summary>
    /// Store initialisation is the point where local prices are available, so both price refreshes
    /// run here.
    /// </summary>
    private void OnStoreInit()
    {
        LoadFuelPrice();
        LoadPurchasesPrice();
    }

    /// <summary>
    /// Shared click handler for every PurchaseView; the ID comes from the view that was clicked.
    /// </summary>
    private void Purchase(string purchaseID)
    {
        PurchaseCommand.Purchase(purchaseID);
    }

    private void Restore()
    {
        PurchaseCommand.Restore();
    }

    private void StartRefuelCoroutine()
    {
        StartCoroutine(RefuelCoroutine());
    }

    /// <summary>
    /// Loops for as long as the component runs coroutines. WaitForSeconds uses scaled time, so the
    /// countdown stops updating while Time.timeScale is zero.
    /// </summary>
    private IEnumerator RefuelCoroutine()
    {
        while (true)
        {
            TimeSpan time = RefuelData.GetTimeLeft();

            // An exact zero clears the label; any other value, including a negative one, goes to
            // the formatted branch.
            if (time == TimeSpan.Zero)
            {
                refuelTime.text = string.Empty;
            }
            else
            {
                // Adding one second rounds the display up, so 4.5 seconds left becomes 5.5 and
                // reads "00m 05s". Only the minutes and seconds components are shown, so 1 hour 2
                // minutes reads "02m".
                TimeSpan incTime = time + new TimeSpan(0, 0, 0, 1);
                refuelTime.text = incTime.Minutes.ToString("D2") + "m " + incTime.Seconds.ToString("D2") + "s";
            }

            yield return new WaitForSeconds(1.0F);
        }
    }
}
