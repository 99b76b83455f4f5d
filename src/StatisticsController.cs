/*
 * Turns gameplay, shop, purchase, ad and attribution events into DeltaDNA analytics events, and
 * keeps a small persisted model of per-mission counters. The container injects the listener and
 * data interfaces, then Init loads the model, starts the DeltaDNA and AppsFlyer SDKs and
 * subscribes the handlers. Each handler reads the current game state from the injected data
 * interfaces and fills a DeltaDNA EventBuilder using shared Append helpers. It then records the
 * event under a fixed event name. Mission start, finish and revive handlers also update the shared
 * statisticsModel, and the mission events read those counters back to derive first-time flags and
 * continue counts.
 */
using System;
using System.Linq;
using Assets;
using Assets.Source;
using Assets.Source.ScriptableObjectWrapper;
using SimpleJSON;
using strange.extensions.command.impl;
using UnityEngine;

/// <summary>
/// Every handler is a private method attached to listener events in SubscribeToEvents, so the class
/// does nothing until Init has run.
/// </summary>
public class StatisticsController : IStatisticsCommand {
    /// <summary>
    /// Storage key passed to SaveCommand for both loading and saving the model, so the two always
    /// address the same saved record.
    /// </summary>
    private const string StatisticsModelKey = "StatisticsModel";
    /// <summary>
    /// Holds the per-mission start, complete and fail counters, the revive count and the move limit
    /// for the current mission. It stays null until LoadModel runs, so every handler depends on
    /// Init having run first.
    /// </summary>
    private StatisticsModel statisticsModel;

    /// <summary>
    /// Supplies the DeltaDNA environment key and URLs and the AppsFlyer dev key, so it must be
    /// created before either SDK is initialised.
    /// </summary>
    ScriptableObjectWrapper<StatisticsScriptableData> scriptableData;

    #region InitMethods

    /// <summary>
    /// Creates the wrapper that InitDeltaDna and InitAppsflyer read their keys and URLs from.
    /// </summary>
    private void InitScriptableData() {
        this.scriptableData = new ScriptableObjectWrapper<StatisticsScriptableData>();
    }

    /// <summary>
    /// Tries to restore the saved model. When Load reports failure, such as on a first run, it
    /// starts from an empty model and saves it at once, so a saved record exists from then on.
    /// </summary>
    private void LoadModel() {
        var loadResult = SaveCommand.Load(StatisticsModelKey, out statisticsModel);
        if (!loadResult) {
            statisticsModel = new StatisticsModel();
            SaveModel();
        }
    }

    /// <summary>
    /// Persists the whole model under StatisticsModelKey, overwriting the previous copy.
    /// </summary>
    private void SaveModel() {
        SaveCommand.Save(StatisticsModelKey, statisticsModel);
    }

    /// <summary>
    /// Sets the client version to the same build string that AppendClientVersion puts on every
    /// event. Starting the SDK with AUTO_GENERATED_USER_ID lets the SDK pick the user id, and push
    /// registration is requested only after StartSDK.
    /// </summary>
    private void InitDeltaDna() {
        DeltaDNA.DDNA.Instance.Settings.DebugMode = true;
        DeltaDNA.DDNA.Instance.ClientVersion = ParametersController.BuildVersion.ToString();
        DeltaDNA.DDNA.Instance.StartSDK(scriptableData.Data.DeltaDNAEnvKey,
            scriptableData.Data.DeltaDNACollectURL, scriptableData.Data.DeltaDNAEngageURL,
            DeltaDNA.DDNA.AUTO_GENERATED_USER_ID);
        DeltaDNA.DDNA.Instance.IosNotifications.RegisterForPushNotifications();
    }

    /// <summary>
    /// The validation and conversion callbacks are given as an object name and method names in
    /// plain strings, so those strings must match the receiving names exactly; the compiler cannot
    /// check them.
    /// </summary>
    private void InitAppsflyer() {
        AppsFlyer.setAppsFlyerKey(scriptableData.Data.AppsflyerDevKey);
        AppsFlyer.setAppID("com.melvifen.missionz");
        AppsFlyer.getConversionData();
        AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks",
            "onInAppBillingSuccess",
            "onInAppBillingFailure");
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks",
            "didReceiveConversionData",
            "didReceiveConversionDataWithError");
    }

    /// <summary>
    /// Attaches every handler once. Init calls this a single time; calling it again would attach
    /// each handler twice and record every analytics event twice.
    /// </summary>
    private void SubscribeToEvents() {
        PurchaseListener.onSuccess += OnProductPurchased;

        GameListener.onFinish += OnGameFinish;
        GameListener.onStart += OnGameStart;
        GameListener.onWin += OnGameWin;
        GameListener.onLose += OnGameLose;

        PlayerListener.onLevel += OnLevelUp;

        WeaponListener.onBuy += OnWeaponPurchased;
        HelmetListener.onBuy += OnHelmetPurchased;
        ArmorListener.onBuy += OnArmorPurchased;
        TransportListener.onBuy += OnTransportPurchased;

        UpgradeListener.onDamageLevel += OnDamageAdded;
        UpgradeListener.onArmorLevel += OnArmorAdded;
        UpgradeListener.onHealthLevel += OnHealthAdded;

        MenuListener.onDisplay += OnMenuOpened;

        AdListener.RewardedVideoWatched += OnRewardedVideoWatched;

        BoostListener.onBuy += OnBoosterPurchased;

        ChestListener.onOpen += OnChestOpened;

        GameListener.onRevive += OnRevivePurchased;
        PurchaseListener.onStart += OnIAPViewed;
        ArmorListener.onView += OnArmorViewed;
        HelmetListener.onView += OnHelmetViewed;
        WeaponListener.onView += OnWeaponViewed;
        TransportListener.onView += OnTransportViewed;
    }
    #endregion

    /// <summary>
    /// These five view handlers only choose the ViewedItemType; SendViewedItemEvent looks up which
    /// item was viewed.
    /// </summary>
    private void OnIAPViewed() {
        SendViewedItemEvent(ViewedItemType.IAP);
    }

    private void OnArmorViewed() {
        SendViewedItemEvent(ViewedItemType.Armor);
    }

    private void OnHelmetViewed() {
        SendViewedItemEvent(ViewedItemType.Helmet);
    }

    private void OnWeaponViewed() {
        SendViewedItemEvent(ViewedItemType.Weapon);
    }

    private void OnTransportViewed() {
        SendViewedItemEvent(ViewedItemType.Transport);
    }

    /// <summary>
    /// Stores the limit value from LimitData when the game is won. The mission events later report
    /// it as remainingMoves unless a revive was used.
    /// </summary>
    private void OnGameWin() {
        statisticsModel.missionLimit = LimitData.GetLimit();
    }

    /// <summary>
    /// Same as the win case: the limit value is captured so the mission events can report it.
    /// </summary>
    private void OnGameLose() {
        statisticsModel.missionLimit = LimitData.GetLimit();
    }

    /// <summary>
    /// A win is checked before a loss, so a state that passes both is counted only as completed.
    /// The counter is incremented before the event is sent because the Send methods treat a counter
    /// equal to 1 as the first time. For example, the first completion of a mission raises its
    /// counter from 0 to 1 and produces isFirstTime true.
    /// </summary>
    private void OnGameFinish() {
        if (GameData.CheckWin()) {
            statisticsModel.IncMissionCompleteCounter(MissionData.GetMissionID());
            SaveModel();
            SendMissionCompleteEvent();
        } else if (GameData.CheckLose()) {
            statisticsModel.IncMissionFailCounter(MissionData.GetMissionID());
            SaveModel();
            SendMissionFailedEvent();
        }
    }

    /// <summary>
    /// Clears the revive count and the stored limit from the previous mission before counting this
    /// start, so continueAmount and remainingMoves reflect only the current run.
    /// </summary>
    private void OnGameStart() {
        statisticsModel.reviveUsedCounter = 0;
        statisticsModel.missionLimit = 0;
        statisticsModel.IncMissionStartCounter(MissionData.GetMissionID());
        SaveModel();
        SendMissionStartedEvent();
    }

    /// <summary>
    /// The revive count only grows until the next OnGameStart. The mission events read it to set
    /// continueUsed and continueAmount.
    /// </summary>
    private void OnRevivePurchased() {
        statisticsModel.reviveUsedCounter++;
        SendRevivePurchasedEvent();
    }

    /// <summary>
    /// Maps the menu state just displayed to a shop-entered event. States not listed here send
    /// nothing.
    /// </summary>
    private void OnMenuOpened() {
        switch (MenuData.GetState()) {
            case MenuState.ArmorShop:
                SendArmorShopEnteredEvent();
                break;
            case MenuState.HelmetShop:
                SendHelmetShopEnteredEvent();
                break;
            case MenuState.WeaponShop:
                SendWeaponShopEnteredEvent();
                break;
            case MenuState.TransportShop:
                SendTransportShopEnteredEvent();
                break;
            case MenuState.Purchase:
                SendChestShopEnteredEvent();
                break;
            // Leaving the pause menu for the map or back into a mission is treated as abandoning
            // the running mission; opening these states from anywhere else sends nothing.
            case MenuState.Map:
                if (MenuData.GetPrevState() == MenuState.Pause) {
                    SendMissionAbandonedEvent();
                }
                break;
            case MenuState.Mission:
                if (MenuData.GetPrevState() == MenuState.Pause) {
                    SendMissionAbandonedEvent();
                }
                break;
        }
    }

    /// <summary>
    /// Reports the last mission ID rather than the current one, since items are viewed outside a
    /// mission. If the type matches no case, the item ID and name stay empty strings and are sent
    /// as such.
    /// </summary>
    private void SendViewedItemEvent(ViewedItemType type) {
        string missionID = MissionData.GetLastMissionID();
        string itemID = String.Empty;
        string itemName = String.Empty;
        switch (type) {
            case ViewedItemType.IAP:
                itemID = PurchaseData.GetPurchaseID();
                itemName = PurchaseData.GetTitle(itemID);
                break;
            case ViewedItemType.Armor:
                itemID = ArmorData.GetLastViewedID();
                itemName = ArmorData.GetTitle(itemID);
                break;
            case ViewedItemType.Helmet:
                itemID = HelmetData.GetLastViewedHelmetID();
                itemName = HelmetData.GetTitle(itemID);
                break;
            case ViewedItemType.Transport:
                itemID = TransportData.GetLastViewedID();
                itemName = TransportData.GetTitle(itemID);
                break;
            case ViewedItemType.Weapon:
                itemID = WeaponData.GetLastViewedID();
                itemName = WeaponData.GetTitle(itemID);
                break;
        }

        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        eb.AddParam("viewedProductName", itemName);
        eb.AddParam("viewedProductID", itemID);
        DeltaDNA.DDNA.Instance.RecordEvent("productViewed", eb);
    }

    /// <summary>
    /// Called only after a pause. The mission name and ID come from GameData and MissionData, like
    /// the other mission events.
    /// </summary>
    private void SendMissionAbandonedEvent() {
        string id = MissionData.GetMissionID();
        bool revived = statisticsModel.reviveUsedCounter > 0;
        // The current state is Map or Mission when this runs, so Map gives RETURN_MAP and Mission
        // gives RETRY.
        string reason = MenuData.GetState() != MenuState.Map ? "RETRY" : "RETURN_MAP";
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        eb.AddParam("isTutorial", TutorialData.ContainsTutorial());
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("missionName", MissionData.GetTitle(GameData.GetMissionID()));
        eb.AddParam("missionID", MissionData.GetMissionID());
        AppendBoosterParams(eb);
        // Any revive turns remainingMoves into -1. Without a revive the value is the limit
        // captured by OnGameWin or OnGameLose, or 0 as set by OnGameStart if neither ran.
        eb.AddParam("remainingMoves", revived ? -1 : statisticsModel.missionLimit);
        eb.AddParam("continueUsed", revived);
        eb.AddParam("continueAmount", statisticsModel.reviveUsedCounter);
        eb.AddParam("terminationReason", reason);
        DeltaDNA.DDNA.Instance.RecordEvent("missionAbandoned", eb);
    }

    /// <summary>
    /// Runs right after OnGameFinish has raised the completion counter and saved the model.
    /// </summary>
    private void SendMissionCompleteEvent() {
        string id = MissionData.GetMissionID();
        // The count already includes this completion, so a value of exactly 1 means the first time
        // the mission was completed.
        bool firstTime = statisticsModel.GetMissionCompleteCounter(id) == 1;
        bool revived = statisticsModel.reviveUsedCounter > 0;
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseMissionParams(eb, id);
        AppendBoosterParams(eb);
        AppendCharacterBasicParams(eb);
        if (firstTime) {
            // Only on the first completion, this adds how many times the mission had failed
            // before. For example, two failures followed by a first win report gameOver 2.
            eb.AddParam("gameOver", statisticsModel.GetMissionFailCounter(id));
        }
        eb.AddParam("remainingMoves", revived ? -1 : statisticsModel.missionLimit);
        eb.AddParam("continueUsed", revived);
        eb.AddParam("continueAmount", statisticsModel.reviveUsedCounter);
        // The reward is a nested EventBuilder holding a reward name and the product list built by
        // GetRewardProductsBuilder.
        eb.AddParam("reward", new DeltaDNA.EventBuilder()
            .AddParam("rewardName", "LEVEL_COMPLETE_REWARD")
            .AddParam("rewardProducts", GetRewardProductsBuilder()));
        // True when PurchaseData holds any purchase ID, which marks a paying player.
        eb.AddParam("alreadyPaid", PurchaseData.GetAllPurchaseIDs().Count > 0);
        eb.AddParam("isFirstTime", firstTime);
        eb.AddParam("score", ResourceData.GetExp());
        DeltaDNA.DDNA.Instance.RecordEvent("missionCompleted", eb);
    }

    /// <summary>
    /// As with completion, the fail counter has already been incremented, so a count of 1 marks the
    /// first failure of this mission.
    /// </summary>
    private void SendMissionFailedEvent() {
        string id = MissionData.GetMissionID();
        bool firstTime = statisticsModel.GetMissionFailCounter(id) == 1;
        bool revived = statisticsModel.reviveUsedCounter > 0;
        // Death is checked before the limit running out, so a run that meets both is reported as
        // KILLED_BY_ZOMBIE. UNKNOWN covers a loss that meets neither check.
        string reason = GameData.CheckPlayerDead() ? "KILLED_BY_ZOMBIE" :
            GameData.CheckLimitExpire() ? "OUT_OF_MOVES" : "UNKNOWN";
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseMissionParams(eb, id);
        AppendBoosterParams(eb);
        AppendCharacterBasicParams(eb);
        eb.AddParam("continueUsed", revived);
        eb.AddParam("continueAmount", statisticsModel.reviveUsedCounter);
        eb.AddParam("isFirstTime", firstTime);
        eb.AddParam("terminationReason", reason);
        eb.AddParam("score", ResourceData.GetExp());
        DeltaDNA.DDNA.Instance.RecordEvent("missionFailed", eb);
    }

    /// <summary>
    /// OnGameStart increments the start counter first, so the first start of a mission reads 1 and
    /// sets isFirstTime.
    /// </summary>
    private void SendMissionStartedEvent() {
        string id = MissionData.GetMissionID();
        bool firstTime = statisticsModel.GetMissionStartCounter(id) == 1;
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseMissionParams(eb, id);
        AppendCharacterBasicParams(eb);
        eb.AddParam("isFirstTime", firstTime);
        // The move limit is read from MissionData for the mission GameData reports, not from
        // statisticsModel.missionLimit, which OnGameStart has just reset to 0.
        eb.AddParam("movesLimit", MissionData.GetLimit(GameData.GetMissionID()));
        DeltaDNA.DDNA.Instance.RecordEvent("missionStarted", eb);
    }

    /// <summary>
    /// Every event recorded here starts with this call. It returns the builder for chaining, but
    /// all callers ignore the return value and keep using the same builder.
    /// </summary>
    private DeltaDNA.EventBuilder AppendClientVersion(DeltaDNA.EventBuilder eb) {
        eb.AddParam("clientVersion", ParametersController.BuildVersion.ToString());
        return eb;
    }

    /// <summary>
    /// Adds mission identity, the titles of the equipped helmet, jacket, weapon and vehicle, and
    /// the currency balances. The mission name and ID come from GameData and MissionData.
    /// </summary>
    private DeltaDNA.EventBuilder AppendBaseMissionParams(DeltaDNA.EventBuilder eb, string missionID) {
        eb.AddParam("isTutorial", TutorialData.ContainsTutorial());
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("missionName", MissionData.GetTitle(GameData.GetMissionID()));
        eb.AddParam("missionID", MissionData.GetMissionID());
        eb.AddParam("helmetUsed", HelmetData.GetTitle(HelmetData.GetHelmetID()));
        eb.AddParam("jacketUsed", ArmorData.GetTitle(ArmorData.GetArmorID()));
        eb.AddParam("weaponUsed", WeaponData.GetTitle(WeaponData.GetWeaponID()));
        eb.AddParam("vehicleUsed", TransportData.GetTitle(TransportData.GetTransportID()));
        AppendCurrencyBalance(eb);
        return eb;
    }

    /// <summary>
    /// Removes equipment bonuses from the player totals to report the character's own stats. For
    /// example, health 150 with a jacket giving 20 and a helmet giving 10 reports avatarBasicHealth
    /// 120. Damage subtracts only the weapon, and shield subtracts the jacket and the helmet.
    /// </summary>
    private DeltaDNA.EventBuilder AppendCharacterBasicParams(DeltaDNA.EventBuilder eb) {
        int health = PlayerData.GetHealth() - ArmorData.GetHealth(ArmorData.GetArmorID()) - HelmetData.GetHealth(HelmetData.GetHelmetID());
        int damage = PlayerData.GetDamage() - WeaponData.GetDamage(WeaponData.GetWeaponID());
        int armor = PlayerData.GetArmor() - ArmorData.GetArmor(ArmorData.GetArmorID()) - HelmetData.GetArmor(HelmetData.GetHelmetID());
        eb.AddParam("avatarBasicHealth", health);
        eb.AddParam("avatarBasicDamage", damage);
        eb.AddParam("avatarBasicShield", armor);
        return eb;
    }

    /// <summary>
    /// Shared by the mission and transaction events, so all of them report the same three balances.
    /// </summary>
    private DeltaDNA.EventBuilder AppendCurrencyBalance(DeltaDNA.EventBuilder eb) {
        eb.AddParam("coinsBalance", PlayerData.GetMoney());
        eb.AddParam("vimersBalance", PlayerData.GetVimers());
        eb.AddParam("fuelBalance", PlayerData.GetFuel());
        return eb;
    }

    /// <summary>
    /// Adds four flags, each read from ResourceData.
    /// </summary>
    private DeltaDNA.EventBuilder AppendBoosterParams(DeltaDNA.EventBuilder eb) {
        eb.AddParam("doubleDamageUsed", ResourceData.CheckDamageBoost());
        eb.AddParam("doubleDurabilityUsed", ResourceData.CheckDurabilityBoost());
        eb.AddParam("doubleHealthUsed", ResourceData.CheckHealthBoost());
        eb.AddParam("additionalMovesUsed", ResourceData.CheckSlowerBoost());
        return eb;
    }

    /// <summary>
    /// A mission reward keyed "money" or "vimers" becomes a SAFE_ currency entry, and any other key
    /// adds no reward currency. Looted vimers and coins are added only when above zero. Fuel,
    /// chests and stars are always added, even with a count of zero.
    /// </summary>
    private DeltaDNA.ProductBuilder GetRewardProductsBuilder() {
        var pb = new DeltaDNA.ProductBuilder();
        var reward = ResourceData.GetReward();
        if (reward.Key == "money") {
            pb.AddVirtualCurrency("COINS", "SAFE_COINS", reward.Value);
        }
        if (reward.Key == "vimers") {
            pb.AddVirtualCurrency("VIMERS", "SAFE_VIMERS", reward.Value);
        }
        int vimers = ResourceData.GetVimers();
        if (vimers > 0) {
            pb.AddVirtualCurrency("VIMERS", "LOOTED_VIMERS", vimers);
        }
        int money = ResourceData.GetMoney();
        if (money > 0) {
            pb.AddVirtualCurrency("COINS", "LOOTED_COINS", money);
        }
        pb.AddItem("FUEL", "FUEL", ResourceData.GetFuel());
        pb.AddItem("CHEST", "CHEST", ResourceData.GetChest());
        pb.AddItem("STARS", "STARS", ResourceData.GetSkull());

        return pb;
    }

    /// <summary>
    /// Returns an empty product list; OnLevelUp attaches it as the level-up reward products.
    /// </summary>
    private DeltaDNA.ProductBuilder GetLevelUpRewardProductBuilder() {
        var pb = new DeltaDNA.ProductBuilder();
        return pb;
    }

    /// <summary>
    /// Records a real-money store purchase. The purchase is labelled IAP_CHEST when the product
    /// grants any chests, otherwise IAP_FUEL.
    /// </summary>
    private void OnProductPurchased() {
        string id = PurchaseData.GetPurchaseID();
        int chests = PurchaseData.GetChest(id);
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        string transactionName = chests > 0 ? "IAP_CHEST" : "IAP_FUEL";
        eb.AddParam("transactionName", transactionName);
        eb.AddParam("transactionType", "PURCHASE");

        // The transactor ID, transaction ID and receipt are passed through exactly as PurchaseData
        // holds them.
        eb.AddParam("transactorID", PurchaseData.TransactorID);
        eb.AddParam("transactionID", PurchaseData.TransactionID);
        eb.AddParam("transactionReceipt", PurchaseData.TransactionReceipt);

        string localPriceString = PurchaseData.GetLocalPrice(id);
        float localPriceFloat;
        int localPrice = 0;
        // Converts the local price string to minor currency units. For example, "4.99" parses to
        // 4.99f and rounds to 499. float.TryParse follows the current culture, and when parsing
        // fails the price stays 0.
        if (float.TryParse(localPriceString, out localPriceFloat)) {
            localPrice = Mathf.RoundToInt(localPriceFloat * 100);
        }

        var productsSpent = new DeltaDNA.ProductBuilder();
        var productsReceived = new DeltaDNA.ProductBuilder();

        string currency = PurchaseData.GetCurrencyCode(id);
        // An empty currency code is reported as USD, so the spent amount always carries a
        // currency.
        productsSpent.AddRealCurrency(currency == String.Empty ? "USD" : currency, localPrice);
        // Only one product kind is reported as received: chests when the count is above zero,
        // otherwise fuel.
        if (chests > 0) {
            productsReceived.AddItem("CHEST", "CHEST", chests);
        } else {
            productsReceived.AddItem("FUEL", "FUEL", PurchaseData.GetFuel(id));
        }

        eb.AddParam("productsSpent", productsSpent);
        eb.AddParam("productsReceived", productsReceived);

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// Both the vimers and the coin revive costs are listed as spent, whatever their values.
    /// </summary>
    private void SendRevivePurchasedEvent() {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        eb.AddParam("transactionName", "REVIVE");
        eb.AddParam("transactionType", "PURCHASE");
        eb.AddParam("productsSpent", new DeltaDNA.ProductBuilder()
            .AddVirtualCurrency("VIMERS", "VIMERS", GameData.GetReviveVimers())
            .AddVirtualCurrency("COINS", "COINS", GameData.GetReviveMoney()));
        eb.AddParam("productsReceived", new DeltaDNA.ProductBuilder()
            .AddItem("REVIVE", "REVIVE", 1));

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// Opening a chest is recorded as a GRIND transaction that spends one OPEN_CHEST. The received
    /// product depends on the chest type and count that ChestData last recorded.
    /// </summary>
    private void OnChestOpened() {
        int count = ChestData.LastCount;
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        eb.AddParam("transactionName", "OPEN_CHEST");
        eb.AddParam("transactionType", "GRIND");
        eb.AddParam("productsSpent", new DeltaDNA.ProductBuilder()
            .AddItem("OPEN_CHEST", "OPEN_CHEST", 1));

        var pb = new DeltaDNA.ProductBuilder();
        // Currency and skill-point chests report their count, while each booster chest reports one
        // booster named by its title.
        switch (ChestData.LastChestType) {
            case ChestController.ChestType.CurrencyMoney:
                pb.AddItem("COINS", "COINS", count);
                break;
            case ChestController.ChestType.CurrencyVimers:
                pb.AddItem("VIMERS", "VIMERS", count);
                break;
            case ChestController.ChestType.CurrencyFuel:
                pb.AddItem("FUEL", "FUEL", count);
                break;
            case ChestController.ChestType.LevelPoints:
                pb.AddItem("SKILL_UPGRADE", "SKILL_UPGRADE", count);
                break;
            case ChestController.ChestType.BoosterHealth:
            case ChestController.ChestType.BoosterDurability:
            case ChestController.ChestType.BoosterDamage:
            case ChestController.ChestType.BoosterSlower:
                pb.AddItem(BoostData.GetTitle(ChestData.LastID), "BOOSTER", 1);
                break;
            // A chest that yields a chest adds no products, so productsReceived is sent as an
            // empty list.
            case ChestController.ChestType.Chest:
                break;
            // Any chest type not listed throws, so a new ChestType value needs a case here or
            // chest opening will raise an exception.
            default:
                throw new ArgumentOutOfRangeException();
        }

        eb.AddParam("productsReceived", pb);

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// The event argument is not read. The bought helmet is taken as the last ID in the owned list,
    /// and LINQ Last throws InvalidOperationException if that list is empty. Both currency prices
    /// of that helmet are reported as spent.
    /// </summary>
    private void OnHelmetPurchased(IDataObject data) {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        eb.AddParam("transactionName", "BUY_ITEM");
        eb.AddParam("transactionType", "PURCHASE");
        string id = HelmetData.GetHelmetIDs().Last();
        eb.AddParam("productsSpent", new DeltaDNA.ProductBuilder()
            .AddVirtualCurrency("VIMERS", "VIMERS", HelmetData.GetVimers(id))
            .AddVirtualCurrency("COINS", "COINS", HelmetData.GetMoney(id)));
        eb.AddParam("productsReceived", new DeltaDNA.ProductBuilder()
            .AddItem(HelmetData.GetTitle(id), "HELMET", 1));

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// Follows the same pattern as the helmet purchase, with armor reported under the item type
    /// JACKET.
    /// </summary>
    private void OnArmorPurchased(IDataObject data) {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        eb.AddParam("transactionName", "BUY_ITEM");
        eb.AddParam("transactionType", "PURCHASE");
        string id = ArmorData.GetArmorIDs().Last();
        eb.AddParam("productsSpent", new DeltaDNA.ProductBuilder()
            .AddVirtualCurrency("VIMERS", "VIMERS", ArmorData.GetVimers(id))
            .AddVirtualCurrency("COINS", "COINS", ArmorData.GetMoney(id)));
        eb.AddParam("productsReceived", new DeltaDNA.ProductBuilder()
            .AddItem(ArmorData.GetTitle(id), "JACKET", 1));

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// Follows the same pattern, with transport reported under the item type VEHICLE.
    /// </summary>
    private void OnTransportPurchased(IDataObject data) {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        eb.AddParam("transactionName", "BUY_ITEM");
        eb.AddParam("transactionType", "PURCHASE");
        string id = TransportData.GetTransportIDs().Last();
        eb.AddParam("productsSpent", new DeltaDNA.ProductBuilder()
            .AddVirtualCurrency("VIMERS", "VIMERS", TransportData.GetVimers(id))
            .AddVirtualCurrency("COINS", "COINS", TransportData.GetMoney(id)));
        eb.AddParam("productsReceived", new DeltaDNA.ProductBuilder()
            .AddItem(TransportData.GetTitle(id), "VEHICLE", 1));

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// Follows the same pattern, with the weapon reported under the item type WEAPON.
    /// </summary>
    private void OnWeaponPurchased(IDataObject data) {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        eb.AddParam("transactionName", "BUY_ITEM");
        eb.AddParam("transactionType", "PURCHASE");
        string id = WeaponData.GetWeaponIDs().Last();
        eb.AddParam("productsSpent", new DeltaDNA.ProductBuilder()
            .AddVirtualCurrency("VIMERS", "VIMERS", WeaponData.GetVimers(id))
            .AddVirtualCurrency("COINS", "COINS", WeaponData.GetMoney(id)));
        eb.AddParam("productsReceived", new DeltaDNA.ProductBuilder()
            .AddItem(WeaponData.GetTitle(id), "WEAPON", 1));

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// Takes the last boost ID as the one just bought and reports it as one BOOSTER.
    /// </summary>
    private void OnBoosterPurchased() {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        eb.AddParam("transactionName", "BUY_BOOST");
        eb.AddParam("transactionType", "PURCHASE");
        string id = BoostData.GetBoostIDs().Last();
        eb.AddParam("productsSpent", new DeltaDNA.ProductBuilder()
            .AddVirtualCurrency("VIMERS", "VIMERS", BoostData.GetVimers(id))
            .AddVirtualCurrency("COINS", "COINS", BoostData.GetMoney(id)));
        eb.AddParam("productsReceived", new DeltaDNA.ProductBuilder()
            .AddItem(BoostData.GetTitle(id), "BOOSTER", 1));

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// Spends one VIDEO and receives the vimers prize amount that AdData holds.
    /// </summary>
    private void OnRewardedVideoWatched() {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        AppendBaseTransactionParams(eb);
        eb.AddParam("transactionName", "WATCH_VIDEO");
        eb.AddParam("transactionType", "VIDEO");
        eb.AddParam("productsSpent", new DeltaDNA.ProductBuilder().AddItem("VIDEO", "VIDEO", 1));
        eb.AddParam("productsReceived", new DeltaDNA.ProductBuilder()
            .AddVirtualCurrency("VIMERS", "VIMERS", AdData.VimmersPrizeAfterRewardedVideo));

        DeltaDNA.DDNA.Instance.RecordEvent("transaction", eb);
    }

    /// <summary>
    /// Shared by every transaction event. It uses the last mission ID and a fixed transactionServer
    /// value, then adds the currency balances.
    /// </summary>
    private DeltaDNA.EventBuilder AppendBaseTransactionParams(DeltaDNA.EventBuilder eb) {
        string missionID = MissionData.GetLastMissionID();
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("transactionServer", "APPLE");
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        AppendCurrencyBalance(eb);
        return eb;
    }

    /// <summary>
    /// The level is read after it has risen, so the previous level is inferred as one lower. The
    /// reward products list is empty.
    /// </summary>
    private void OnLevelUp() {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        // For example, a player now at level 5 produces "4_TO_5".
        string levelUpName = (PlayerData.GetLevel() - 1) + "_TO_" + PlayerData.GetLevel();
        eb.AddParam("levelUpName", levelUpName);
        eb.AddParam("reward", new DeltaDNA.EventBuilder()
            .AddParam("rewardName", "LEVEL_UP")
            .AddParam("rewardProducts", GetLevelUpRewardProductBuilder()));
        DeltaDNA.DDNA.Instance.RecordEvent("levelUp", eb);
    }

    /// <summary>
    /// As in the other skill handlers, the level read is already the new level, so the current
    /// level is reported as that value minus one. For example, an armor level of 3 sends
    /// currentSkillLevel 2 and newSkillLevel 3.
    /// </summary>
    private void OnArmorAdded() {
        string missionID = MissionData.GetLastMissionID();
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("skillName", "ARMOR");
        eb.AddParam("skillID", "ARMOR");
        eb.AddParam("currentSkillLevel", UpgradeData.GetArmorLevel() - 1);
        eb.AddParam("newSkillLevel", UpgradeData.GetArmorLevel());
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        DeltaDNA.DDNA.Instance.RecordEvent("skillUpgraded", eb);
    }

    /// <summary>
    /// Same shape as the armor upgrade, with the skill reported as DAMAGE.
    /// </summary>
    private void OnDamageAdded() {
        string missionID = MissionData.GetLastMissionID();
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("skillName", "DAMAGE");
        eb.AddParam("skillID", "DAMAGE");
        eb.AddParam("currentSkillLevel", UpgradeData.GetDamageLevel() - 1);
        eb.AddParam("newSkillLevel", UpgradeData.GetDamageLevel());
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        DeltaDNA.DDNA.Instance.RecordEvent("skillUpgraded", eb);
    }

    /// <summary>
    /// Same shape as the armor upgrade, with the skill reported as HEALTH.
    /// </summary>
    private void OnHealthAdded() {
        string missionID = MissionData.GetLastMissionID();
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("skillName", "HEALTH");
        eb.AddParam("skillID", "HEALTH");
        eb.AddParam("currentSkillLevel", UpgradeData.GetHealthLevel() - 1);
        eb.AddParam("newSkillLevel", UpgradeData.GetHealthLevel());
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        DeltaDNA.DDNA.Instance.RecordEvent("skillUpgraded", eb);
    }

    /// <summary>
    /// The five shop-entered senders differ only in the fixed shop string used for type, name and
    /// ID. Each one reports the last mission ID.
    /// </summary>
    private void SendArmorShopEnteredEvent() {
        string missionID = MissionData.GetLastMissionID();
        var eb = new DeltaDNA.EventBuilder();

        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("shopType", "ARMOR_SHOP");
        eb.AddParam("shopName", "ARMOR_SHOP");
        eb.AddParam("shopID", "ARMOR_SHOP");
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        DeltaDNA.DDNA.Instance.RecordEvent("shopEntered", eb);
    }

    private void SendWeaponShopEnteredEvent() {
        string missionID = MissionData.GetLastMissionID();
        var eb = new DeltaDNA.EventBuilder();

        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("shopType", "WEAPON_SHOP");
        eb.AddParam("shopName", "WEAPON_SHOP");
        eb.AddParam("shopID", "WEAPON_SHOP");
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        DeltaDNA.DDNA.Instance.RecordEvent("shopEntered", eb);
    }

    private void SendHelmetShopEnteredEvent() {
        string missionID = MissionData.GetLastMissionID();
        var eb = new DeltaDNA.EventBuilder();

        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("shopType", "HELMET_SHOP");
        eb.AddParam("shopName", "HELMET_SHOP");
        eb.AddParam("shopID", "HELMET_SHOP");
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        DeltaDNA.DDNA.Instance.RecordEvent("shopEntered", eb);
    }

    private void SendTransportShopEnteredEvent() {
        string missionID = MissionData.GetLastMissionID();
        var eb = new DeltaDNA.EventBuilder();

        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("shopType", "VEHICLE_SHOP");
        eb.AddParam("shopName", "VEHICLE_SHOP");
        eb.AddParam("shopID", "VEHICLE_SHOP");
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        DeltaDNA.DDNA.Instance.RecordEvent("shopEntered", eb);
    }

    private void SendChestShopEnteredEvent() {
        string missionID = MissionData.GetLastMissionID();
        var eb = new DeltaDNA.EventBuilder();

        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("shopType", "CHEST_SHOP");
        eb.AddParam("shopName", "CHEST_SHOP");
        eb.AddParam("shopID", "CHEST_SHOP");
        eb.AddParam("missionName", MissionData.GetTitle(missionID));
        eb.AddParam("missionID", missionID);
        DeltaDNA.DDNA.Instance.RecordEvent("shopEntered", eb);
    }

    /// <summary>
    /// An empty campaign or media source from the conversion data is reported as ORGANIC, so these
    /// fields are never sent blank.
    /// </summary>
    private void SendNewPlayerEvent(JSONNode node) {
        string campaign = node["campaign"].Value;
        if (campaign == String.Empty) {
            campaign = "ORGANIC";
        }
        string channelID = node["media_source"].Value;
        if (channelID == String.Empty) {
            channelID = "ORGANIC";
        }

        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        eb.AddParam("userLevel", PlayerData.GetLevel());
        eb.AddParam("campaign", campaign);
        eb.AddParam("acquisitionChannel", channelID);
        DeltaDNA.DDNA.Instance.RecordEvent("newPlayer", eb);
    }

    /// <summary>
    /// Copies the conversion data fields into the event as they are, so empty values are sent as
    /// empty strings, except for the two timestamps below.
    /// </summary>
    private void SendAppsflyerEvent(JSONNode node) {
        var eb = new DeltaDNA.EventBuilder();
        AppendClientVersion(eb);
        eb.AddParam("acquisitionChannel", node["media_source"].Value);
        eb.AddParam("afAttrStatus", node["af_status"].Value);
        eb.AddParam("afAttrMessage", node["af_message"].Value);
        eb.AddParam("afAttrMediaSource", node["media_source"].Value);
        eb.AddParam("afAttrCampaign", node["campaign"].Value);
        eb.AddParam("afAttrClickID", node["clickid"].Value);
        eb.AddParam("afAttrSiteID", node["af_siteid"].Value);
        eb.AddParam("afAttrSub1", node["af_sub1"].Value);
        eb.AddParam("afAttrSub2", node["af_sub2"].Value);
        eb.AddParam("afAttrSub3", node["af_sub3"].Value);
        eb.AddParam("afAttrSub4", node["af_sub4"].Value);
        eb.AddParam("afAttrSub5", node["af_sub5"].Value);
        // The click and install times are added only when present, so an empty value is never sent
        // for these fields.
        if(node["click_time"].Value != String.Empty){
            eb.AddParam("afAttrClickTime", node["click_time"].Value);
        }
        if(node["install_time"].Value != String.Empty){
            eb.AddParam("afAttrInstallTime", node["install_time"].Value);
        }
        // Whenever is_fb reads true, the ad group, campaign, ad set and ad fields are filled with
        // the fixed value ORGANIC.
        eb.AddParam("afAttrIsFacebook", node["is_fb"].AsBool);
        if(node["is_fb"].AsBool){
            eb.AddParam("afAttrAdgroupName", "ORGANIC");
            eb.AddParam("afAttrAdgroupID", "ORGANIC");
            eb.AddParam("afAttrCampaignID", "ORGANIC");
            eb.AddParam("afAttrAdsetName", "ORGANIC");
            eb.AddParam("afAttrAdsetID", "ORGANIC");
            eb.AddParam("adAttrAdID", "ORGANIC");
        }
        DeltaDNA.DDNA.Instance.RecordEvent("appsFlyerAttribution", eb);
    }

    /// <summary>
    /// Receives the conversion data as a JSON string. The newPlayer event goes out only when the
    /// session number is 1, while the attribution event is sent on every call.
    /// </summary>
    public void ConversionDataReceived(string data) {
        var rootNode = JSON.Parse(data);
        if(ApplicationEventData.SessionNumber == 1){
            SendNewPlayerEvent(rootNode);
        }
        SendAppsflyerEvent(rootNode);
    }

    /// <summary>
    /// Runs after all injected properties below are set. Order matters: the keys must exist before
    /// the SDKs start, and the model must be loaded before any handler that touches it is
    /// subscribed.
    /// </summary>
    [PostConstruct]
    public void Init() {
        InitScriptableData();
        LoadModel();
        InitDeltaDna();
        InitAppsflyer();
        SubscribeToEvents();
    }

    /// <summary>
    /// Listener interfaces whose events SubscribeToEvents attaches to. They must be injected before
    /// Init runs.
    /// </summary>
    [Inject]
    public IGameListener GameListener { get; set; }

    [Inject]
    public IPurchaseListener PurchaseListener { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    [Inject]
    public IHelmetListener HelmetListener { get; set; }

    [Inject]
    public IArmorListener ArmorListener { get; set; }

    [Inject]
    public ITransportListener TransportListener { get; set; }

    [Inject]
    public IWeaponListener WeaponListener { get; set; }

    [Inject]
    public IMenuListener MenuListener { get; set; }

    [Inject]
    public IAdListener AdListener { get; set; }

    [Inject]
    public IBoostListener BoostListener { get; set; }

    [Inject]
    public IChestListener ChestListener { get; set; }

    [Inject]
    public IUpgradeListener UpgradeListener { get; set; }

    /// <summary>
    /// Data interfaces the handlers read the current game state from when building events.
    /// </summary>
    [Inject]
    public IGameData GameData { get; set; }

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public IResourceData ResourceData { get; set; }

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IHelmetData HelmetData { get; set; }

    [Inject]
    public IWeaponData WeaponData { get; set; }

    [Inject]
    public IArmorData ArmorData { get; set; }

    [Inject]
    public ITransportData TransportData { get; set; }

    [Inject]
    public IPurchaseData PurchaseData { get; set; }

    [Inject]
    public IMenuData MenuData { get; set; }

    [Inject]
    public IAdData AdData { get; set; }

    [Inject]
    public IBoostData BoostData { get; set; }

    [Inject]
    public IUpgradeData UpgradeData { get; set; }

    [Inject]
    public Assets.Source.ApplicationEventController.IApplicationEventData ApplicationEventData { get; set; }

    [Inject]
    public ITutorialData TutorialData { get; set; }
    [Inject]
    public ILimitData LimitData { get; set; }

    [Inject]
    public IChestData ChestData { get; set; }

    /// <summary>
    /// Provides Load and Save for the persisted model, keyed by StatisticsModelKey.
    /// </summary>
    [Inject]
    public ISaveCommand SaveCommand { get; set; }

    #region Nested type: ViewedItemType

    /// <summary>
    /// Chooses which item store SendViewedItemEvent reads the viewed ID and title from.
    /// </summary>
    internal enum ViewedItemType {
        IAP,
        Armor,
        Helmet,
        Transport,
        Weapon
    }

    #endregion
}
