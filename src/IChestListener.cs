/// <summary>
/// Three parameterless chest events: add, remove and open.
/// </summary>
public interface IChestListener
{
    event GameDelegate onAddChests;
    event GameDelegate onRemoveChests; 
    event GameDelegate onOpen;
}
