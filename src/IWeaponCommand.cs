/// <summary>
/// Buys, sells, equips, unequips and views weapons by string ID.
/// </summary>
public interface IWeaponCommand
{
	void Buy (string weaponID);
	void Sell (string weaponID);
	void Equip (string weaponID);
	void Unequip (string weaponID);
	void ViewNew (string weaponID);
	void View (string weaponID);
}
