/*
 * Shows the shop help once. On each menu display it checks a saved flag and the current menu
 * state, and only when the flag is still false and the state is Shop does it set the flag and open
 * ShopHelp additively.
 */
using Assets.Source.SaveController;
using UnityEngine;

public class ShopHelpMenu : Menu
{
    private readonly SavedValue<bool> alreadyDisplayed = new SavedValue<bool>(false,
        "AlreadyDisplayer.ShopHelpMenu");

    [Inject]
    public IMenuListener MenuListener { get; set; }

    [Inject]
    public IMenuData MenuData { get; set; }

    public override MenuState State => MenuState.ShopHelp;

    public void CloseShopHelp()
    {
        Close(MenuState.ShopHelp);
    }

    [PostConstruct]
    public void Init()
    {
        Subscribe();
    }

    private void Subscribe()
    {
        MenuListener.onDisplay += OnMenuDisplay;
    }

    private void OnMenuDisplay()
    {
        if (!alreadyDisplayed.Value && MenuData.GetState() == MenuState.Shop)
        {
            // The flag is set before DisplayAdditive, so an onDisplay raised during that call
            // finds it true and does not reopen the help.
            alreadyDisplayed.Value = true;
            DisplayAdditive(MenuState.ShopHelp);
        }
    }
}
