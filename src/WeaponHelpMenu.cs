using UnityEngine;

/// <summary>
/// Help overlay opened on top of the weapon screen; the button handler below closes it.
/// </summary>
public class WeaponHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.WeaponHelp; } }

    public void CloseWeaponHelp() {
        Close(MenuState.WeaponHelp);
    }
}
