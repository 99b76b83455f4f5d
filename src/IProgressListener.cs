/// <summary>
/// Parameterless events for task create, add, remove and progress.
/// </summary>
public interface IProgressListener
{
    event GameDelegate onCreateTask;
    event GameDelegate onAddTask;
    event GameDelegate onRemoveTask;
    event GameDelegate onProgressTask;
}
