/*
 * Runs in-app purchases and hands out their rewards, using a store platform object chosen at
 * startup from Application.platform. PostConstruct must run first: it builds the platform,
 * subscribes to its events, and then loads the saved PurchaseModel, which every other method reads
 * or writes. A purchase goes from Purchase to the platform, and the platform's success event comes
 * back to OnSuccessPurchase. That method records the ID, saves, and grants fuel, chests, money and
 * vimers through the player and chest commands. Price getters ask the platform and cache any
 * non-empty answer in the model, saving after each update.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PurchaseController : IPurchaseData, IPurchaseCommand, IPurchaseListener
{
    #region static

    private const string PurchaseModel = "PurchaseModel";

    #endregion

    /// <summary>
    /// Each backing delegate starts as an empty delegate, so raising it never needs a null check
    /// even with no subscribers.
    /// </summary>
    private GameDelegate onStartAction = delegate { };
    private GameDelegate onSuccessAction = delegate { };
    private GameDelegate onFailAction = delegate { };
    private GameDelegate onRestoreAction = delegate { };
    private GameDelegate onInitAction = delegate { };

    /// <summary>
    /// Null until Load runs in PostConstruct; holds the last requested ID, the purchase history and
    /// cached prices.
    /// </summary>
    private PurchaseModel purchaseModel;
    private IPurchasePlatform platform;

    #region events

    public event GameDelegate onStart
    {
        add { onStartAction += value; }
        remove { onStartAction -= value; }
    }
    public event GameDelegate onSuccess
    {
        add { onSuccessAction += value; }
        remove { onSuccessAction -= value; }
    }
    public event GameDelegate onFail
    {
        add { onFailAction += value; }
        remove { onFailAction -= value; }
    }
    public event GameDelegate onRestore
    {
        add { onRestoreAction += value; }
        remove { onRestoreAction -= value; }
    }
    public event GameDelegate onInit
    {
        add { onInitAction += value; }
        remove { onInitAction -= value; }
    }

    #endregion

    #region dependences

    [Inject]
    public IConfigData ConfigData { get; set; }
    [Inject]
    public ISpriteData SpriteData { get; set; }
    [Inject]
    public ITransportData TransportData { get; set; }
    [Inject]
    public ILocalizationData LocalizationData { get; set; }
    [Inject]
    public IPlayerCommand PlayerCommand { get; set; }
    [Inject]
    public IChestCommand ChestCommand { get; set; }
    [Inject]
    public ISaveCommand SaveCommand { get; set; }

    #endregion

    #region data

    /// <summary>
    /// These three properties pass straight through to the active platform object.
    /// </summary>
    public string TransactionID
    {
        get { return platform.TransactionID; }
    }
    public string TransactionReceipt
    {
        get { return platform.TransactionReceipt; }
    }
    public string TransactorID
    {
        get { return platform.TransactorID; }
    }

    #endregion
    #region public

    public void Purchase(string purchaseID)
    {
        // The ID is stored before the platform call because the parameterless success handler
        // reads it back through GetPurchaseID to know what to grant.
        purchaseModel.purchaseID = purchaseID;
        platform.Purchase(GetPlatformID(purchaseID));
    }
    public void Restore()
    {
        platform.Restore();

    }

    public string GetTitle(string purchaseID)
    {
        var info = ConfigData.GetPurchase(purchaseID);
        return LocalizationData.GetLocalizedString(info.Title);
    }
    public string GetAlertTitle(string purchaseID)
    {
        var info = ConfigData.GetPurchase(purchaseID);
        return LocalizationData.GetLocalizedString(info.AlertTitle);
    }
    public Sprite GetIcon(string purchaseID)
    {
        var info = ConfigData.GetPurchase(purchaseID);
        return SpriteData[info.Icon];
    }


    /// <summary>
    /// Only a non-null, non-empty price is cached and saved; otherwise the platform's value is
    /// returned as is and the stored price is left alone.
    /// </summary>
    public string GetPrice(string purchaseID)
    {
        var price = platform.GetPrice(GetPlatformID(purchaseID));
        var hasPrice = !string.IsNullOrEmpty(price);
        if (hasPrice)
        {
            purchaseModel.SetPrice(purchaseID, price);
            Save();
        }
        return price;
    }
    public string  GetLocalPrice(string purchaseID)
    {
        var localPrice = platform.GetLocalPrice(GetPlatformID(purchaseID));
        if (localPrice != string.Empty)
        {
            purchaseModel.SetLocalPrice(purchaseID, localPrice);
            Save();
        }
        return localPrice;
    }
    public string GetCurrencyCode(string purchaseID)
    {
        var currencyCode = platform.GetCurrencyCode(GetPlatformID(purchaseID));
        if (currencyCode != string.Empty)
        {
            purchaseModel.SetCurrencyCode(purchaseID, currencyCode);
            Save();
        }
        return currencyCode;
    }
    public string GetCurrencySign(string purchaseID)
    {
        var currencySign = platform.GetCurrencySign(GetPlatformID(purchaseID));
        if (currencySign != string.Empty)
        {
            purchaseModel.SetCurrencySign(purchaseID, currencySign);
            Save();
        }
        // Unlike the other getters, this returns the model's value, so an empty platform answer
        // still yields the last cached sign, or "" if none was ever cached.
        return purchaseModel.GetCurrencySign(purchaseID);
    }



    public string GetPurchaseID()
    {
        return purchaseModel.purchaseID;
    }
    public string GetFuelPurchaseID()
    {
        // Picks the first configured purchase whose Fuel is non-zero.
        var info = ConfigData.GetPurchases().FirstOrDefault(x => x.Fuel != 0);
        return info.ID;
    }

    public List<string> GetPurchaseIDs()
    {
        // Returns a copy, so callers cannot change the stored history; the same ID appears once
        // per completed purchase.
        return new List<string>(purchaseModel.purchaseIDs);
    }
    public List<string> GetAllPurchaseIDs()
    {
        // Fuel purchases are left out here, so SKU lookups in GetPurchaseIDByPlatformID can only
        // resolve non-fuel purchases.
        return ConfigData.GetPurchases().Where(x => x.Fuel == 0).Select(x => x.ID).ToList();
    }


    public int GetChest(string purchaseID)
    {
        var info = ConfigData.GetPurchase(purchaseID);
        return info.Chests;
    }
    /// <summary>
    /// Fuel is scaled by the capacity of the current transport: a Fuel of 2 with capacity 50 gives
    /// 100.
    /// </summary>
    public int GetFuel(string purchaseID)
    {
        var info = ConfigData.GetPurchase(purchaseID);
        var transportID = TransportData.GetTransportID();
        var capacity = TransportData.GetCapacity(transportID);
        return info.Fuel * capacity;
    }
    public int GetMoney(string purchaseID)
    {
        var info = ConfigData.GetPurchase(purchaseID);
        return info.Money;
    }
    public int GetVimers(string purchaseID)
    {
        var info = ConfigData.GetPurchase(purchaseID);
        return info.Vimers;
    }
    #endregion
    #region private

    /// <summary>
    /// Order matters: the platform must exist before Listen subscribes to it, and Load then sets up
    /// the model that the handlers use.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        LoadPlatform();
        Listen();
        Load();
    }
    private void Load()
    {
        // On a failed load, a fresh model is created and saved straight away, so the next start
        // finds stored data.
        var success = SaveCommand.Load(PurchaseModel, out purchaseModel);
        if (!success)
        {
            purchaseModel = new PurchaseModel();
            Save();
        }
    }
    private void Save()
    {
        SaveCommand.Save(PurchaseModel, purchaseModel);
    }

    private void LoadPlatform()
    {
        var platform = Application.platform;
        switch (platform)
        {
            case RuntimePlatform.IPhonePlayer:
                LoadIOSPlatform();
                break;
            case RuntimePlatform.Android:
                LoadAndroidPlatform();
                break;
            default:
                LoadDefaultPlatform();
                break;
        }
    }
    private void LoadIOSPlatform()
    {
        platform = new PurchasePlatformIos(ConfigData.GetPurchases().Select(x => x.IOSID));
    }
    private void LoadAndroidPlatform()
    {
        platform = new PurchasePlatformAndroid(ConfigData.GetPurchases().Select(x => x.AndroidID));
    }
    private void LoadDefaultPlatform()
    {
        platform = new PurchasePlatformDefault();
    }


    /// <summary>
    /// Both onSuccess and onSuccessSKU bind to OnSuccessPurchase; the compiler picks the overload
    /// whose parameters match each event's delegate type.
    /// </summary>
    private void Listen()
    {
        platform.onStart += OnStartPurchase;
        platform.onSuccess += OnSuccessPurchase;
        platform.onSuccessSKU += OnSuccessPurchase;
        platform.onFail += OnFailPurchase;
        platform.onInit += OnInit;
    }
    private void OnStartPurchase()
    {
        onStartAction();
    }
    /// <summary>
    /// For an SKU that maps to no non-fuel purchase, nothing is recorded or granted. This path does
    /// not raise onSuccess for subscribers.
    /// </summary>
    private void OnSuccessPurchase(string SKU)
    {
        var purchaseID = GetPurchaseIDByPlatformID(SKU);
        if (!string.IsNullOrEmpty(purchaseID))
        {
            // The ID is added and saved before any rewards are granted.
            purchaseModel.purchaseIDs.Add(purchaseID);
            Save();

            PlayerCommand.AddFuel(GetFuel(purchaseID));
            ChestCommand.AddChests(GetChest(purchaseID));
            PlayerCommand.AddMoney(GetMoney(purchaseID));
            PlayerCommand.AddVimers(GetVimers(purchaseID));
        }
    }
    private void OnSuccessPurchase()
    {
        var purchaseID = GetPurchaseID();
        purchaseModel.purchaseIDs.Add(purchaseID);
        Save();

        PlayerCommand.AddFuel(GetFuel(purchaseID));
        ChestCommand.AddChests(GetChest(purchaseID));
        PlayerCommand.AddMoney(GetMoney(purchaseID));
        PlayerCommand.AddVimers(GetVimers(purchaseID));

        onSuccessAction();
    }
    private void OnFailPurchase()
    {
        onFailAction();
    }
    private void OnInit()
    {
        onInitAction();
    }
    /// <summary>
    /// Uses the same platform switch as LoadPlatform, so the IDs match what the platform was built
    /// with; other platforms use the purchase ID itself.
    /// </summary>
    private string GetPlatformID(string purchaseID)
    {
        var platform = Application.platform;
        switch (platform)
        {
            case RuntimePlatform.IPhonePlayer:
                return ConfigData.GetPurchase(purchaseID).IOSID;
            case RuntimePlatform.Android:
                return ConfigData.GetPurchase(purchaseID).AndroidID;
            default:
                return purchaseID;
        }
    }
    /// <summary>
    /// A linear search that maps each non-fuel purchase to its platform ID and returns the first
    /// match, or string.Empty if there is none.
    /// </summary>
    private string GetPurchaseIDByPlatformID(string SKU)
    {
        foreach (var item in GetAllPurchaseIDs())
        {
            var _SKU = GetPlatformID(item);
            if (_SKU == SKU)
            {
                return item;
            }
        }
        return string.Empty;
    }


    #endregion
}
