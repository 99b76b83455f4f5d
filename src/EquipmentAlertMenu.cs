/*
 * A small alert menu whose buttons close it, call AlertCommand.DisplayAlert, and optionally open
 * the shop as an additive menu.
 */
using IOCMenu = UnityEngine.GameObject;

public class EquipmentAlertMenu : Menu
{
    [Inject]
    public IAlertCommand AlertCommand { get; set; }

    #region Menu
    public override MenuState State { get { return MenuState.EquipmentAlert; } }
    #endregion

    /// <summary>
    /// Order matters: the alert closes and DisplayAlert is called before the Shop menu is added on
    /// top.
    /// </summary>
    public void DisplayShop()
    {        
        Close(MenuState.EquipmentAlert);
        AlertCommand.DisplayAlert();
        DisplayAdditive(MenuState.Shop);
    }

    public void CloseEquipmentAlert()
    {
        Close(MenuState.EquipmentAlert);
        AlertCommand.DisplayAlert();
    }
}
