using UnityEngine;

/// <summary>
/// Help overlay opened on top of the chest screen; the button handler below closes it.
/// </summary>
public class ChestHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.ChestHelp; } }

    public void CloseChestHelp() {
        Close(MenuState.ChestHelp);
    }
}
