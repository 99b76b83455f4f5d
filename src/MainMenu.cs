/*
 * Handles the start screen's one action: a level-1 player goes straight into the last mission from
 * mission data, any other level opens the shelter menu, and in both cases the start interstitial
 * ad is requested afterwards.
 */
using strange.extensions.mediation.impl;

public class MainMenu : Menu
{
    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public ILocationData LocationData { get; set; }

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    [Inject]
    public IAdCommand AdCommand { get; set; }

    public override MenuState State
    {
        get { return MenuState.Main; }
    }

    // Đến Shelter
    public void DisplayShelter()
    {
        var level = PlayerData.GetLevel();

        if (level == 1)
        {
            var missionID = MissionData.GetLastMissionID();
            MissionCommand.Select(missionID);
        }
        else
        {
            DisplayExclusive(MenuState.Shelter);
        }

        AdCommand.ShowStartInterstitial();
    }
}
