/*
 * Keeps the selected location and the unlocked location IDs in a LocationModel saved under a fixed
 * key, and derives location state from config and mission data. A location counts as unlocked when
 * its first mission is unlocked. It can be selected when unlocked or when the mission total skull
 * count reaches its required skulls. Each mission unlock triggers a scan that appends newly
 * unlocked locations, saving and raising onUnlock for each one. PostConstruct must run before the
 * model is read.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

[System.Serializable]
public class LocationModel
{
    public string locationID;
    public List<string> locationIDs;

    /// <summary>
    /// The list is created here so a new model can take the default location straight away in Load.
    /// </summary>
    public LocationModel()
    {
        locationIDs = new List<string>();
    }
}

public class LocationController : ILocationData, ILocationCommand, ILocationListener
{
    private const string LocationModel = "LocationModel";

    [Inject] public IConfigData ConfigData { get; set; }
    [Inject] public ISpriteData SpriteData { get; set; }

    [Inject] public IMissionData MissionData { get; set; }

    [Inject] public ILocalizationData LocalizationData { get; set; }

    [Inject] public ISaveCommand SaveCommand { get; set; }

    [Inject] public IMissionListener MissionListener { get; set; }

    private LocationModel locationModel;

    private GameDelegate onSelectEvent = delegate { };
    private GameDelegate onUnlockEvent = delegate { };

    public event GameDelegate onSelect
    {
        add { onSelectEvent += value; }
        remove { onSelectEvent -= value; }
    }

    public event GameDelegate onUnlock
    {
        add { onUnlockEvent += value; }
        remove { onUnlockEvent -= value; }
    }

    // Getters
    public string GetTitle(string locationID)
    {
        LocationInfo location = ConfigData.GetLocation(locationID);
        return LocalizationData.GetLocalizedString(location.Title);
    }

    public string GetMap(string locationID)
    {
        LocationInfo location = ConfigData.GetLocation(locationID);
        return location.Map;
    }

    public UnityEngine.Sprite GetIcon(string locationID)
    {
        LocationInfo location = ConfigData.GetLocation(locationID);

        bool skull = CheckSkull(locationID);

        UnityEngine.Sprite enable = SpriteData[location.EnableIcon];
        UnityEngine.Sprite disable = SpriteData[location.DisableIcon];

        // The enabled icon means the location passes CheckSkull, which is the same test Select
        // uses.
        UnityEngine.Sprite sprite = skull ? enable : disable;

        return sprite;
    }

    /// <summary>
    /// Sums mission skulls over every configured location. For example, locations holding 3 and 5
    /// skulls give 8.
    /// </summary>
    public int GetPlayerSkull()
    {
        int skull = 0;
        List<string> locationIDs = GetAllLocationIDs();
        foreach (string locationID in locationIDs)
        {
            skull += GetCurrentSkull(locationID);
        }
        return skull;
    }

    public int GetCurrentSkull(string locationID)
    {
        int skull = 0;
        List<string> missionIDs = MissionData.GetAllMissionIDs(locationID);
        foreach (string missionID in missionIDs)
        {
            skull += MissionData.GetSkull(missionID);
        }
        return skull;
    }

    public int GetTotalSkull(string locationID)
    {
        LocationInfo location = ConfigData.GetLocation(locationID);
        return location.TotalSkull;
    }

    public int GetRequireSkull(string locationID)
    {
        LocationInfo location = ConfigData.GetLocation(locationID);
        int skull = GetPlayerSkull();
        int require = location.RequireSkull;

        // Remaining skulls needed. This goes negative once the player has more: a requirement of
        // 10 with 12 skulls gives -2.
        return require - skull;
    }

    public string GetLocationID()
    {
        return locationModel.locationID;
    }

    public UnityEngine.Sprite GetDialog(string locationID)
    {
        LocationInfo location = ConfigData.GetLocation(locationID);
        return SpriteData[location.Dialog];
    }

    public UnityEngine.Sprite GetBackground(string locationID)
    {
        LocationInfo location = ConfigData.GetLocation(locationID);

        return SpriteData[location.Background];
    }

    public List<string> GetLocationIDs()
    {
        return new List<string>(locationModel.locationIDs);
    }

    public List<string> GetAllLocationIDs()
    {
        List<string> allLocationIDs = new List<string>();

        LocationInfo[] locations = ConfigData.GetLocations();

        foreach (LocationInfo location in locations)
        {
            string locationID = location.ID;
            allLocationIDs.Add(locationID);
        }

        return allLocationIDs;
    }

    // Check
    public bool CheckUnlock(string locationID)
    {
        List<string> missionIDs = MissionData.GetAllMissionIDs(locationID);

        // Precondition: the location has at least one mission. Its unlock state is taken from
        // whichever mission MissionData lists first.
        string missionID = missionIDs[0];

        return MissionData.CheckUnlock(missionID);
    }

    public bool CheckSkull(string locationID)
    {
        LocationInfo location = ConfigData.GetLocation(locationID);

        bool unlock = CheckUnlock(locationID);

        // This total comes from MissionData.GetTotalSkull, not from the per-location sum in
        // GetPlayerSkull.
        int current = MissionData.GetTotalSkull();
        int require = location.RequireSkull;

        // Example: a locked location requiring 20 skulls still passes when the current total is
        // 25.
        bool complete = unlock || (current >= require);

        return complete;
    }

    // Commands
    public void Select(string locationID)
    {
        bool complete = CheckSkull(locationID);

        // A location that fails the check is ignored with no event, and the selection stays
        // unchanged.
        if (complete)
        {
            locationModel.locationID = locationID;
            Save();
            onSelectEvent();
        }
    }

    public void UnlockAll()
    {
        List<string> allLocationIDs = GetAllLocationIDs();
        // Replaces the list with every configured ID in config order, whatever was unlocked
        // before.
        locationModel.locationIDs = allLocationIDs;
        Save();
        onUnlockEvent();
    }

    // Initialization
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        bool exsist = SaveCommand.Load(LocationModel, out locationModel);

        if (!exsist)
        {
            // With no save, the player config's default location becomes both selected and
            // unlocked.
            locationModel = new LocationModel();

            PlayerInfo player = ConfigData.GetPlayer();

            locationModel.locationID = player.DefaultLocation;
            locationModel.locationIDs.Add(player.DefaultLocation);

            Save();
        }
    }

    private void Save()
    {
        SaveCommand.Save(LocationModel, locationModel);
    }

    // Listeners 

    private void Listen()
    {
        MissionListener.onUnlock += OnUnlockMission;
    }

    private void OnUnlockMission()
    {
        Unlock();
    }

    // Unlock
    private void Unlock()
    {
        List<string> locationIDs = GetAllLocationIDs();

        foreach (string locationID in locationIDs)
        {
            bool unlock = CheckUnlock(locationID);

            // The Contains check keeps IDs unique. Each new location saves and raises onUnlock on
            // its own, so two found in one scan raise the event twice.
            if (unlock && !locationModel.locationIDs.Contains(locationID))
            {
                locationModel.locationIDs.Add(locationID);
                Save();

                onUnlockEvent();
            }
        }
    }

    // Helpers
    private bool CheckDefault(string locationID)
    {
        PlayerInfo player = ConfigData.GetPlayer();
        return locationID == player.DefaultLocation;
    }
}
