/*
 * An alert menu whose buttons close it, call AlertCommand.DisplayAlert, and optionally open the
 * Garage menu additively.
 */
using IOCMenu = UnityEngine.GameObject;

public class TransportAlertMenu : Menu
{
    [Inject]
    public IAlertCommand AlertCommand { get; set; }

    #region Menu
    public override MenuState State { get { return MenuState.TransportAlert; } }
    #endregion

    /// <summary>
    /// Closes and calls DisplayAlert before adding the Garage menu.
    /// </summary>
    public void DisplayGarage()
    {
        Close(MenuState.TransportAlert);
        AlertCommand.DisplayAlert();
        DisplayAdditive(MenuState.Garage);
    }

    public void CloseTransportAlert()
    {
        Close(MenuState.TransportAlert);
        AlertCommand.DisplayAlert();
    }
}
