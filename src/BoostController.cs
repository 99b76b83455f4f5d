/*
 * Manages single-use boosts. Per-boost details come from the config, and a persisted BoostModel
 * holds the selected boost ID and the owned IDs. Owning a boost is a flag: GetBoost returns the
 * boost's value and consumes it. Paid boosts cost money and vimers, free ones (zero of both) are
 * bought as soon as they are selected, and GiveFree or AddBoost grant a boost without charge.
 * Every ownership change saves the model and raises an event with no payload.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using UnityEngine;

[System.Serializable]
public class BoostModel {
    /// <summary>
    /// Set by Select only for a paid, unowned boost. Buy does not clear it.
    /// </summary>
    public string boostID;
    /// <summary>
    /// Every add in the controller checks CheckOwned first, so none of them adds a second copy of
    /// an ID.
    /// </summary>
    public List<string> boostIDs;

    public BoostModel() {
        boostIDs = new List<string>();
    }
}

public class BoostController : IBoostData, IBoostCommand, IBoostListener {

    /// <summary>
    /// Save key; it shares only its text with the BoostModel type.
    /// </summary>
    private const string BoostModel = "BoostModel";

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

    private BoostModel boostModel;

    [PostConstruct]
    public void PostConstruct() {
        Load();
    }

    private void Load() {

        // When nothing is saved, a fresh empty model is created and saved immediately.
        var succes = SaveCommand.Load(BoostModel, out boostModel);

        if (!succes) {
            boostModel = new BoostModel();
            Save();
        }
    }

    private void Save() {
        SaveCommand.Save(BoostModel, boostModel);
    }

    public string GetTitle(string boostID) {

        var info = ConfigData.GetBoost(boostID);
        return LocalizationData.GetLocalizedString(info.Title);
    }

    public string GetDescription(string boostID) {

        // Unlike the title, the description is returned as stored, without localization.
        var info = ConfigData.GetBoost(boostID);
        return info.Description;
    }

    public string GetMask(string boostID) {

        var info = ConfigData.GetBoost(boostID);
        return info.Mask;
    }

    public Sprite GetIcon(string boostID) {

        var info = ConfigData.GetBoost(boostID);
        return SpriteData[info.Icon];
    }

    public int GetMoney(string boostID) {

        var info = ConfigData.GetBoost(boostID);
        return info.Money;
    }

    public int GetVimers(string boostID) {

        var info = ConfigData.GetBoost(boostID);
        return info.Vimers;
    }

    public int GetValue(string boostID) {

        var info = ConfigData.GetBoost(boostID);
        return info.Value;
    }

    public string GetBoostID() {
        return boostModel.boostID;
    }

    public List<string> GetBoostIDs() {
        return new List<string>(boostModel.boostIDs);
    }

    /// <summary>
    /// Includes every configured boost, owned or not, in config order.
    /// </summary>
    public List<string> GetAllBoostIDs() {

        var result = new List<string>();
        var boosts = ConfigData.GetBoosts();

        foreach (var boost in boosts) {
            var boostID = boost.ID;
            result.Add(boostID);
        }

        return result;
    }

    public event GameDelegate onSelect = delegate {};
    public event GameDelegate onBuy    = delegate {};
    public event GameDelegate onAdd    = delegate {};
    public event GameDelegate onRemove = delegate {};

    /// <summary>
    /// Consumes the boost. An owned boost with Value 3 returns 3 and is removed, which fires
    /// onRemove. An unowned boost returns 0, the same as an owned boost whose Value is 0.
    /// </summary>
    public int GetBoost(string boostID) {

        var isOwned = CheckOwned(boostID);

        if (isOwned) {
            var val = GetValue(boostID);
            RemoveBoost(boostID);
            return val;
        }

        return 0;
    }

    public bool CheckOwned(string boostID) {
        return boostModel.boostIDs.Contains(boostID);
    }

    public bool CheckMoney(string boostID) {

        var money = PlayerData.GetMoney();
        var boostMoney = GetMoney(boostID);

        return money >= boostMoney;
    }

    public bool CheckVimers(string boostID) {

        var vimers = PlayerData.GetVimers();
        var boostVimers = GetVimers(boostID);

        return vimers >= boostVimers;
    }

    /// <summary>
    /// A boost is free only when both its money and vimers prices are zero.
    /// </summary>
    public bool CheckFree(string boostID)
    {
        var money = GetMoney(boostID);
        var vimers = GetVimers(boostID);

        return money == 0 && vimers == 0;
    }

    /// <summary>
    /// A free boost goes straight to Buy, which passes the currency checks whenever both balances
    /// are at least 0. A paid, unowned boost becomes the selection and raises onSelect, and a paid
    /// owned boost does nothing. The selection is not saved here.
    /// </summary>
    public void Select(string boostID) {

        var isOwned = CheckOwned(boostID);
        var isFree = CheckFree(boostID);

        if (isFree) {
            Buy(boostID);
        }
        else if (!isOwned) {
            boostModel.boostID = boostID;
            onSelect();
        }
    }

    public void Buy(string boostID) {

        var isOwned = CheckOwned(boostID);
        var hasMoney = CheckMoney(boostID);
        var hasVimers = CheckVimers(boostID);

        // The price is deducted before the boost is recorded and saved.
        if (!isOwned && hasMoney && hasVimers) {

            PlayerCommand.RemoveMoney(GetMoney(boostID));
            PlayerCommand.RemoveVimers(GetVimers(boostID));

            boostModel.boostIDs.Add(boostID);
            Save();

            onBuy();
        }
    }

    /// <summary>
    /// Works like Buy without charging and still raises onBuy. AddBoost does the same but raises
    /// onAdd, which lets listeners tell a reward from a purchase.
    /// </summary>
    public void GiveFree(string boostID) { 
        
        var isOwned = CheckOwned(boostID);
        
        if (!isOwned)
        {
            boostModel.boostIDs.Add(boostID);
            Save();

            onBuy();
        }
    }

    public void AddBoost(string boostID) { 
       
        var isOwned = CheckOwned(boostID);

        if (!isOwned) {

            boostModel.boostIDs.Add(boostID);
            Save();

            onAdd();
        }
    }

    public void RemoveBoost(string boostID) {
        
        var isOwned = CheckOwned(boostID);

        if (isOwned) {

            boostModel.boostIDs.Remove(boostID);
            Save();

            onRemove();
        }
    }
}
