/// <summary>
/// Parameterless int reads of player currencies, fuel, skull range, exp, level and combat stats.
/// </summary>
public interface IPlayerData
{
    int GetMoney();
    int GetVimers();
    int GetFuel();
    int GetMinSkull();
    int GetMaxSkull();

    int GetExp();
    int GetSkull();
    int GetLevel();

    int GetHealth();
    int GetArmor();
    int GetDurability();
    int GetDamage();
    int GetPenetration();
}
