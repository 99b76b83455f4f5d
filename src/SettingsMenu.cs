/*
 * Settings screen. Start switches one group of objects on and the other off according to the
 * serialized debug flag. Its public methods, called from buttons, pass straight to the injected
 * commands: leaderboards, rating, restoring purchases, unlocking all content, and granting fixed
 * amounts of resources. ResetGame clears stored preferences and quits, but only on the iPhone
 * player.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : Menu
{
    [SerializeField]
    private bool debug;

    [SerializeField]
    private GameObject[] elementsToEnableInDebugMode;

    [SerializeField]
    private GameObject[] elementsToEnableInReleaseMode;

    public override MenuState State
    {
        get
        {
            return MenuState.Settings;
        }
    }

    [Inject]
    public IPurchaseCommand PurchaseCommand { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    [Inject]
    public ILocationCommand LocationCommand { get; set; }

    [Inject]
    public IGameCenterCommand GameCenterCommand { get; set; }

    [Inject]
    public IChestCommand ChestCommand { get; set; }

    [Inject]
    public IPlayerCommand PlayerCommand { get; set; }

    [Inject]
    public IMusicData MusicData { get; set; }

    [Inject]
    public IPlayerData PlayerData { get; set; }

    /// <summary>
    /// The base Start runs first. Then each debug-only object is active only when debug is true,
    /// and each release-only object only when it is false.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        foreach (GameObject element in elementsToEnableInDebugMode)
        {
            element.SetActive(debug);
        }

        foreach (GameObject element in elementsToEnableInReleaseMode)
        {
            element.SetActive(!debug);
        }
    }

    public void CloseSettingsMenu()
    {
        Close(MenuState.Settings);
    }

    public void ShowLeaderboard()
    {
        GameCenterCommand.ShowLeaderboards();
    }

    /// <summary>
    /// Unlocks every mission first, then every location.
    /// </summary>
    public void UnlockMissions()
    {
        MissionCommand.UnlockAll();
        LocationCommand.UnlockAll();
    }

    /// <summary>
    /// On any platform other than the iPhone player this does nothing. There it deletes all
    /// PlayerPrefs keys and quits the application.
    /// </summary>
    public void ResetGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            PlayerPrefs.DeleteAll();
            Application.Quit();
        }
    }

    /// <summary>
    /// Grants fixed amounts each call: 200 money, 100 vimers, 1 chest and 1 fuel.
    /// </summary>
    public void AddResources()
    {
        PlayerCommand.AddMoney(200);
        PlayerCommand.AddVimers(100);
        ChestCommand.AddChests(1);
        PlayerCommand.AddFuel(1);
    }

    public void AddSkulls()
    {
        PlayerCommand.AddSkull(10);
    }

    public void RestorePurchases()
    {
        PurchaseCommand.Restore();
    }

    public void RateUs()
    {
        GameCenterCommand.RateUs();
    }
}
