/*
 * Tracks a limit type and counter for the current game in an in-memory LimitModel that is never
 * saved. On game start, the mission's type and limit are copied from config and onCreate is
 * raised. On revive, GameData's revive limit is added when GameData reports the limit expired.
 * Every change clamps the counter at zero and raises onLimit.
 */
using strange.extensions.signal.impl;

public class LimitModel
{
    public string type;
    public int limit;
}

public class LimitController : ILimitData, ILimitCommand, ILimitListener
{
    [Inject] public IConfigData ConfigData { get; set; }
    [Inject] public IGameData GameData { get; set; }

    [Inject] public IGameListener GameListener { get; set; }

    private LimitModel limitModel;

    private GameDelegate onCreateEvent = delegate { };
    private GameDelegate onLimitEvent = delegate { };

    public event GameDelegate onCreate
    {
        add { onCreateEvent += value; }
        remove { onCreateEvent -= value; }
    }

    public event GameDelegate onLimit
    {
        add { onLimitEvent += value; }
        remove { onLimitEvent -= value; }
    }

    // Getters
    public string GetType()
    {
        return limitModel.type;
    }

    public int GetLimit()
    {
        return limitModel.limit;
    }

    // Check
    public bool CheckType()
    {
        // Only the types "Limit" and "Safe" count. Before a game starts, type is null and the
        // check is false.
        return limitModel.type == "Limit" || limitModel.type == "Safe";
    }

    public bool CheckLimit()
    {
        // Also needs a positive counter, so a counter clamped to 0 fails.
        return (limitModel.type == "Limit" || limitModel.type == "Safe") && limitModel.limit > 0;
    }

    // Commands
    public void Increment()
    {
        // The pre-increment writes the field first, then the clamp writes it again.
        int limit = ++limitModel.limit;
        limitModel.limit = UnityEngine.Mathf.Max(0, limit);

        onLimitEvent();
    }

    public void Decrement()
    {
        // At 0, the counter becomes -1 and is clamped back to 0. onLimit still fires.
        int limit = --limitModel.limit;
        limitModel.limit = UnityEngine.Mathf.Max(0, limit);

        onLimitEvent();
    }

    public void Add(int value)
    {
        // A negative value works as a removal: 3 + (-5) = -2, clamped to 0.
        int limit = limitModel.limit + value;
        limitModel.limit = UnityEngine.Mathf.Max(0, limit);

        onLimitEvent();
    }

    public void Remove(int value)
    {
        int limit = limitModel.limit - value;
        limitModel.limit = UnityEngine.Mathf.Max(0, limit);

        onLimitEvent();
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
        // A fresh model on each construction: type null, limit 0 until Create runs.
        limitModel = new LimitModel();
    }

    // Listeners
    private void Listen()
    {
        GameListener.onStart += OnStartGame;
        GameListener.onRevive += OnReviveGame;
    }

    private void OnStartGame()
    {
        Create();
    }

    private void OnReviveGame()
    {
        bool expire = GameData.CheckLimitExpire();

        if (expire)
        {
            int limit = GameData.GetReviveLimit();
            Add(limit);
        }
    }

    // Helpers
    private void Create()
    {
        string missionID = GameData.GetMissionID();
        MissionInfo mission = ConfigData.GetMission(missionID);

        limitModel.type = mission.Type;
        limitModel.limit = mission.Limit;

        onCreateEvent();
    }
}
