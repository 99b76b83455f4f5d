/*
 * An alert menu whose buttons close it and, for the purchase button, open the Purchase menu
 * additively.
 */
using IOCMenu = UnityEngine.GameObject;

public class VimersAlertMenu : Menu
{
    [Inject]
    public IAlertCommand AlertCommand { get; set; }

    #region Menu
    public override MenuState State { get { return MenuState.VimersAlert; } }
    #endregion

    /// <summary>
    /// The alert closes before the Purchase menu is added, so the two are not shown together.
    /// </summary>
    public void DisplayPurchase()
    {
        Close(MenuState.VimersAlert);
        DisplayAdditive(MenuState.Purchase);
    }

    public void CloseVimersAlert()
    {
        Close(MenuState.VimersAlert);
    }
}
