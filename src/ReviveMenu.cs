/*
 * Shows the revive offer after a loss, together with the player's level and currencies.
 * PostContruct writes the current player values and subscribes to player and game events, so each
 * player field is rewritten when it changes. A lose event fills the revive title and costs. The
 * Revive button opens an alert for each currency GameData reports as insufficient, then asks
 * GameCommand to revive.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveMenu : Menu
{
    [Header("Resources")]
    [SerializeField]
    private Text playerLevel;

    [SerializeField]
    private Text playerMoney;

    [SerializeField]
    private Text playerVimers;

    [SerializeField]
    private Text playerFuel;

    [SerializeField]
    private Text title;

    [SerializeField]
    private Text money;

    [SerializeField]
    private Text vimers;

    [SerializeField]
    private GameObject moneyContainer;

    [SerializeField]
    private GameObject vimersContainer;

    [Inject]
    public IGameData GameData { get; set; }

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public IGameCommand GameCommand { get; set; }

    [Inject]
    public IGameListener GameListener { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    public override MenuState State
    {
        get
        {
            return MenuState.Revive;
        }
    }

    public void CloseRevive()
    {
        Close(MenuState.Revive);
    }

    /// <summary>
    /// Opens the purchase screen on top of this menu without closing it.
    /// </summary>
    public void DisplayIAP()
    {
        DisplayAdditive(MenuState.Purchase);
    }

    /// <summary>
    /// Both checks run independently, so lacking both currencies stacks two alerts.
    /// GameCommand.Revive is called in every case, and the checks only decide which alerts appear.
    /// </summary>
    public void Revive()
    {
        bool hasMoney = GameData.CheckReviveMoney();
        bool hasVimers = GameData.CheckReviveVimers();

        if (!hasMoney)
        {
            DisplayAdditive(MenuState.MoneyAlert);
        }

        if (!hasVimers)
        {
            DisplayAdditive(MenuState.VimersAlert);
        }

        GameCommand.Revive();
    }

    /// <summary>
    /// Load runs first so the fields show current values before any change event arrives.
    /// </summary>
    [PostConstruct]
    public void PostContruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        LoadResource();
    }

    private void LoadResource()
    {
        int level = PlayerData.GetLevel();
        int money = PlayerData.GetMoney();
        int vimers = PlayerData.GetVimers();
        int fuel = PlayerData.GetFuel();

        playerLevel.text = level.ToString();
        playerMoney.text = money.ToString();
        playerVimers.text = vimers.ToString();
        playerFuel.text = fuel.ToString();
    }

    private void Listen()
    {
        GameListener.onLose += OnLoseGame;

        PlayerListener.onLevel += OnLevelChange;
        PlayerListener.onMoney += OnMoneyChange;
        PlayerListener.onVimers += OnVimersChange;
        PlayerListener.onFuel += onFuelChange;
    }

    /// <summary>
    /// The revive details are refreshed on each loss, since the cost can differ from one loss to
    /// the next.
    /// </summary>
    private void OnLoseGame()
    {
        DisplayInfo();
    }

    private void DisplayInfo()
    {
        string title = GameData.GetReviveTitle();
        int money = GameData.GetReviveMoney();
        int vimers = GameData.GetReviveVimers();

        this.title.text = title;
        this.money.text = money.ToString();
        this.vimers.text = vimers.ToString();

        // A cost of zero hides that currency's row; only positive costs are shown.
        moneyContainer.SetActive(money > 0);
        vimersContainer.SetActive(vimers > 0);
    }

    private void OnLevelChange()
    {
        int level = PlayerData.GetLevel();

        playerLevel.text = level.ToString();
    }

    private void OnMoneyChange()
    {
        int money = PlayerData.GetMoney();

        playerMoney.text = money.ToString();
    }

    private void OnVimersChange()
    {
        int vimers = PlayerData.GetVimers();

        playerVimers.text = vimers.ToString();
    }

    private void onFuelChange()
    {
        int fuel = PlayerData.GetFuel();

        playerFuel.text = fuel.ToString();
    }
}
