/// <summary>
/// Armor notifications: six DataEvent events plus onView, which is a parameterless GameDelegate.
/// </summary>
public interface IArmorListener
{
    event DataEvent onBuy;
    event DataEvent onSell;
    event DataEvent onEquip;
    event DataEvent onUnequip;
    event DataEvent onUnlock;
    event DataEvent onViewNew;
    event GameDelegate onView;
}
