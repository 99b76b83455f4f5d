/*
 * A GameTutorial counted under the StartMission2_2SubMenu key and shown when DisplayCounter is 1
 * and the current mission is mission_2_2. GetFreeBoost adds a damage boost through the boost
 * command, then selects mission_2_2.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public class StartMission1_7SubMenu : GameTutorial
{

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IBoostCommand BoostCommand { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    protected override string DisplayCounterPrefsKey { get { return "StartMission2_2SubMenu"; } }

    protected override bool ShowCondition { get { return DisplayCounter == 1 && MissionData.GetMissionID() == "mission_2_2"; } }

    public void GetFreeBoost()
    {
        BoostCommand.AddBoost("damage");
        MissionCommand.Select("mission_2_2");
    }

}
