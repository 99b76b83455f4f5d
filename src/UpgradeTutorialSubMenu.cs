/*
 * A GameTutorial shown when DisplayCounter is 1. It offers three upgrades, and each handler adds
 * one point through the upgrade command and then hides the menu.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public class UpgradeTutorialSubMenu : GameTutorial
{

    [Inject]
    public IUpgradeCommand UpgradeCommand { get; set; }

    protected override string DisplayCounterPrefsKey { get { return "UpgradeTutorialSubMenu"; } }

    protected override bool ShowCondition { get { return DisplayCounter == 1; } }

    public void AddHealthPoint()
    {
        UpgradeCommand.AddHealthPoint();
        Hide();
    }

    public void AddArmorPoint()
    {
        UpgradeCommand.AddArmorPoint();
        Hide();
    }

    public void AddDamagePoint()
    {
        UpgradeCommand.AddDamagePoint();
        Hide();
    }

}
