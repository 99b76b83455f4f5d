/// <summary>
/// Selects a location by ID, or unlocks all locations.
/// </summary>
public interface ILocationCommand
{
    void Select(string locationID);
    void UnlockAll();
}
