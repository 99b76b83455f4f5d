/*
 * A GameTutorial whose show condition holds only while the injected player data reports level 2 or
 * lower, counted under its own key.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public class LevelAlertSubMenu : GameTutorial
{

    [Inject]
    public IPlayerData PlayerData { get; set; }

    protected override string DisplayCounterPrefsKey { get { return "GameTutorial.LevelAlertSubMenu"; } }

    protected override bool ShowCondition { get { return PlayerData.GetLevel() <= 2; } }

}
