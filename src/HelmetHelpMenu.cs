using UnityEngine;

/// <summary>
/// Help overlay opened on top of the helmet screen; the button handler below closes it.
/// </summary>
public class HelmetHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.HelmetHelp; } }

    public void CloseHelmetHelp() {
        Close(MenuState.HelmetHelp);
    }
}
