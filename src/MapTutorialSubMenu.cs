/*
 * A GameTutorial whose show condition needs DisplayCounter at 1 and mission_1_2 to be both
 * complete and the current mission, with three button handlers that each select one fixed mission
 * through the mission command.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public class MapTutorialSubMenu : GameTutorial
{

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    protected override string DisplayCounterPrefsKey { get { return "MapTutorialSubMenu"; } }

    /// <summary>
    /// All three checks must pass: a counter of 2 fails even while mission_1_2 is current and
    /// complete.
    /// </summary>
    protected override bool ShowCondition { get { return DisplayCounter == 1 && MissionData.CheckComplete("mission_1_2") && MissionData.GetMissionID() == "mission_1_2"; } }

    public void Mission1_1ButtonPressed()
    {
        MissionCommand.Select("mission_1_1");
    }

    public void Mission1_2ButtonPressed()
    {
        MissionCommand.Select("mission_1_2");
    }

    public void Mission1_3ButtonPressed()
    {
        MissionCommand.Select("mission_1_3");
    }

}
