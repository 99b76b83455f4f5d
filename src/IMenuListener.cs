/// <summary>
/// Parameterless events for menu display and close.
/// </summary>
public interface IMenuListener
{
    event GameDelegate onDisplay;
    event GameDelegate onClose;
}
