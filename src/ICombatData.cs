/// <summary>
/// Combat reads: player and enemy max and current stats, enemy delay and identity, health checks
/// for both sides, and a HasAction/GetAction pair for CombatAction values.
/// </summary>
public interface ICombatData
{
    int GetPlayerMaxHealth();
    int GetPlayerMaxDurability();
    int GetPlayerHealth();
    int GetPlayerArmor();
    int GetPlayerDurability();
    int GetPlayerDamage();
    int GetPlayerPenetration();
    /// <summary>
    /// The last-total values for damage and durability exist only for the player and have no enemy
    /// counterpart.
    /// </summary>
    int GetPlayerLastTotalDamage();
    int GetPlayerLastTotalDurability();

    int GetEnemyMaxDelay();
    int GetEnemyMaxHealth();
    int GetEnemyMaxDurability();
    int GetEnemyDelay();
    int GetEnemyHealth();
    int GetEnemyArmor();
    int GetEnemyDurability();
    int GetEnemyDamage();
    int GetEnemyPenetration();

    string GetEnemyID();
    string GetEnemySkin();
    EnemyView GetEnemyView();

    bool CheckPlayerHealth();
    bool CheckEnemyHealth();

    bool HasAction();
    CombatAction GetAction();
}
