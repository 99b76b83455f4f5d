/*
 * Fills a level-up alert with reward amounts from ResourceData and shows its close and upgrade
 * buttons only above level 2. Its contents are refreshed on each onLevel event; both buttons close
 * the alert and call AlertCommand.DisplayAlert, and the upgrade button also opens the Upgrade menu
 * additively.
 */
using UnityEngine;
using UnityEngine.UI;
using IOCMenu = UnityEngine.GameObject;

public class LevelAlertMenu : Menu
{
    [SerializeField] [Header("Money")] private Text money;
    [SerializeField] private GameObject moneyContainer;
    [SerializeField] [Header("Vimers")] private Text vimers;
    [SerializeField] private GameObject vimersContainer;
    [SerializeField] [Header("Points")] private Text points;    
    [SerializeField] private GameObject pointsContainer;
    /// <summary>
    /// Close and upgrade buttons are toggled together by CheckLevel.
    /// </summary>
    [SerializeField] [Header("CloseButton")] private GameObject closeButton;
    [SerializeField] [Header("UpgradeButton")] private GameObject upgradeButton;

    [Inject]
    public IResourceData ResourceData { get; set; }

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public IAlertCommand AlertCommand { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    #region MenuState
    public override MenuState State { get { return MenuState.LevelAlert; } }
    #endregion

    /// <summary>
    /// Closes first and calls DisplayAlert, then adds the Upgrade menu on top.
    /// </summary>
    public void DisplayUpgrade()
    {
        Close(MenuState.LevelAlert);        
        AlertCommand.DisplayAlert();
        DisplayAdditive(MenuState.Upgrade);
    }

    public void CloseLevelAlert()
    {
        Close(MenuState.LevelAlert);
        AlertCommand.DisplayAlert();
    }

    #region IOC
    [PostConstruct]
    public void PostConstruct()
    {
        Listen();
    }
    #endregion

    #region Listen
    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
    }
    #endregion

    #region OnLevelChange
    /// <summary>
    /// Rewards are refreshed before the button visibility check, both from current data.
    /// </summary>
    private void OnLevelChange()
    {
        DisplayInfo();
        CheckLevel();
    }
    #endregion

    #region Display
    /// <summary>
    /// Each reward row is shown only for a positive amount, e.g. 0 vimers hides the vimers row
    /// while its text still reads "0".
    /// </summary>
    private void DisplayInfo()
    {
        int moneyCount = ResourceData.GetLevelMoney();
        int vimerCount = ResourceData.GetLevelVimers();
        int pointCount = ResourceData.GetLevelPoints();

        money.text = moneyCount.ToString();
        vimers.text = vimerCount.ToString();
        points.text = pointCount.ToString();

        moneyContainer.SetActive(moneyCount > 0);
        vimersContainer.SetActive(vimerCount > 0);
        pointsContainer.SetActive(pointCount > 0);
    }
    #endregion

    #region Check
    /// <summary>
    /// Strictly greater than 2: at level 2 both buttons are hidden, at level 3 both are shown.
    /// </summary>
    private void CheckLevel()
    {
        bool check = PlayerData.GetLevel() > 2;

        closeButton.SetActive(check);
        upgradeButton.SetActive(check);
    }
    #endregion
}
