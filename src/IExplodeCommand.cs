/// <summary>
/// A single call that explodes using a FieldAction.
/// </summary>
public interface IExplodeCommand
{
    void Explode(FieldAction fieldAction);
}
