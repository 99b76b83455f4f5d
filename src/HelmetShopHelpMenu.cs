using UnityEngine;

/// <summary>
/// Help overlay opened on top of the helmet shop; the button handler below closes it.
/// </summary>
public class HelmetShopHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.HelmetShopHelp; } }

    public void CloseHelmetShopHelp() {
        Close(MenuState.HelmetShopHelp);
    }
}
