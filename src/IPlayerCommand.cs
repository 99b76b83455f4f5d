/// <summary>
/// Player resource changes as Add and Remove pairs of int for money, vimers, fuel, health, armor,
/// durability, damage and penetration. Exp and skull can only be added, and Refuel takes no value.
/// </summary>
public interface IPlayerCommand
{
    void AddMoney(int value);
    void RemoveMoney(int value);

    void AddVimers(int value);
    void RemoveVimers(int value);

    void AddFuel(int value);
    void RemoveFuel(int value);

    void AddExp(int value);
    void AddSkull(int value);

    void AddHealth(int value);
    void RemoveHealth(int value);

    void AddArmor(int value);
    void RemoveArmor(int value);

    void AddDurability(int value);
    void RemoveDurability(int value);

    void AddDamage(int value);
    void RemoveDamage(int value);

    void AddPenetration(int value);
    void RemovePenetration(int value);

    void Refuel();
}
