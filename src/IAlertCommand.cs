/// <summary>
/// Two parameterless calls, one to display an alert and one to clear it.
/// </summary>
public interface IAlertCommand
{
    void DisplayAlert();
    void ClearAlert();
}
