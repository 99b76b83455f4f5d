/// <summary>
/// An empty interface, so implementing it requires no methods, properties or events.
/// </summary>
public interface IRefuelListener
{
}
