/// <summary>
/// Two parameterless events, one for location select and one for unlock.
/// </summary>
public interface ILocationListener
{
    event GameDelegate onSelect;
    event GameDelegate onUnlock;
}
