/*
 * Shows the vimers amount of a prize: each onPrize event writes ResourceData.GetPrizeCount into
 * the text. Closing the menu calls AlertCommand.DisplayAlert.
 */
using UnityEngine;
using UnityEngine.UI;
using IOCMenu = UnityEngine.GameObject;

public class VimersRewardMenu : Menu
{
    [SerializeField] private Text vimers;

    [Inject]
    public IResourceData ResourceData { get; set; }

    [Inject]
    public IAlertCommand AlertCommand { get; set; }

    [Inject]
    public IResourceListener ResourceListener { get; set; }

    #region Menu
    public override MenuState State { get { return MenuState.VimersReward; } }
    #endregion

    public void CloseVimersReward()
    {
        Close(MenuState.VimersReward);
        AlertCommand.DisplayAlert();
    }

    #region IOC
    /// <summary>
    /// Runs after injection, so ResourceListener is set before the handler is attached.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Listen();
    }
    #endregion

    #region Listen
    private void Listen()
    {
        ResourceListener.onPrize += OnPrizeMission;
    }
    #endregion

    #region OnPrizeMission
    /// <summary>
    /// Only updates the text; showing the menu is left to other code.
    /// </summary>
    private void OnPrizeMission()
    {
        int count = ResourceData.GetPrizeCount();

        vimers.text = count.ToString();
    }
    #endregion
}
