/*
 * Read-only access to config records from Assets.Source.ConfigController.Configs; FieldInfo is not
 * the System.Reflection type, since that namespace is not imported. Most record kinds have both an
 * array getter and a single getter. The single getter takes a string ID for armors, weapons,
 * helmets, transports, locations, missions, enemies, boosts, effects, purchases, sounds and music,
 * and an int for levels, items, spawns, revives and tutorials.
 */
using Assets.Source.ConfigController.Configs;

public interface IConfigData
{
    #region GET

    FieldInfo GetField();
    PlayerInfo GetPlayer();
    EquipmentInfo GetEquipment();

    LevelInfo[] GetLevels();
    LevelInfo GetLevel(int level);
    /// <summary>
    /// ContainsLevel lets a caller test an int level before calling GetLevel.
    /// </summary>
    bool ContainsLevel(int level);

    ArmorInfo[] GetArmors();
    ArmorInfo GetArmor(string id);

    WeaponInfo[] GetWeapons();
    WeaponInfo GetWeapon(string id);

    HelmetInfo[] GetHelmets();
    HelmetInfo GetHelmet(string id);

    TransportInfo[] GetTransports();
    TransportInfo GetTransport(string id);

    ChestInfo[] GetChests();

    ItemInfo[] GetItems();
    ItemInfo GetItem(int id);

    SpawnInfo[] GetSpawns();
    SpawnInfo GetSpawn(int id);

    LocationInfo[] GetLocations();
    LocationInfo GetLocation(string id);

    MissionInfo[] GetMissions();
    MissionInfo GetMission(string id);

    ReviveInfo[] GetRevives();
    ReviveInfo GetRevive(int id);

    EnemyInfo[] GetEnemies();
    EnemyInfo GetEnemy(string id);

    BoostInfo[] GetBoosts();
    BoostInfo GetBoost(string id);

    TutorialInfo[] GetTutorials();
    TutorialInfo GetTutorial(int id);

    MatchPatternInfo[] GetMatchPatterns();
    TipPatternInfo[] GetTipPatterns();

    EffectInfo[] GetEffects();
    EffectInfo GetEffect(string id);

    WowInfo[] GetWows();

    PurchaseInfo[] GetPurchases();
    PurchaseInfo GetPurchase(string id);

    UpgradeInfo GetUpgrade();

    AdsInfo GetAdsInfo();
    RefuelInfo GetRefuelInfo();

    SoundInfo[] GetSounds();
    SoundInfo GetSound(string soundID);

    /// <summary>
    /// GetMusic is overloaded: with no argument it returns the array, and with a musicID it returns
    /// one record.
    /// </summary>
    MusicInfo[] GetMusic();
    MusicInfo GetMusic(string musicID);

    #endregion
}
