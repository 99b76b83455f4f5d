/// <summary>
/// Four parameterless boost events: select, buy, add and remove.
/// </summary>
public interface IBoostListener
{
    event GameDelegate onSelect;
    event GameDelegate onBuy;
    event GameDelegate onAdd;
    event GameDelegate onRemove;
}
