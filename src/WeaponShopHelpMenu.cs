using UnityEngine;

/// <summary>
/// Help overlay opened on top of the weapon shop; the button handler below closes it.
/// </summary>
public class WeaponShopHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.WeaponShopHelp; } }

    public void CloseWeaponShopHelp() {
        Close(MenuState.WeaponShopHelp);
    }
}
