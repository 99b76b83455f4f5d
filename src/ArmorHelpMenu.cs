using UnityEngine;

/// <summary>
/// Help overlay opened on top of the armor screen; the button handler below closes it.
/// </summary>
public class ArmorHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.ArmorHelp; } }

    public void CloseArmorHelp() {
        Close(MenuState.ArmorHelp);
    }
}
