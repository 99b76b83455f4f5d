/// <summary>
/// Armor actions, each a void call keyed by an armor ID string.
/// </summary>
public interface IArmorCommand
{
    void Buy(string armorID);
    void Sell(string armorID);
    void Equip(string armorID);
    void Unequip(string armorID);
    void ViewNew(string armorID);
    void View(string armorID);
}
