/*
 * Keeps the player's persistent stats in one PlayerModel and exposes them through getters,
 * mutating commands and change events. On PostConstruct it loads the model from the injected save
 * service under a fixed key. If nothing is stored, it builds the model from config defaults and
 * saves it at once. Every Add/Remove command clamps the result at zero, saves the whole model,
 * then raises the matching event, so listeners see values that are already persisted. AddSkull
 * also runs LevelUp, which can advance several levels in one call.
 */
using UnityEngine;
using strange.extensions.injector;

public class PlayerController : IPlayerData, IPlayerListener, IPlayerCommand
{
    #region Data
    [Inject] public ISaveCommand SaveController { get; set; }
    [Inject] public IConfigData ConfigData { get; set; }

    public int GetMoney() { return playerModel.money; }
    public int GetVimers() { return playerModel.vimers; }
    public int GetFuel() { return playerModel.fuel; }
    /// <summary>
    /// GetMinSkull and GetMaxSkull look up the config for the current level on each call, so
    /// ConfigData must have an entry for playerModel.level.
    /// </summary>
    public int GetMinSkull() { LevelInfo level = ConfigData.GetLevel(playerModel.level); return level.MinSkull; }
    public int GetMaxSkull() { LevelInfo level = ConfigData.GetLevel(playerModel.level); return level.MaxSkull; }
    public int GetExp() { return playerModel.exp; }
    public int GetLevel() { return playerModel.level; }
    public int GetSkull() { return playerModel.skull; }
    public int GetHealth() { return playerModel.health; }
    public int GetArmor() { return playerModel.armor; }
    public int GetDurability() { return playerModel.durability; }
    public int GetDamage() { return playerModel.damage; }
    public int GetPenetration() { return playerModel.penetration; }
    #endregion Data

    #region Command
    /// <summary>
    /// All commands follow this pattern: the new value is clamped at 0. A negative argument to an
    /// Add acts as a removal but cannot go below zero; for example, money 10 with RemoveMoney(25)
    /// gives max(0, -15) = 0. Save runs before the event, so handlers observe saved state.
    /// </summary>
    public void AddMoney(int value) { int money = Mathf.Max(0, playerModel.money + value); playerModel.money = money; Save(); onMoney(); }
    public void RemoveMoney(int value) { int money = Mathf.Max(0, playerModel.money - value); playerModel.money = money; Save(); onMoney(); }
    public void AddVimers(int value) { int vimers = Mathf.Max(0, playerModel.vimers + value); playerModel.vimers = vimers; Save(); onVimers(); }
    public void RemoveVimers(int value) { int vimers = Mathf.Max(0, playerModel.vimers - value); playerModel.vimers = vimers; Save(); onVimers(); }
    public void AddFuel(int value) { int fuel = Mathf.Max(0, playerModel.fuel + value); playerModel.fuel = fuel; Save(); onFuel(); }
    public void RemoveFuel(int value) { int fuel = Mathf.Max(0, playerModel.fuel - value); playerModel.fuel = fuel; Save(); onFuel(); }
    /// <summary>
    /// Exp has no Remove command and does not trigger LevelUp; levels depend on skull alone.
    /// </summary>
    public void AddExp(int value) { int exp = Mathf.Max(0, playerModel.exp + value); playerModel.exp = exp; Save(); onExp(); }
    /// <summary>
    /// LevelUp runs after onSkull, so skull listeners always fire before any onLevel from the same
    /// call.
    /// </summary>
    public void AddSkull(int value) { int skull = Mathf.Max(0, playerModel.skull + value); playerModel.skull = skull; Save(); onSkull(); LevelUp(); }
    public void AddHealth(int value) { int health = Mathf.Max(0, playerModel.health + value); playerModel.health = health; Save(); onHealth(); }
    public void RemoveHealth(int value) { int health = Mathf.Max(0, playerModel.health - value); playerModel.health = health; Save(); onHealth(); }
    public void AddArmor(int value) { int armor = Mathf.Max(0, playerModel.armor + value); playerModel.armor = armor; Save(); onArmor(); }
    public void RemoveArmor(int value) { int armor = Mathf.Max(0, playerModel.armor - value); playerModel.armor = armor; Save(); onArmor(); }
    public void AddDurability(int value) { int durability = Mathf.Max(0, playerModel.durability + value); playerModel.durability = durability; Save(); onDurability(); }
    public void RemoveDurability(int value) { int durability = Mathf.Max(0, playerModel.durability - value); playerModel.durability = durability; Save(); onDurability(); }
    public void AddDamage(int value) { int damage = Mathf.Max(0, playerModel.damage + value); playerModel.damage = damage; Save(); onDamage(); }
    public void RemoveDamage(int value) { int damage = Mathf.Max(0, playerModel.damage - value); playerModel.damage = damage; Save(); onDamage(); }
    public void AddPenetration(int value) { int penetration = Mathf.Max(0, playerModel.penetration + value); playerModel.penetration = penetration; Save(); onPenetration(); }
    public void RemovePenetration(int value) { int penetration = Mathf.Max(0, playerModel.penetration - value); playerModel.penetration = penetration; Save(); onPenetration(); }
    /// <summary>
    /// Refuel sets fuel to a fixed 35 instead of adding to it, and it ignores the starting Fuel
    /// from config.
    /// </summary>
    public void Refuel() { playerModel.fuel = 35; Save(); onFuel(); }
    #endregion Command

    #region Listener
    /// <summary>
    /// Each event starts with an empty delegate, so it can be raised without a null check; onRate
    /// is never raised in this class.
    /// </summary>
    public event GameDelegate onMoney = delegate { };
    public event GameDelegate onVimers = delegate { };
    public event GameDelegate onFuel = delegate { };
    public event GameDelegate onExp = delegate { };
    public event GameDelegate onSkull = delegate { };
    public event GameDelegate onLevel = delegate { };
    public event GameDelegate onHealth = delegate { };
    public event GameDelegate onArmor = delegate { };
    public event GameDelegate onDurability = delegate { };
    public event GameDelegate onDamage = delegate { };
    public event GameDelegate onRate = delegate { };
    public event GameDelegate onPenetration = delegate { };
    #endregion Listener

    #region Main
    /// <summary>
    /// Key under which the model is saved and loaded.
    /// </summary>
    private const string PlayerModel = "PlayerModel";
    private PlayerModel playerModel;
    #endregion Main

    #region LifeCilce
    /// <summary>
    /// The injector calls this after filling the [Inject] properties, so SaveController and
    /// ConfigData are set before Load uses them.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
    }

    private void Load()
    {
        bool loaded = SaveController.Load(PlayerModel, out playerModel);
        if (loaded == false)
        {
            // First-run path: copy every starting stat from config, then save it so the next
            // launch takes the loaded branch.
            PlayerInfo playerConfig = ConfigData.GetPlayer();
            playerModel = new PlayerModel();
            playerModel.money = playerConfig.Money;
            playerModel.vimers = playerConfig.Vimers;
            playerModel.fuel = playerConfig.Fuel;
            playerModel.exp = playerConfig.Exp;
            playerModel.skull = playerConfig.Skull;
            playerModel.level = playerConfig.Level;
            playerModel.health = playerConfig.Health;
            playerModel.armor = playerConfig.Armor;
            playerModel.durability = playerConfig.Durability;
            playerModel.damage = playerConfig.Damage;
            playerModel.penetration = playerConfig.Penetration;

            Save();
        }
    }

    private void Save()
    {
        SaveController.Save(PlayerModel, playerModel);
    }

    /// <summary>
    /// LevelUp advances only while config has a next level and skull has reached the current
    /// level's MaxSkull, and it leaves skull unchanged. For example, with MaxSkull 10 at level 1
    /// and 20 at level 2, levels 2 and 3 defined, and skull 25, it goes 1→2, then 2→3, then stops
    /// if level 4 is missing. Each step saves and raises onLevel separately.
    /// </summary>
    private void LevelUp()
    {
        int level = GetLevel(); int skull = GetSkull();
        bool result = ConfigData.ContainsLevel(level + 1);
        if (result == true)
        {
            LevelInfo levelInfo = ConfigData.GetLevel(level); int minSkull = levelInfo.MinSkull; int maxSkull = levelInfo.MaxSkull;
            if (skull >= maxSkull)
            {
                playerModel.level = level + 1;
                Save();
                onLevel();
                LevelUp();
            }
        }
    }
    #endregion LifeCilce
}
