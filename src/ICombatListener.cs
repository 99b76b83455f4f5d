/// <summary>
/// Three parameterless combat events: enemy dead, player attack and player durability.
/// </summary>
public interface ICombatListener
{
    event GameDelegate onEnemyDead;
    event GameDelegate onPlayerAttack;
    event GameDelegate onPlayerDurability;
}
