/// <summary>
/// Eleven parameterless player events, one for each value IPlayerData reads except the min and max
/// skull getters.
/// </summary>
public interface IPlayerListener
{
    event GameDelegate onMoney;
    event GameDelegate onVimers;
    event GameDelegate onFuel;

    event GameDelegate onExp;
    event GameDelegate onSkull;
    event GameDelegate onLevel;

    event GameDelegate onHealth;
    event GameDelegate onArmor;
    event GameDelegate onDurability;
    event GameDelegate onDamage;
    event GameDelegate onPenetration;
}
