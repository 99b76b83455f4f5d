/*
 * Opens a location's track up to the first incomplete mission by writing the matching chunk value
 * to each track material's "_Cutoff" property, on load and again on every mission unlock.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

// Lớp hiển thị đường đua
public class TrackView : View
{
    [SerializeField]
    private string locationID;

    [SerializeField]
    private Material[] tracks;
    [SerializeField]
    private float[] chunks;

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IMissionListener MissionListener { get; set; }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        DisplayTrack();
    }

    private void Listen()
    {
        MissionListener.onUnlock += OnUnlockMission;
    }

    // Mở chặn đường đua
    private void OnUnlockMission()
    {
        DisplayTrack();
    }

    // Hiển thị đường đua
    private void DisplayTrack()
    {
        var index = 0;
        var missionIDs = MissionData.GetAllMissionIDs(locationID);

        foreach (var missionID in missionIDs)
        {
            var complete = MissionData.CheckComplete(missionID);

            if (complete)
            {
                index++;
            }
            else
            {
                // Counting stops at the first incomplete mission, so later completed ones are
                // ignored; e.g. complete, incomplete, complete gives 1.
                break;
            }
        }

        SetCutoff(index);
    }

    // Đặt cutoff của đường đua để mở
    private void SetCutoff(int index)
    {
        // The index equals the mission count when all are complete, so chunks needs one more entry
        // than the location has missions.
        var cutoff = chunks[index];

        foreach (var track in tracks)
        {
            track.SetFloat("_Cutoff", cutoff);
        }
    }
}
