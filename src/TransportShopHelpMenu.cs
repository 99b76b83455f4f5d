using UnityEngine;

/// <summary>
/// Help overlay opened on top of the transport shop; the button handler below closes it.
/// </summary>
public class TransportShopHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.TransportShopHelp; } }

    public void CloseTransportShopHelp() {
        Close(MenuState.TransportShopHelp);
    }
}
