/// <summary>
/// Chest actions: add or remove an int count, and a parameterless Open.
/// </summary>
public interface IChestCommand
{
    void AddChests(int count);
    void RemoveChests(int count);
    void Open();
}
