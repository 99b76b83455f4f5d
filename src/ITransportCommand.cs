/// <summary>
/// Buys, sells, equips, unequips and views transports, each identified by a string ID.
/// </summary>
public interface ITransportCommand
{
	void Buy (string transportID);
	void Sell (string transportID);
	void Equip (string transportID);
	void Unequip (string transportID);
	void ViewNew (string transportID);
	void View (string transportID);
}
