/*
 * Keeps the player's helmet state in a HelmetModel: owned IDs, the equipped ID,
 * unlocked-but-unviewed IDs and the last viewed ID. The model is loaded and saved through
 * SaveCommand under a fixed key, while per-helmet values come from ConfigData. Buy, Sell, Equip,
 * Unequip and ViewNew check their conditions, change the model, save, call PlayerCommand for money
 * and stat changes, and raise an event. Equip and Unequip take the old helmet's health, armor and
 * durability off the player before adding the new one's. PostConstruct must run before any member
 * reads helmetModel, since it loads or creates the model and subscribes to level changes that mark
 * helmets as new.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

public class HelmetController : IHelmetData, IHelmetCommand, IHelmetListener
{
    /// <summary>
    /// Save key for the model. Where HelmetModel is used as a value in this class it resolves to
    /// this constant; where it is used as a type it resolves to the model class.
    /// </summary>
    private const string HelmetModel = "HelmetModel";

    [Inject] public IConfigData ConfigData { get; set; }
    [Inject] public ISpriteData SpriteData { get; set; }
    [Inject] public IPlayerData PlayerData { get; set; }
    [Inject] public ILocalizationData LocalizationData { get; set; }

    [Inject] public ISaveCommand SaveCommand { get; set; }
    [Inject] public IPlayerCommand PlayerCommand { get; set; }

    [Inject] public IPlayerListener PlayerListener { get; set; }

    private HelmetModel helmetModel;

    /// <summary>
    /// Each event starts with an empty delegate, so it can be raised without a null check even when
    /// nothing has subscribed.
    /// </summary>
    private DataEvent onBuyEvent = delegate { };
    private DataEvent onSellEvent = delegate { };
    private DataEvent onEquipEvent = delegate { };
    private DataEvent onUnequipEvent = delegate { };
    private DataEvent onUnlockEvent = delegate { };
    private DataEvent onViewNewEvent = delegate { };
    private GameDelegate onViewEvent = delegate { };

    /// <summary>
    /// The public events only forward subscriptions to the private delegate fields, which are the
    /// ones invoked.
    /// </summary>
    public event DataEvent onBuy
    {
        add { onBuyEvent += value; }
        remove { onBuyEvent -= value; }
    }

    public event DataEvent onSell
    {
        add { onSellEvent += value; }
        remove { onSellEvent -= value; }
    }

    public event DataEvent onEquip
    {
        add { onEquipEvent += value; }
        remove { onEquipEvent -= value; }
    }

    public event DataEvent onUnequip
    {
        add { onUnequipEvent += value; }
        remove { onUnequipEvent -= value; }
    }

    public event DataEvent onUnlock
    {
        add { onUnlockEvent += value; }
        remove { onUnlockEvent -= value; }
    }

    public event DataEvent onViewNew
    {
        add { onViewNewEvent += value; }
        remove { onViewNewEvent -= value; }
    }

    public event GameDelegate onView
    {
        add { onViewEvent += value; }
        remove { onViewEvent -= value; }
    }

    // Getters
    public string GetTitle(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        // The config title is treated as a localization key, not as display text.
        return LocalizationData.GetLocalizedString(helmet.Title);
    }

    public UnityEngine.Sprite GetIcon(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return SpriteData[helmet.Icon];
    }

    public int GetMoney(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.Money;
    }

    public int GetVimers(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.Vimers;
    }

    public int GetSell(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.Sell;
    }

    public int GetLevel(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.Level;
    }

    public int GetHealth(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.Health;
    }

    public int GetArmor(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.Armor;
    }

    public int GetDurability(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.Durability;
    }

    public int GetDamageEffect(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.DamageEffect;
    }

    public int GetHealthEffect(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.HealthEffect;
    }

    public int GetDurabilityEffect(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.DurabilityEffect;
    }

    public int GetMoneyEffect(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);
        return helmet.MoneyEffect;
    }

    public string GetHelmetID()
    {
        return helmetModel.helmetID;
    }

    public string GetLastViewedHelmetID()
    {
        return helmetModel.lastViewedHelmetID;
    }

    // Check
    public bool CheckLevel(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);

        int playerLevel = PlayerData.GetLevel();
        int requireLevel = helmet.Level;

        // Inclusive comparison: a player at level 5 meets a required level of 5.
        return playerLevel >= requireLevel;
    }

    public bool CheckMoney(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);

        int playerMoney = PlayerData.GetMoney();
        int requireMoney = helmet.Money;

        return playerMoney >= requireMoney;
    }

    public bool CheckVimers(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);

        int playerVimers = PlayerData.GetVimers();
        int requireVimers = helmet.Vimers;

        return playerVimers >= requireVimers;
    }

    public bool CheckDefault(string helmetID)
    {
        EquipmentInfo equipment = ConfigData.GetEquipment();
        // The default helmet is the one named in the equipment config, not an entry in the model.
        return equipment.Helmet == helmetID;
    }

    public bool CheckOwned(string helmetID)
    {
        return helmetModel.helmetIDs.Contains(helmetID);
    }   

    public bool CheckEquip(string helmetID)
    {
        return helmetModel.helmetID == helmetID;
    }

    public bool HasNew()
    {
        // True while at least one unlocked helmet has not yet been passed to ViewNew.
        return helmetModel.unlockIDs.Count > 0;
    }

    public bool CheckNew(string helmetID)
    {
        return helmetModel.unlockIDs.Contains(helmetID);
    }

    // Commands
    public void Buy(string helmetID)
    {
        bool owned = CheckOwned(helmetID);
        bool level = CheckLevel(helmetID);
        bool money = CheckMoney(helmetID);
        bool vimers = CheckVimers(helmetID);

        // All four checks must pass, so a helmet already owned is never bought twice.
        if (!owned && level && money && vimers)
        {
            // The ID is added before Equip is called, because Equip's ownership check would
            // otherwise reject it. Equip then saves again after the swap.
            helmetModel.helmetIDs.Add(helmetID);
            Save();

            HelmetInfo info = ConfigData.GetHelmet(helmetID);
            // Both prices are charged. For example, Money 100 and Vimers 0 removes 100 money and 0
            // vimers.
            PlayerCommand.RemoveMoney(info.Money);
            PlayerCommand.RemoveVimers(info.Vimers);

            Equip(helmetID);

            IDataObject data = new DataObject();
            data.PutString("helmetID", helmetID);
            onBuyEvent(data);
        }
    }

    public void Sell(string helmetID)
    {
        bool owned = CheckOwned(helmetID);
        bool equip = CheckEquip(helmetID);
        bool @default = CheckDefault(helmetID);

        // The equipped helmet and the default helmet can't be sold. The player is credited the
        // config Sell value, not the purchase price.
        if (owned && !equip && !@default)
        {
            helmetModel.helmetIDs.Remove(helmetID);
            Save();

            HelmetInfo info = ConfigData.GetHelmet(helmetID);
            PlayerCommand.AddMoney(info.Sell);

            IDataObject data = new DataObject();
            data.PutString("helmetID", helmetID);
            onSellEvent(data);
        }
    }

    public void Equip(string helmetID)
    {
        bool owned = CheckOwned(helmetID);
        bool equip = CheckEquip(helmetID);

        if (owned && !equip)
        {
            // The current helmet's stats are removed and its unequip event raised before the ID
            // changes, so that event carries the old ID.
            RemoveStats(helmetModel.helmetID);

            IDataObject unequipEvent = new DataObject();
            unequipEvent.PutString("helmetID", helmetModel.helmetID);
            onUnequipEvent(unequipEvent);

            helmetModel.helmetID = helmetID;
            AddStats(helmetID);

            IDataObject equipEvent = new DataObject();
            equipEvent.PutString("helmetID", helmetID);
            onEquipEvent(equipEvent);

            // Saving happens after both events, so listeners run before the new equipped ID is
            // written.
            Save();
        }
    }

    public void Unequip(string helmetID)
    {
        bool owned = CheckOwned(helmetID);
        bool equip = CheckEquip(helmetID);

        if (owned && equip)
        {
            RemoveStats(helmetID);

            IDataObject unequipEvent = new DataObject();
            unequipEvent.PutString("helmetID", helmetID);
            onUnequipEvent(unequipEvent);

            // Unequipping falls back to the default helmet. If the default is already equipped,
            // its stats are removed and re-added, both events fire, and the ID stays the same.
            helmetModel.helmetID = GetDefault();
            AddStats(helmetModel.helmetID);

            IDataObject equipEvent = new DataObject();
            equipEvent.PutString("helmetID", helmetModel.helmetID);
            onEquipEvent(equipEvent);

            Save();
        }
    }

    public void ViewNew(string helmetID)
    {
        bool @new = helmetModel.unlockIDs.Contains(helmetID);

        if (@new)
        {
            helmetModel.unlockIDs.Remove(helmetID);
            Save();

            // The event carries no helmet ID, so listeners must re-query HasNew or CheckNew.
            onViewNewEvent(DataObject.Empty);
        }
    }

    public void View(string helmetID)
    {
        // Not saved here; the value is written to storage with the model on the next Save from any
        // command.
        helmetModel.lastViewedHelmetID = helmetID;
        onViewEvent();
    }

    // Initialization
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        // A false result means no saved model exists. A fresh model then owns and equips the
        // default helmet, and is saved at once.
        bool exsist = SaveCommand.Load(HelmetModel, out helmetModel);

        if (!exsist)
        {
            EquipmentInfo equipment = ConfigData.GetEquipment();

            helmetModel = new HelmetModel();
            helmetModel.helmetID = equipment.Helmet;
            helmetModel.helmetIDs.Add(equipment.Helmet);

            Save();
        }
    }

    private void Save()
    {
        SaveCommand.Save(HelmetModel, helmetModel);
    }

    // Listeners
    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
    }

    private void OnLevelChange()
    {
        int playerLevel = PlayerData.GetLevel();
        List<string> helmetIDList = GetAllHelmetIDs();
        bool unlocked = false;

        // GetAllHelmetIDs leaves out the default helmet, so it is never marked new.
        foreach (string helmetID in helmetIDList)
        {
            int requireLevel = GetLevel(helmetID);

            // Equality, not >=, decides the mark. A jump from level 3 to 5 marks only helmets
            // requiring level 5, and owned helmets can be marked too.
            if (playerLevel == requireLevel)
            {
                helmetModel.unlockIDs.Add(helmetID);
                unlocked = true;
            }
        }

        // Saves even when nothing was marked new; onUnlock is raised only when something was.
        Save();
        if (unlocked)
        {
            onUnlockEvent(DataObject.Empty);
        }
    }

    // Helpers
    private string GetDefault()
    {
        EquipmentInfo equipment = ConfigData.GetEquipment();
        return equipment.Helmet;
    }

    /// <summary>
    /// AddStats and RemoveStats read the config values at call time. Each pair therefore cancels
    /// out only while those values are the same.
    /// </summary>
    private void AddStats(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);

        PlayerCommand.AddHealth(helmet.Health);
        PlayerCommand.AddArmor(helmet.Armor);
        PlayerCommand.AddDurability(helmet.Durability);
    }

    private void RemoveStats(string helmetID)
    {
        HelmetInfo helmet = ConfigData.GetHelmet(helmetID);

        PlayerCommand.RemoveHealth(helmet.Health);
        PlayerCommand.RemoveArmor(helmet.Armor);
        PlayerCommand.RemoveDurability(helmet.Durability);
    }

    public List<string> GetHelmetIDs()
    {
        // Returns a copy, so callers changing the list don't change the model.
        return new List<string>(helmetModel.helmetIDs);
    }

    public List<string> GetAllHelmetIDs()
    {
        // Keeps config order and skips the default helmet.
        List<string> helmetIDs = new List<string>();

        HelmetInfo[] helmets = ConfigData.GetHelmets();

        foreach (HelmetInfo helmet in helmets)
        {
            string helmetID = helmet.ID;
            bool @default = CheckDefault(helmetID);

            if (!@default)
            {
                helmetIDs.Add(helmetID);
            }
        }

        return helmetIDs;
    }
}
