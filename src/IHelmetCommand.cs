/// <summary>
/// Helmet actions, each a void call keyed by a helmet ID string.
/// </summary>
public interface IHelmetCommand
{
    void Buy(string helmetID);
    void Sell(string helmetID);
    void Equip(string helmetID);
    void Unequip(string helmetID);
    void ViewNew(string helmetID);
    void View(string helmetID);
}
