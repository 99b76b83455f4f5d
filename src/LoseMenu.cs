/*
 * Runs the defeat screen. When a game starts it places the skull markers along the exp bar from
 * the mission's exp range; when the game finishes it fills in earned exp, rewards, the loss reason
 * and revive title, and lights one skull icon per skull earned. Its public actions open the revive
 * or shop overlays, return to the mission's location map, or select the same mission again.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

// Lớp hiển thị menu thua gồm thông tin, phần thường, chơi lại và hồi sinh
public class LoseMenu : Menu
{
    [Header("Exp")]
    [SerializeField]
    private Slider exp;
    [SerializeField]
    [Header("Skull")]
    private SkullView[] skulls;
    [SerializeField]
    private Sprite enableSkull;
    [SerializeField]
    private Sprite disableSkull;

    [Header("Exp Reward")]
    [SerializeField]
    private Text expReward;
    [SerializeField]
    [Header("Money Reward")]
    private Text moneyReward;
    [SerializeField]
    [Header("Vimers Reward")]
    private Text vimersReward;
    [Header("Fuel Reward")]
    [SerializeField]
    private Text fuelReward;
    [SerializeField]
    private GameObject fuelContainer;
    [SerializeField]
    [Header("Chest Reward")]
    private Text chestReward;
    [SerializeField]
    private GameObject chestContainer;
    [Header("Revive")]
    [SerializeField]
    private Text reason;
    [SerializeField]
    private Text revive;

    [Inject]
    public IResourceData ResourceData { get; set; }

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IGameData GameData { get; set; }

    [Inject]
    public IGameCommand GameCommand { get; set; }

    [Inject]
    public ILocationCommand LocationCommand { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    [Inject]
    public IGameListener GameListener { get; set; }

    public override MenuState State
    {
        get { return MenuState.Lose; }
    }

    // Hiển thị menu hồi sinh
    public void Revive()
    {
        DisplayAdditive(MenuState.Revive);
    }

    // Quay lại Map
    public void DisplayMap()
    {
        var missionID = MissionData.GetMissionID();
        // The map is reached by selecting the location that owns the current mission through the
        // location command.
        var locationID = MissionData.GetLocationID(missionID);
        LocationCommand.Select(locationID);
    }

    // Hiển thị bảng giá
    public void DisplayShop()
    {
        DisplayAdditive(MenuState.Shop);
    }

    // Chơi lại mission
    public void RestartMission()
    {
        var missionID = MissionData.GetMissionID();
        MissionCommand.Select(missionID);
    }

    [PostConstruct]
    public void PostConstruct()
    {
        Listen();
    }

    private void Listen()
    {
        GameListener.onStart += OnStartGame;
        GameListener.onFinish += OnFinishGame;
    }

    /// <summary>
    /// Skull markers are placed as fractions of the exp range, e.g. min 100, max 300, skull exp 150
    /// gives 0.25.
    /// </summary>
    private void OnStartGame()
    {
        // Takes the mission ID from game data, while the map and restart actions read it from
        // mission data.
        var missionID = GameData.GetMissionID();
        var minExp = MissionData.GetMinExp(missionID);
        var maxExp = MissionData.GetMaxExp(missionID);
        var totalExp = maxExp - minExp;
        var skullExp = MissionData.GetSkullExp(missionID);

        // Loops over the mission's skull thresholds, so the skulls array needs at least as many
        // views as there are thresholds.
        for (int index = 0; index < skullExp.Length; index++)
        {
            var exp = skullExp[index];
            var value = (float)(exp - minExp) / (float)totalExp;
            skulls[index].SetExp(value);
        }

        // The slider spans the raw exp range, so DisplayInfo can assign exp directly while the
        // markers use the 0 to 1 fraction.
        this.exp.minValue = minExp;
        this.exp.maxValue = maxExp;
    }

    private void OnFinishGame()
    {
        // Info is filled before the skull icons; both read resource and game data at the moment
        // the finish event arrives.
        DisplayInfo();
        DisplaySkull();
    }

    // Hiển thị thông tin
    private void DisplayInfo()
    {
        var exp = ResourceData.GetExp();
        var money = ResourceData.GetMoney();
        var vimers = ResourceData.GetVimers();
        var fuel = ResourceData.GetFuel();
        var chest = ResourceData.GetChest();
        var reason = GameData.GetLoseReason();
        var revive = GameData.GetReviveTitle();

        this.exp.value = exp;
        this.expReward.text = exp.ToString();
        this.moneyReward.text = money.ToString();
        this.vimersReward.text = vimers.ToString();
        this.fuelReward.text = fuel.ToString();
        // Fuel and chest rows are hidden when their amount is zero or less, while exp, money and
        // Vimers are always written.
        this.fuelContainer.SetActive(fuel > 0);
        this.chestReward.text = chest.ToString();
        this.chestContainer.SetActive(chest > 0);
        this.reason.text = reason;
        this.revive.text = revive;
    }

    // Hiển thị số skull
    private void DisplaySkull()
    {
        var skull = ResourceData.GetSkull();
        var skullCount = skulls.Length;

        for (int index = 0; index < skullCount; index++)
        {
            var skullView = skulls[index];
            // The skull count acts as a threshold: with 2 skulls, indices 0 and 1 get the enabled
            // sprite and the rest the disabled one; 0 skulls disables all.
            var icon = index >= skull ? disableSkull : enableSkull;

            skullView.SetIcon(icon);
        }
    }
}
