/// <summary>
/// A public interface that declares nothing, so a class implements it without writing members.
/// </summary>
public interface IRefuelCommand
{
}
