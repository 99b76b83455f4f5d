/// <summary>
/// Boost actions, each a void call keyed by a boost ID string.
/// </summary>
public interface IBoostCommand
{
    void Select(string boostID);
    void Buy(string boostID);
    void GiveFree(string boostID);
    void AddBoost(string boostID);
    void RemoveBoost(string boostID);
}
