/*
 * Shows the skull gate for a selected mission: when the mission's skull check fails and no pass is
 * held, it fills the skull count and pass prices and opens itself. BuyPass checks money and vimers
 * for the pass, opens an alert for each shortfall, and then sends the pass command; closing shows
 * the Map exclusively.
 */
using UnityEngine;
using UnityEngine.UI;
using IOCMenu = UnityEngine.GameObject;

public class SkullAlertMenu : Menu
{
    [Header("Info")]
    [SerializeField] private Text skull;
    [SerializeField] private Text money;
    [SerializeField] private Text vimers;
    [Header("Control")]
    [SerializeField] private GameObject moneyContainer;
    [SerializeField] private GameObject vimersContainer;

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    [Inject]
    public IMissionListener MissionListener { get; set; }

    #region Menu
    public override MenuState State { get { return MenuState.SkullAlert; } }
    #endregion

    /// <summary>
    /// Leaves the gate by showing the Map as the exclusive menu.
    /// </summary>
    public void CloseSkullAlert()
    {
        Close(MenuState.SkullAlert);
        DisplayExclusive(MenuState.Map);
    }

    /// <summary>
    /// Either check can fail on its own, so both the money and the vimers alerts may open together.
    /// MissionCommand.Pass is sent in every case, after any alerts.
    /// </summary>
    public void BuyPass()
    {
        string missionID = MissionData.GetMissionID();

        bool check1 = MissionData.CheckPassMoney(missionID);
        bool check2 = MissionData.CheckPassVimers(missionID);

        if (!check1)
        {
            DisplayAdditive(MenuState.MoneyAlert);
        }

        if (!check2)
        {
            DisplayAdditive(MenuState.VimersAlert);
        }

        MissionCommand.Pass(missionID);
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
        MissionListener.onSelect += OnSelectMission;
    }
    #endregion

    #region OnSelectMission
    /// <summary>
    /// The alert opens only when both checks are false, e.g. no skull status and no pass held; in
    /// any other case selection passes without it.
    /// </summary>
    private void OnSelectMission()
    {
        string missionID = MissionData.GetMissionID();
        bool status = MissionData.CheckSkull(missionID);
        bool pass = MissionData.CheckPass(missionID);

        if (!status && !pass)
        {
            DisplayInfo();
            DisplayAdditive(MenuState.SkullAlert);
        }
    }
    #endregion
    #region Display
    /// <summary>
    /// Skull text is owned over required, e.g. 5 owned and 8 required gives "5/8". Price rows
    /// appear only for positive prices.
    /// </summary>
    private void DisplayInfo()
    {
        string missionID = MissionData.GetMissionID();
        int totalSkull = MissionData.GetTotalSkull();
        int requireSkull = MissionData.GetRequireSkull(missionID);
        int passMoney = MissionData.GetPassMoney(missionID);
        int passVimers = MissionData.GetPassVimers(missionID);
        string skullText = string.Format("{0}/{1}", totalSkull, requireSkull);

        skull.text = skullText;
        money.text = passMoney.ToString();
        vimers.text = passVimers.ToString();

        moneyContainer.SetActive(passMoney > 0);
        vimersContainer.SetActive(passVimers > 0);
    }
    #endregion
}
