using UnityEngine;

/// <summary>
/// Help overlay opened on top of the armor shop; the button handler below closes it.
/// </summary>
public class ArmorShopHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.ArmorShopHelp; } }

    public void CloseArmorShopHelp() {
        Close(MenuState.ArmorShopHelp);
    }
}
