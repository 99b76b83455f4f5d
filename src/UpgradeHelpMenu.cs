/*
 * Help overlay for upgrades whose only action closes itself.
 */
using UnityEngine;

public class UpgradeHelpMenu : Menu
{
    public override MenuState State { get { return MenuState.UpgradeHelp; } }

    public void CloseUpgradeHelp() {
        Close(MenuState.UpgradeHelp);
    }
}
