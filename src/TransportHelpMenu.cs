using UnityEngine;

/// <summary>
/// Help overlay opened on top of the transport screen; the button handler below closes it.
/// </summary>
public class TransportHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.TransportHelp; } }

    public void CloseTransportHelp() {
        Close(MenuState.TransportHelp);
    }
}
