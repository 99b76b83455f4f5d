using UnityEngine;
using UnityEngine.UI;

// Lớp hiển thị nhóm mission
public class MapView : MonoBehaviour
{
    [SerializeField]
    private string mapName;

    [SerializeField]
    private Transform[] missionContainers;
    /// <summary>
    /// Counts the missions placed so far and picks the next container slot.
    /// </summary>
    private int missionCount;

    // Đặt tên map
    public void SetName(string mapName)
    {
        this.mapName = mapName;
    }

    // Nhận mission con
    public void SetMission(MissionView mission)
    {
        // Each call takes the next container, so more calls than containers throws.
        var missionContainer = missionContainers[missionCount];
        // false keeps the mission's local layout instead of its world position.
        mission.transform.SetParent(missionContainer, false);
        missionCount++;
    }
}
