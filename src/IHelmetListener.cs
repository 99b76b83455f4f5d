public interface IHelmetListener
{
    /// <summary>
    /// Item events carry DataEvent; onView alone is a plain GameDelegate.
    /// </summary>
    event DataEvent onBuy;
    event DataEvent onSell;
    event DataEvent onEquip;
    event DataEvent onUnequip;
    event DataEvent onUnlock;
    event DataEvent onViewNew;
    event GameDelegate onView;
}
