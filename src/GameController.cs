/// <summary>
/// Tracks the state of one mission in GameModel and lets the game drive it through GameController.
/// Start resets the flags. Win and Lose test combat, task and limit data and raise completed, won
/// or lost. Revive spends money and vimers to clear a loss. Queries read the flags or look up the
/// revive entry at reviveID in ConfigData. PostConstruct must run first, since every member reads
/// gameModel, and each event backing field starts as an empty delegate so it can be invoked with no
/// subscribers.
/// </summary>
public class GameModel
{
    public int reviveID;
    public bool win;
    public bool lose;
    public bool complete;
    public bool playerDead;
    public bool limitExpire;
    public string missionID;
}

public class GameController : IGameData, IGameCommand, IGameListener
{    
    private GameModel gameModel;
    
    public event GameDelegate onStart
    {
        add
        {
            started += value;
        }
        remove
        {
            started -= value;
        }
    }

    public event GameDelegate onFinish
    {
        add
        {
            finished += value;
        }
        remove
        {
            finished -= value;
        }
    }

    public event GameDelegate onExit
    {
        add
        {
            exited += value;
        }
        remove
        {
            exited -= value;
        }
    }

    public event GameDelegate onWin
    {
        add
        {
            won += value;
        }
        remove
        {
            won -= value;
        }
    }

    public event GameDelegate onLose
    {
        add
        {
            lost += value;
        }
        remove
        {
            lost -= value;
        }
    }

    public event GameDelegate onComplete
    {
        add
        {
            completed += value;
        }
        remove
        {
            completed -= value;
        }
    }

    public event GameDelegate onRevive
    {
        add
        {
            revived += value;
        }
        remove
        {
            revived -= value;
        }
    }

    private event GameDelegate started = delegate { };
    private event GameDelegate finished = delegate { };
    private event GameDelegate exited = delegate { };
    private event GameDelegate won = delegate { };
    private event GameDelegate lost = delegate { };
    private event GameDelegate completed = delegate { };
    private event GameDelegate revived = delegate { };

    [Inject]
    public IConfigData ConfigData
    {
        get;
        set;
    }

    [Inject]
    public IPlayerData PlayerData
    {
        get;
        set;
    }

    [Inject]
    public IMissionData MissionData
    {
        get;
        set;
    }

    [Inject]
    public IProgressData TaskData
    {
        get;
        set;
    }

    [Inject]
    public ILimitData LimitData
    {
        get;
        set;
    }

    [Inject]
    public ICombatData CombatData
    {
        get;
        set;
    }

    [Inject]
    public IPlayerCommand PlayerCommand
    {
        get;
        set;
    }

    public string GetMissionID()
    {
        return gameModel.missionID;
    }

    /// <summary>
    /// Lose sets at most one of playerDead and limitExpire, because the second check sees the game
    /// already over. An empty string means neither flag is set, as after a win.
    /// </summary>
    public string GetLoseReason()
    {
        var playerDead = CheckPlayerDead();
        if (playerDead)
        {
            return "YOU HAVE BEEN KILLED";
        }

        var limitExpire = CheckLimitExpire();
        if (limitExpire)
        {
            return "OUT OF MOVES";
        }

        return string.Empty;
    }

    public string GetReviveTitle()
    {
        var playerDead = CheckPlayerDead();
        if (playerDead)
        {
            return "REVIVE";
        }

        var limitExpire = CheckLimitExpire();
        if (limitExpire)
        {
            var limit = GetReviveLimit();
            // With a revive entry whose Limit is 5, this gives "+5 MOVES".
            return string.Format("+{0} MOVES", limit);
        }

        return string.Empty;
    }

    public int GetReviveID()
    {
        return gameModel.reviveID;
    }

    /// <summary>
    /// Each revive getter looks up ConfigData.GetRevive with the current reviveID on every call, so
    /// costs follow reviveID as Revive advances it.
    /// </summary>
    public int GetReviveMoney()
    {
        var ID = GetReviveID();
        var model = ConfigData.GetRevive(ID);
        return model.Money;
    }

    public int GetReviveVimers()
    {
        var ID = GetReviveID();
        var model = ConfigData.GetRevive(ID);
        return model.Vimers;
    }

    public int GetReviveHealth()
    {
        var ID = GetReviveID();
        var model = ConfigData.GetRevive(ID);
        return model.Health;
    }

    public int GetReviveDurability()
    {
        var ID = GetReviveID();
        var model = ConfigData.GetRevive(ID);
        return model.Durability;
    }

    public int GetReviveLimit()
    {
        var ID = GetReviveID();
        var model = ConfigData.GetRevive(ID);
        return model.Limit;
    }

    public bool CheckOver()
    {
        return gameModel.win || gameModel.lose;
    }

    public bool CheckWin()
    {
        return gameModel.win;
    }

    public bool CheckLose()
    {
        return gameModel.lose;
    }

    public bool CheckComplete()
    {
        return gameModel.complete;
    }

    public bool CheckReviveMoney()
    {
        var money = PlayerData.GetMoney();
        var cost = GetReviveMoney();
        // The cost is inclusive: 100 money against a cost of 100 passes.
        return money >= cost;
    }

    public bool CheckReviveVimers()
    {
        var vimers = PlayerData.GetVimers();
        var cost = GetReviveVimers();
        return vimers >= cost;
    }

    public bool CheckPlayerDead()
    {
        return gameModel.playerDead;
    }

    public bool CheckLimitExpire()
    {
        return gameModel.limitExpire;
    }

    /// <summary>
    /// Clears every flag and resets reviveID to 0 before raising started, so handlers see a fresh
    /// mission and revive costs begin at the first entry.
    /// </summary>
    public void Start(string missionID)
    {
        gameModel.win = false;
        gameModel.lose = false;
        gameModel.complete = false;
        gameModel.limitExpire = false;
        gameModel.playerDead = false;
        gameModel.missionID = missionID;
        gameModel.reviveID = 0;
        started.Invoke();
    }

    public void Finish()
    {
        // finished is raised only once the game is won or lost; Exit does the opposite and raises
        // exited only while the game is neither.
        bool checkOver = CheckOver();
        if (checkOver)
        {
            finished.Invoke();
        }
    }

    public void Exit()
    {
        bool checkOver = CheckOver();
        if (!checkOver)
        {
            exited.Invoke();
        }
    }

    public void Win()
    {
        TaskComplete();
    }

    public void Lose()
    {
        // PlayerDead runs first, so if both loss conditions hold at once the loss is recorded as
        // death and LimitExpire sees the game already over.
        PlayerDead();
        LimitExpire();
    }

    public void Revive()
    {
        // Reviving is possible only after a win or a loss, and only when both money and vimers
        // cover the current entry's costs; otherwise nothing changes.
        if (!CheckOver())
        {
            return;
        }

        bool checkReviveMoney = CheckReviveMoney();
        bool checkReviveVimers = CheckReviveVimers();
        if (!checkReviveMoney || !checkReviveVimers)
        {
            return;
        }

        // win and lose are cleared before spending and before revived fires, so handlers see a
        // running game. playerDead and limitExpire are cleared only afterwards, so handlers can
        // still tell which loss is being undone.
        gameModel.win = false;
        gameModel.lose = false;
        PlayerCommand.RemoveMoney(GetReviveMoney());
        PlayerCommand.RemoveVimers(GetReviveVimers());
        revived.Invoke();
        gameModel.playerDead = false;
        gameModel.limitExpire = false;
        // reviveID stops at the last entry. With three revives it goes 0, 1, 2 and then stays at
        // 2, so later revives repeat the final cost.
        if (ConfigData.GetRevives().Length - 1 > gameModel.reviveID)
        {
            gameModel.reviveID++;
        }
    }

    private void TaskComplete()
    {
        bool isOver = CheckOver();
        bool isCompleted = CheckComplete();
        bool enemyComplete = TaskData.CheckTaskComplete();
        bool enemyIsDead = CombatData.CheckEnemyHealth();

        // The complete and win branches need opposite results from CombatData.CheckEnemyHealth(),
        // so one call raises at most one of completed and won. Setting complete does not set win
        // or lose, so the game is not over afterwards.
        if (!isCompleted && enemyIsDead && enemyComplete)
        {
            gameModel.complete = true;
            completed.Invoke();
        }

        if (!isOver && !enemyIsDead && enemyComplete)
        {
            gameModel.win = true;
            won.Invoke();
        }
    }

    private void PlayerDead()
    {
        bool isOver = CheckOver();
        bool playerIsAlive = CombatData.CheckPlayerHealth();

        // Raises lost only when the game is not already won or lost and
        // CombatData.CheckPlayerHealth() returns false.
        if (!isOver && !playerIsAlive)
        {
            gameModel.playerDead = true;
            gameModel.lose = true;
            lost.Invoke();
        }
    }

    private void LimitExpire()
    {
        bool isOver = CheckOver();
        bool isTimeLimit = LimitData.CheckLimit();
        bool isMovesLimit = LimitData.CheckType();

        // Needs LimitData.CheckType() to be true and LimitData.CheckLimit() to be false, on a game
        // that is not already over.
        if (!isOver && isMovesLimit && !isTimeLimit)
        {
            gameModel.limitExpire = true;
            gameModel.lose = true;
            lost.Invoke();
        }
    }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();
    }

    private void Load()
    {
        gameModel = new GameModel();
    }
}
