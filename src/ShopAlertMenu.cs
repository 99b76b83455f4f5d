/*
 * An alert menu whose buttons close it, call AlertCommand.DisplayAlert, and optionally open the
 * Shop menu additively.
 */
using IOCMenu = UnityEngine.GameObject;

public class ShopAlertMenu : Menu
{
    [Inject]
    public IAlertCommand AlertCommand { get; set; }

    #region Menu
    public override MenuState State { get { return MenuState.ShopAlert; } }
    #endregion

    /// <summary>
    /// Closes and calls DisplayAlert before adding the Shop menu.
    /// </summary>
    public void DisplayShop()
    {
        Close(MenuState.ShopAlert);
        AlertCommand.DisplayAlert();
        DisplayAdditive(MenuState.Shop);
    }

    public void CloseShopAlert()
    {
        Close(MenuState.ShopAlert);
        AlertCommand.DisplayAlert();
    }
}
