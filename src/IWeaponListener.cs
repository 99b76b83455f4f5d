/// <summary>
/// Weapon events: DataEvent for most, and GameDelegate for onView.
/// </summary>
public interface IWeaponListener
{
	event DataEvent onBuy;
	event DataEvent onSell;
	event DataEvent onEquip;
	event DataEvent onUnequip;
	event DataEvent onUnlock;
	event DataEvent onViewNew;
	event GameDelegate onView;
}
