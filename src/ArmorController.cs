/*
 * Manages the player's armor: per-armor stats and prices come from the config, while a persisted
 * ArmorModel tracks the equipped ID, the owned IDs, unlocked-but-unviewed IDs and the last viewed
 * ID. After injection, PostConstruct loads the saved model, or seeds it with the config's default
 * armor, and then subscribes to level changes. Every other member reads that model, so it must be
 * loaded first. Buying, selling and equipping check ownership, level or currency, update and save
 * the model, adjust the player through PlayerCommand, and raise an event carrying the armor ID in
 * a DataObject.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using UnityEngine;

public class ArmorController : IArmorData, IArmorCommand, IArmorListener {

    /// <summary>
    /// Key under which the model is saved and loaded. It only shares its text with the ArmorModel
    /// type.
    /// </summary>
    private const string ArmorModel = "ArmorModel";

    /// <summary>
    /// Stays null until Load runs from PostConstruct.
    /// </summary>
    private ArmorModel armorModel;

    /// <summary>
    /// Each event starts with an empty delegate so it can be raised without a null check when
    /// nobody subscribes.
    /// </summary>
    public event DataEvent onBuy      = delegate {};
    public event DataEvent onSell     = delegate {};
    public event DataEvent onEquip    = delegate {};
    public event DataEvent onUnequip  = delegate {};
    public event DataEvent onUnlock   = delegate {};
    public event DataEvent onViewNew  = delegate {};
    public event GameDelegate onView  = delegate {};

    [Inject]
    public IConfigData ConfigData { get; set; }

    [Inject]
    public ISpriteData SpriteData { get; set; }

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public ILocalizationData LocalizationData { get; set; }

    [Inject]
    public ISaveCommand SaveCommand { get; set; }

    [Inject]
    public IPlayerCommand PlayerCommand { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    /// <summary>
    /// Each getter below looks the armor up in the config by ID and returns one field. Stats come
    /// from the config, not from the saved model.
    /// </summary>
    public string GetTitle(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return LocalizationData.GetLocalizedString(armor.Title);
    }

    public Sprite GetIcon(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return SpriteData[armor.Icon];
    }

    public int GetMoney(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.Money;
    }

    public int GetVimers(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.Vimers;
    }

    public int GetSell(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.Sell;
    }

    public int GetLevel(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.Level;
    }

    public int GetHealth(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.Health;
    }

    public int GetArmor(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.Armor;
    }

    public int GetDurability(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.Durability;
    }

    public int GetHealthEffect(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.HealthEffect;
    }

    public int GetDamageEffect(string armorID) {

        var armor = ConfigData.GetArmor(armorID);
        return armor.DamageEffect;
    }

    public int GetDurabilityEffect(string armorID)
    {
        var armor = ConfigData.GetArmor(armorID);
        return armor.DurabilityEffect;
    }

    public int GetMoneyEffect(string armorID)
    {
        var armor = ConfigData.GetArmor(armorID);
        return armor.MoneyEffect;
    }

    public string GetArmorID() {
        return armorModel.armorID;
    }

    public string GetLastViewedID() {
        return armorModel.lastViewedArmorID;
    }

    /// <summary>
    /// Returns a copy, so callers cannot change the owned list behind the model's back.
    /// </summary>
    public List<string> GetArmorIDs() {
        return new List<string>(armorModel.armorIDs);
    }

    /// <summary>
    /// Lists every configured armor except the default named in the equipment config. For example,
    /// with config armors A, B and C and default A, it returns [B, C]. OnLevelChange uses this list
    /// to find unlocks.
    /// </summary>
    public List<string> GetAllArmorIDs() {

        var result = new List<string>();

        var armors = ConfigData.GetArmors();

        foreach (var armor in armors) {

            var armorID = armor.ID;
            var isDefault = CheckDefault(armorID);
            
            if (!isDefault) { 
                result.Add(armorID);
            }
        }

        return result;
    }

    public bool CheckLevel(string armorID) {

        //check level
        var armor = ConfigData.GetArmor(armorID);

        var level = PlayerData.GetLevel();
        var armorLevel = armor.Level;

        // Player level 5 and armor level 5 gives true; the requirement is inclusive.
        return level >= armorLevel;
    }

    public bool CheckMoney(string armorID) {

        //check money
        var armor = ConfigData.GetArmor(armorID);

        var money = PlayerData.GetMoney();
        var armorMoney = armor.Money;

        return money >= armorMoney;
    }

    public bool CheckVimers(string armorID) {

        //check vimers
        var armor = ConfigData.GetArmor(armorID);

        var vimers = PlayerData.GetVimers();
        var armorVimers = armor.Vimers;

        return vimers >= armorVimers;
    }

    /// <summary>
    /// The default armor is seeded as owned and equipped on first load, cannot be sold, and is what
    /// Unequip falls back to.
    /// </summary>
    public bool CheckDefault(string armorID) {
        var equipment = ConfigData.GetEquipment();
        var result = equipment.Armor == armorID;

        return result;
    }

    public bool CheckOwned(string armorID) {

        //check armor
        return armorModel.armorIDs.Contains(armorID);
    }

    public bool CheckEquip(string armorID) {

        //check armor
        return armorModel.armorID ==  armorID;
    }

    /// <summary>
    /// Armors count as new when a level-up unlocked them and ViewNew has not yet cleared them.
    /// </summary>
    public bool HasNew() {
        return armorModel.unlockIDs.Count > 0;
    }

    public bool CheckNew(string armorID) {
        return armorModel.unlockIDs.Contains(armorID);
    }

    /// <summary>
    /// Buy is a silent no-op unless the armor is unowned and the player meets its level, money and
    /// vimers. On success the ID is added and saved before the price is deducted, onBuy fires, and
    /// then the armor is equipped straight away.
    /// </summary>
    public void Buy(string armorID) {

        bool isOwned = CheckOwned(armorID);
        bool hasLevel = CheckLevel(armorID);
        bool hasMoney = CheckMoney(armorID);
        bool hasVimers = CheckVimers(armorID);

        if (!isOwned && hasLevel && hasMoney && hasVimers) {
            
            armorModel.armorIDs.Add(armorID);
            Save();

            var armor = ConfigData.GetArmor(armorID);
            PlayerCommand.RemoveMoney(armor.Money);
            PlayerCommand.RemoveVimers(armor.Vimers);

            var Armor = new DataObject();
            
            Armor.PutString("armorID", armorID);
            onBuy(Armor);

            // Equip raises its own unequip and equip events and saves again.
            Equip(armorID);
        }
    }

    /// <summary>
    /// Only owned armor that is neither equipped nor the default can be sold. The player receives
    /// the config's Sell amount, not the purchase price.
    /// </summary>
    public void Sell(string armorID) {

        bool isOwned = CheckOwned(armorID);
        bool isEquip = CheckEquip(armorID);
        bool isDefault = CheckDefault(armorID);

        if(isOwned && !isEquip && !isDefault) {

            armorModel.armorIDs.Remove(armorID);
            Save();

            var armor = ConfigData.GetArmor(armorID);
            PlayerCommand.AddMoney(armor.Sell);

            var Armor = new DataObject();

            Armor.PutString("armorID", armorID);
            onSell(Armor);
        }
    }

    /// <summary>
    /// Does nothing for an unowned armor or the one already equipped. Otherwise the old armor's
    /// stats are removed and onUnequip fires for the old ID, then the new ID is stored, its stats
    /// are added and onEquip fires, and finally the model is saved.
    /// </summary>
    public void Equip(string armorID) {

        bool isOwned = CheckOwned(armorID);
        bool isEquip = CheckEquip(armorID);

        if (isOwned && !isEquip) {

            // Must run before armorModel.armorID is overwritten, because it reads the old ID.
            RemoveStats(armorModel.armorID);
            var UnEquip = new DataObject();
            UnEquip.PutString("armorID", armorModel.armorID);
            onUnequip(UnEquip);

            armorModel.armorID = armorID;
            AddStats(armorID);

            var Equip = new DataObject();
            Equip.PutString("armorID", armorID);
            onEquip(Equip);

            Save();
        }
    }

    /// <summary>
    /// Acts only when the argument is the currently equipped, owned armor. Instead of leaving the
    /// slot empty, it re-equips the default armor.
    /// </summary>
    public void Unequip(string armorID) {
        bool isOwned = CheckOwned(armorID);
        bool isEquip = CheckEquip(armorID);

        if (isOwned && isEquip) {

            RemoveStats(armorID);
            var UnEquip = new DataObject();
            UnEquip.PutString("armorID", armorID);
            onUnequip(UnEquip);

            armorModel.armorID = GetDefault();
            AddStats(armorModel.armorID);
            var Equip = new DataObject();
            Equip.PutString("armorID", armorModel.armorID);
            onEquip(Equip);

            Save();
        }
    }

    /// <summary>
    /// Clears the new marker for one armor. onViewNew carries no data, so listeners have to query
    /// HasNew or CheckNew themselves.
    /// </summary>
    public void ViewNew(string armorID) {
        if(armorModel.unlockIDs.Contains(armorID)) {
            armorModel.unlockIDs.Remove(armorID);
            Save();
            onViewNew(DataObject.Empty);
        }
    }

    /// <summary>
    /// Kept only in memory; this change is not saved.
    /// </summary>
    public void View(string armorID) {
        armorModel.lastViewedArmorID = armorID;
        onView();
    }

    /// <summary>
    /// Load runs before Listen so OnLevelChange never runs against a null model.
    /// </summary>
    [PostConstruct]
    public void PostConstruct() {
        Load();
        Listen();
    }

    private void Load() {

        // Load fills armorModel through the out parameter. A false result means there is no usable
        // save.
        var succes = SaveCommand.Load(ArmorModel, out armorModel);

        if(!succes) {

            // On first run the default armor is both owned and equipped, and the model is saved
            // right away. Its stats are not applied through AddStats here.
            var equipment = ConfigData.GetEquipment();

            armorModel = new ArmorModel();
            armorModel.armorID = equipment.Armor;
            armorModel.armorIDs.Add(equipment.Armor);

            Save();
        }
    }

    private void Save() {
        SaveCommand.Save(ArmorModel, armorModel);
    }

    private void Listen() {
        PlayerListener.onLevel += OnLevelChange;
    }

    /// <summary>
    /// Marks as new every non-default armor whose required level equals the new level exactly. For
    /// example, reaching level 7 flags armors with Level 7 but not those with Level 5. The model is
    /// saved even when nothing matched, and onUnlock fires only if at least one armor did.
    /// </summary>
    private void OnLevelChange() {

        var level = PlayerData.GetLevel();
        var armors = GetAllArmorIDs();
        var unlocked = false;

        foreach(var armor in armors) {

            var modelLevel = GetLevel(armor);

            if (level == modelLevel) {
                armorModel.unlockIDs.Add(armor);
                unlocked = true;
            }
        }

        Save();
        if (unlocked) {
            onUnlock(DataObject.Empty);
        }
    }

    private string GetDefault() {
        var equipment = ConfigData.GetEquipment();
        return equipment.Armor;
    }

    /// <summary>
    /// AddStats and RemoveStats mirror each other over Health, Armor and Durability. The effect
    /// fields exposed by the getters are not applied here.
    /// </summary>
    private void AddStats(string armorID) {
        var model = ConfigData.GetArmor(armorID);
        PlayerCommand.AddHealth(model.Health);
        PlayerCommand.AddArmor(model.Armor);
        PlayerCommand.AddDurability(model.Durability);
    }

    private void RemoveStats(string armorID) {
        var model = ConfigData.GetArmor(armorID);
        PlayerCommand.RemoveHealth(model.Health);
        PlayerCommand.RemoveArmor(model.Armor);
        PlayerCommand.RemoveDurability(model.Durability);
    }
}
