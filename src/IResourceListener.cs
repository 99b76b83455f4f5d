/// <summary>
/// Events raised on resource changes, one for each resource and for items, turns, prizes and all
/// chests, all typed GameDelegate.
/// </summary>
public interface IResourceListener
{
	event GameDelegate onHealth;
	event GameDelegate onDurability;
	event GameDelegate onDamage;
	event GameDelegate onMoney;
	event GameDelegate onVimers;
	event GameDelegate onFuel;
	event GameDelegate onChest;
	event GameDelegate onExp;
	event GameDelegate onSkull;
	event GameDelegate onItem;
	event GameDelegate onTurn;
	event GameDelegate onPrize;
	event GameDelegate onAllChests;
}
