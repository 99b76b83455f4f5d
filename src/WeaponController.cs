/*
 * Manages the player's weapons: buying, selling, equipping and flagging weapons unlocked by player
 * level, with per-weapon stats read from config by ID. Ownership, the equipped weapon and unlock
 * flags live in a WeaponModel persisted through SaveCommand, while money, vimers, damage and
 * penetration changes go to the player through PlayerCommand. Buy ends by calling Equip. Equip and
 * Unequip take the outgoing weapon's damage and penetration off the player before adding the
 * incoming one's. The configured default weapon is owned from the first load, cannot be sold, and
 * is what Unequip falls back to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponController : IWeaponData, IWeaponCommand, IWeaponListener
{
    private const string WeaponModel = "WeaponModel";

    private WeaponModel weaponModel;

    /// <summary>
    /// No-op initial delegates let every event be raised without a null check.
    /// </summary>
    private DataEvent onBuyEvent = data => { };
    private DataEvent onSellEvent = data => { };
    private DataEvent onEquipEvent = data => { };
    private DataEvent onUnequipEvent = data => { };
    private DataEvent onUnlockEvent = data => { };
    private DataEvent onViewNewEvent = data => { };
    private GameDelegate onViewEvent = () => { };

    public event DataEvent onBuy
    {
        add
        {
            onBuyEvent += value;
        }
        remove
        {
            onBuyEvent -= value;
        }
    }

    public event DataEvent onSell
    {
        add
        {
            onSellEvent += value;
        }
        remove
        {
            onSellEvent -= value;
        }
    }

    public event DataEvent onEquip
    {
        add
        {
            onEquipEvent += value;
        }
        remove
        {
            onEquipEvent -= value;
        }
    }

    public event DataEvent onUnequip
    {
        add
        {
            onUnequipEvent += value;
        }
        remove
        {
            onUnequipEvent -= value;
        }
    }

    public event DataEvent onUnlock
    {
        add
        {
            onUnlockEvent += value;
        }
        remove
        {
            onUnlockEvent -= value;
        }
    }

    public event DataEvent onViewNew
    {
        add
        {
            onViewNewEvent += value;
        }
        remove
        {
            onViewNewEvent -= value;
        }
    }

    public event GameDelegate onView
    {
        add
        {
            onViewEvent += value;
        }
        remove
        {
            onViewEvent -= value;
        }
    }

    /// <summary>
    /// Injected dependencies; weaponModel stays null until PostConstruct calls Load.
    /// </summary>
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
    /// The display getters look the weapon up in config by ID. The title is passed through
    /// LocalizationData, and the icon is looked up by key in SpriteData.
    /// </summary>
    public string GetTitle(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return LocalizationData.GetLocalizedString(weapon.Title);
    }

    public Sprite GetIcon(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return SpriteData[weapon.Icon];
    }

    /// <summary>
    /// Money and Vimers are the purchase costs that Buy charges; Sell is the separate amount the
    /// player gets back when selling.
    /// </summary>
    public int GetMoney(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.Money;
    }

    public int GetVimers(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.Vimers;
    }

    public int GetSell(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.Sell;
    }

    /// <summary>
    /// Required player level: CheckLevel tests it with &gt;= and OnLevelChange tests it with
    /// equality.
    /// </summary>
    public int GetLevel(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.Level;
    }

    public int GetDamage(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.Damage;
    }

    public int GetRate(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.Rate;
    }

    public int GetPenetration(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.Penetration;
    }

    public int GetDamageEffect(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.DamageEffect;
    }

    public int GetHealthEffect(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.HealthEffect;
    }

    public int GetDurabilityEffect(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.DurabilityEffect;
    }

    public int GetMoneyEffect(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        return weapon.MoneyEffect;
    }

    public string GetWeaponID()
    {
        return weaponModel.weaponID;
    }

    public string GetLastViewedID()
    {
        return weaponModel.lastViewedWeaponID;
    }

    /// <summary>
    /// Returns a copy so callers cannot change the owned list held in the model.
    /// </summary>
    public List<string> GetWeaponIDs()
    {
        return new List<string>(weaponModel.weaponIDs);
    }

    /// <summary>
    /// Every configured weapon except the default one, which is owned from the start and so is
    /// never flagged as unlocked.
    /// </summary>
    public List<string> GetAllWeaponIDs()
    {
        var list = new List<string>();
        var weapons = ConfigData.GetWeapons();

        foreach (var weapon in weapons)
        {
            var weaponID = weapon.ID;
            var check = CheckDefault(weaponID);

            if (check == false)
            {
                list.Add(weaponID);
            }
        }

        return list;
    }

    /// <summary>
    /// Each requirement check passes on an exact match; for example, 100 money meets a price of
    /// 100.
    /// </summary>
    public bool CheckLevel(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);
        var playerLevel = PlayerData.GetLevel();
        var weaponLevel = weapon.Level;

        return playerLevel >= weaponLevel;
    }

    public bool CheckMoney(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);
        var playerMoney = PlayerData.GetMoney();
        var weaponMoney = weapon.Money;

        return playerMoney >= weaponMoney;
    }

    public bool CheckVimers(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);
        var playerVimers = PlayerData.GetVimers();
        var weaponVimers = weapon.Vimers;

        return playerVimers >= weaponVimers;
    }

    /// <summary>
    /// Compares against the config's default equipment weapon, not the saved equipped one.
    /// </summary>
    public bool CheckDefault(string weaponID)
    {
        var equipment = ConfigData.GetEquipment();

        return equipment.Weapon == weaponID;
    }

    public bool CheckOwned(string weaponID)
    {
        return weaponModel.weaponIDs.Contains(weaponID);
    }

    public bool CheckEquip(string weaponID)
    {
        return weaponModel.weaponID == weaponID;
    }

    /// <summary>
    /// Unlock flags stay until ViewNew clears them one ID at a time.
    /// </summary>
    public bool HasNew()
    {
        return weaponModel.unlockIDs.Count > 0;
    }

    public bool CheckNew(string weaponID)
    {
        return weaponModel.unlockIDs.Contains(weaponID);
    }

    /// <summary>
    /// All four conditions must hold. On success the weapon is saved as owned before the player is
    /// charged, onBuy fires, and Equip then switches to the new weapon.
    /// </summary>
    public void Buy(string weaponID)
    {
        var checkOwned = CheckOwned(weaponID);
        var checkLevel = CheckLevel(weaponID);
        var checkMoney = CheckMoney(weaponID);
        var checkVimers = CheckVimers(weaponID);

        if (checkOwned == false &&
            checkLevel == true &&
            checkMoney == true &&
            checkVimers == true)
        {
            weaponModel.weaponIDs.Add(weaponID);
            Save();

            var weapon = ConfigData.GetWeapon(weaponID);
            PlayerCommand.RemoveMoney(weapon.Money);
            PlayerCommand.RemoveVimers(weapon.Vimers);

            var data = new DataObject();
            data.PutString("weaponID", weaponID);

            onBuyEvent(data);

            Equip(weaponID);
        }
    }

    /// <summary>
    /// The equipped and default weapons cannot be sold; the player receives the configured Sell
    /// value rather than the purchase price.
    /// </summary>
    public void Sell(string weaponID)
    {
        var checkOwned = CheckOwned(weaponID);
        var checkEquip = CheckEquip(weaponID);
        var checkDefault = CheckDefault(weaponID);

        if (checkOwned == true &&
            checkEquip == false &&
            checkDefault == false)
        {
            weaponModel.weaponIDs.Remove(weaponID);
            Save();

            var weapon = ConfigData.GetWeapon(weaponID);
            PlayerCommand.AddMoney(weapon.Sell);

            var data = new DataObject();
            data.PutString("weaponID", weaponID);

            onSellEvent(data);
        }
    }

    /// <summary>
    /// Order matters: RemoveStats and the onUnequip payload use weaponModel.weaponID before it is
    /// overwritten, so the old weapon's damage and penetration come off before the new weapon's go
    /// on. Equipping the weapon already in use does nothing.
    /// </summary>
    public void Equip(string weaponID)
    {
        var checkOwned = CheckOwned(weaponID);
        var checkEquip = CheckEquip(weaponID);

        if (checkOwned == true &&
            checkEquip == false)
        {
            RemoveStats(weaponModel.weaponID);

            var dataX = new DataObject();
            dataX.PutString("weaponID", weaponModel.weaponID);

            onUnequipEvent(dataX);

            weaponModel.weaponID = weaponID;
            AddStats(weaponID);

            var data = new DataObject();
            data.PutString("weaponID", weaponID);

            onEquipEvent(data);
            Save();
        }
    }

    /// <summary>
    /// Falls back to the default weapon. Unequipping the default itself removes and re-adds its own
    /// stats and raises both events.
    /// </summary>
    public void Unequip(string weaponID)
    {
        var checkOwned = CheckOwned(weaponID);
        var checkEquip = CheckEquip(weaponID);

        if (checkOwned == true &&
            checkEquip == true)
        {
            RemoveStats(weaponID);

            var dataX = new DataObject();
            dataX.PutString("weaponID", weaponID);

            onUnequipEvent(dataX);

            weaponModel.weaponID = GetDefault();
            AddStats(weaponModel.weaponID);

            var data = new DataObject();
            data.PutString("weaponID", weaponModel.weaponID);

            onEquipEvent(data);
            Save();
        }
    }

    /// <summary>
    /// Clears one weapon's new flag; an ID without a flag is ignored and nothing is saved.
    /// </summary>
    public void ViewNew(string weaponID)
    {
        var check = weaponModel.unlockIDs.Contains(weaponID);

        if (check == true)
        {
            weaponModel.unlockIDs.Remove(weaponID);
            Save();
            onViewNewEvent(DataObject.Empty);
        }
    }

    /// <summary>
    /// Not saved here; lastViewedWeaponID reaches storage with the next Save made by another
    /// operation.
    /// </summary>
    public void View(string weaponID)
    {
        weaponModel.lastViewedWeaponID = weaponID;
        onViewEvent();
    }

    /// <summary>
    /// Load runs before Listen so OnLevelChange never sees a null model.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    /// <summary>
    /// A first run with no stored data starts the player owning and holding the configured default
    /// weapon.
    /// </summary>
    private void Load()
    {
        var got = SaveCommand.Load(WeaponModel, out weaponModel);

        if (got == false)
        {
            var equipment = ConfigData.GetEquipment();

            weaponModel = new WeaponModel();
            weaponModel.weaponID = equipment.Weapon;
            weaponModel.weaponIDs.Add(equipment.Weapon);
            Save();
        }
    }

    private void Save()
    {
        SaveCommand.Save(WeaponModel, weaponModel);
    }

    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
    }

    /// <summary>
    /// Flags every non-default weapon whose required level equals the new player level, so a weapon
    /// is flagged only at the event for exactly its level. The model is saved whether or not
    /// anything was flagged.
    /// </summary>
    private void OnLevelChange()
    {
        var playerLevel = PlayerData.GetLevel();
        var weaponIDs = GetAllWeaponIDs();
        var unlocked = false;

        foreach (var weaponID in weaponIDs)
        {
            var weaponLevel = GetLevel(weaponID);

            if (playerLevel == weaponLevel)
            {
                weaponModel.unlockIDs.Add(weaponID);
                unlocked = true;
            }
        }

        Save();
        // Fires only when a weapon was unlocked at this level.
        if (unlocked)
        {
            onUnlockEvent(DataObject.Empty);
        }
    }

    private string GetDefault()
    {
        var equipment = ConfigData.GetEquipment();

        return equipment.Weapon;
    }

    /// <summary>
    /// Only damage and penetration are pushed to the player.
    /// </summary>
    private void AddStats(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        PlayerCommand.AddDamage(weapon.Damage);
        PlayerCommand.AddPenetration(weapon.Penetration);
    }

    /// <summary>
    /// Undoes AddStats for the same weapon, so an equip swap leaves only the new weapon's values
    /// added.
    /// </summary>
    private void RemoveStats(string weaponID)
    {
        var weapon = ConfigData.GetWeapon(weaponID);

        PlayerCommand.RemoveDamage(weapon.Damage);
        PlayerCommand.RemovePenetration(weapon.Penetration);
    }
}
