/*
 * Keeps a saved count of unopened chests and opens them. Each Open takes one chest, draws a reward
 * from the config chest table weighted by frequency, and delivers it as currency, upgrade points,
 * a boost or more chests. Boost rewards the player already owns are removed from the draw first.
 * Details of the last reward are stored in the Last* properties before onOpen fires, so handlers
 * can read them.
 */
using strange.extensions.context.api;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChestController : IChestCommand, IChestData, IChestListener {

    [Inject]
    public IConfigData ConfigData { get; set; }

    [Inject]
    public ISpriteData SpriteData { get; set; }

    [Inject] public IPlayerData PlayerData { get; set; }
    [Inject] public IBoostData BoostData { get; set; }

    [Inject]
    public ILocalizationData LocalizationData { get; set; }

    [Inject]
    public ISaveCommand SaveCommand { get; set; }

    [Inject]
    public IPlayerCommand PlayerCommand { get; set; }

    [Inject]
    public IUpgradeCommand UpgradeCommand { get; set; }

    [Inject]
    public IBoostCommand BoostCommand { get; set; }

    /// <summary>
    /// Persists the chest count under this key, starting from 0.
    /// </summary>
    private readonly Assets.Source.SaveController.SavedValue<int> chestCount = new Assets.Source.SaveController.SavedValue<int>(0, "ChestController.ChestCount");

    /// <summary>
    /// The type is derived from a reward's ID string by GetChestType.
    /// </summary>
    public enum ChestType
    {
        None,
        CurrencyMoney,
        CurrencyVimers,
        CurrencyFuel,
        LevelPoints,
        BoosterHealth,
        BoosterDurability,
        BoosterDamage,
        BoosterSlower,
        Chest,
    }

    public event GameDelegate onAddChests = delegate {};
    public event GameDelegate onRemoveChests = delegate {};
    public event GameDelegate onOpen = delegate {};

    int IChestData.ChestCount {
        get {
            return chestCount.Value;
        }
    }

    void IChestCommand.Open() {

        // RemoveChests clamps the count at zero, so it never goes negative.
        RemoveChests(1);

        ChestInfo[] items = ConfigData.GetChests();

        // Booster entries already owned are dropped so the draw cannot repeat a boost. For
        // example, if "health" is owned, only the other entries take part.
        items = TrimBoosts(items);

        ChestInfo item = GetRandomItem(items);

        // IDs with no known type map to None and reach the default branch, which throws.
        ChestType type = GetChestType(item.ID);

        switch (type) {

            case ChestType.CurrencyMoney:
                PlayerCommand.AddMoney(item.Count);
                break;

            case ChestType.CurrencyVimers:
                PlayerCommand.AddVimers(item.Count);
                break;

            case ChestType.CurrencyFuel:
                PlayerCommand.AddFuel(item.Count);
                break;

            case ChestType.LevelPoints:
                UpgradeCommand.AddPoints(item.Count);
                break;

            case ChestType.BoosterHealth:
            case ChestType.BoosterDurability:
            case ChestType.BoosterDamage:
            case ChestType.BoosterSlower:
                // The reward's ID doubles as the boost ID passed to the boost controller.
                BoostCommand.AddBoost(item.ID);
                break;

            case ChestType.Chest:
                // A chest reward adds item.Count unopened chests back to the count.
                AddChests(item.Count);
                break;

            default: throw new ArgumentOutOfRangeException();
        }

        // These are set only after the reward has been delivered.
        LastID = item.ID;
        LastCount = item.Count;
        LastFrequency = item.Frequency;
        LastTitle = LocalizationData.GetLocalizedString(item.Title);
        LastIcon = SpriteData[item.Icon];
        LastChestType = type;

        onOpen();
    }

    public string LastID {
        get;
        private set;
    }

    public int LastCount {
        get;
        private set;
    }

    public int LastFrequency {
        get;
        private set;
    }

    public string LastTitle {
        get;
        private set;
    }

    public Sprite LastIcon {
        get;
        private set;
    }

    public ChestType LastChestType {
        get;
        private set;
    }

    /// <summary>
    /// A count of 0 returns early without raising onAddChests.
    /// </summary>
    public void AddChests(int count) {

        if (count == 0) {
            return;
        }

        chestCount.Value += count;

        onAddChests();
    }

    public void RemoveChests(int count) {

        if (count == 0) {
            return;
        }

        // For example, 2 chests minus 5 gives 0, not -3.
        chestCount.Value = Mathf.Max(0, chestCount.Value - count);

        onRemoveChests();
    }

    /// <summary>
    /// Builds a ChanceList with each item's Frequency as its weight and returns whatever its Get
    /// picks.
    /// </summary>
    private ChestInfo GetRandomItem(ChestInfo[] items) {

        ChanceList<ChestInfo> frequencies = new ChanceList<ChestInfo>();

        foreach (var item in items) {
            frequencies.Add(item, item.Frequency);
        }

        return frequencies.Get();
    }

    private ChestInfo[] TrimBoosts(ChestInfo[] items) {

        List<ChestInfo> result = new List<ChestInfo>();

        foreach (ChestInfo item in items) {

            if (IsBooster(GetChestType(item.ID)) && BoostData.CheckOwned(item.ID)) {
                continue;
            }

            result.Add(item);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Maps the known reward IDs to types by exact, case-sensitive match; anything else becomes
    /// None.
    /// </summary>
    private ChestType GetChestType(string ID)
    {
        switch (ID)
        {
            case "money": return ChestType.CurrencyMoney;
            case "vimers": return ChestType.CurrencyVimers;
            case "fuel": return ChestType.CurrencyFuel;
            case "levelPoint": return ChestType.LevelPoints;
            case "health": return ChestType.BoosterHealth;
            case "durability": return ChestType.BoosterDurability;
            case "damage": return ChestType.BoosterDamage;
            case "slower": return ChestType.BoosterSlower;
            case "chest": return ChestType.Chest;
            default: return ChestType.None;
        }
    }

    private bool IsCurency(ChestType type) {
        return type == ChestType.CurrencyFuel ||
               type == ChestType.CurrencyMoney ||
               type == ChestType.CurrencyVimers;
    }

    private bool IsBooster(ChestType type)
    {
        return type == ChestType.BoosterDamage ||
               type == ChestType.BoosterDurability ||
               type == ChestType.BoosterHealth ||
               type == ChestType.BoosterSlower;
    }
}
