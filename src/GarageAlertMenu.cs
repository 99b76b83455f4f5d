/*
 * A small alert menu whose buttons close it, call AlertCommand.DisplayAlert, and optionally open
 * the garage as an additive menu.
 */
using IOCMenu = UnityEngine.GameObject;

public class GarageAlertMenu : Menu
{
    [Inject]
    public IAlertCommand AlertCommand { get; set; }

    #region Menu
    public override MenuState State { get { return MenuState.GarageAlert; } }
    #endregion

    /// <summary>
    /// Order matters: the alert closes and DisplayAlert is called before the Garage menu is added
    /// on top.
    /// </summary>
    public void DisplayGarage()
    {               
        Close(MenuState.GarageAlert);
        AlertCommand.DisplayAlert();
        DisplayAdditive(MenuState.Garage);
    }

    public void CloseGarageAlert()
    {
        Close(MenuState.GarageAlert);
        AlertCommand.DisplayAlert();
    }
}
