/*
 * A GameTutorial whose condition holds only when DisplayCounter is 1 and the current mission ID is
 * mission_1_1.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public class WinMission1_1SubMenu : GameTutorial
{

    [Inject]
    public IMissionData MissionData { get; set; }

    protected override string DisplayCounterPrefsKey { get { return "WinMission1_1SubMenu"; } }

    protected override bool ShowCondition { get { return DisplayCounter == 1 && MissionData.GetMissionID() == "mission_1_1"; } }

}
