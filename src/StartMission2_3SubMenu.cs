/*
 * A GameTutorial shown when DisplayCounter is 1 and the current mission is mission_2_3.
 * GetFreeBoost adds a slower boost through the boost command, then selects mission_2_3.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public class StartMission2_3SubMenu : GameTutorial
{

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IBoostCommand BoostCommand { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    protected override string DisplayCounterPrefsKey { get { return "StartMission2_3SubMenu"; } }

    protected override bool ShowCondition { get { return DisplayCounter == 1 && MissionData.GetMissionID() == "mission_2_3"; } }

    public void GetFreeBoost()
    {
        BoostCommand.AddBoost("slower");
        MissionCommand.Select("mission_2_3");
    }

}
