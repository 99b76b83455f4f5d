/// <summary>
/// Adds a task for an item with a target, or removes a task by its item.
/// </summary>
public interface IProgressCommand
{
    void AddTask(string item, int target);
    void RemoveTask(string item);
}
