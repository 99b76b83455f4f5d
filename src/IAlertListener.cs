/// <summary>
/// A single parameterless GameDelegate event, onAlert, for alert notifications.
/// </summary>
public interface IAlertListener
{
    event GameDelegate onAlert;
}
