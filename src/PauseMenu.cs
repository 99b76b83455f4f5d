/*
 * Drives the pause screen, which shows the current mission's experience, skull thresholds, rewards
 * and description. When a game starts, OnStartGame resets the slider, reward texts and containers
 * for the new mission, and places each skull marker along the slider. After that, each resource
 * event rewrites only its own field from IResourceData. Opening and closing this menu also freezes
 * and restores game time. The buttons either reselect the mission's location or the mission itself
 * through the command interfaces.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : Menu
{
    [Header("Exp")]
    [SerializeField]
    private Slider exp;

    [Header("Skull")]
    [SerializeField]
    private SkullView[] skulls;

    [SerializeField]
    private Sprite enableSkull;

    [SerializeField]
    private Sprite disableSkull;

    [Header("Exp Reward")]
    [SerializeField]
    private Text expReward;

    [Header("Money Reward")]
    [SerializeField]
    private Text moneyReward;

    [Header("Vimers Reward")]
    [SerializeField]
    private Text vimersReward;

    [Header("Fuel Reward")]
    [SerializeField]
    private Text fuelReward;

    [SerializeField]
    private GameObject fuelContainer;

    [Header("Chest Reward")]
    [SerializeField]
    private Text chestReward;

    [SerializeField]
    private GameObject chestContainer;

    [Header("Mission")]
    [SerializeField]
    private Text description;

    [Inject]
    public IResourceData ResourceData { get; set; }

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IGameData GameData { get; set; }

    [Inject]
    public ILocationCommand LocationCommand { get; set; }

    [Inject]
    public IMissionCommand MissionCommand { get; set; }

    [Inject]
    public IGameListener GameListener { get; set; }

    [Inject]
    public IResourceListener ResourceListener { get; set; }

    /// <summary>
    /// Identifies this menu to the Menu base class, which Close and the display logic key on.
    /// </summary>
    public override MenuState State
    {
        get
        {
            return MenuState.Pause;
        }
    }

    /// <summary>
    /// Looks up the location that owns the current mission and selects it, which leads back to the
    /// map.
    /// </summary>
    public void DisplayMap()
    {
        string missionID = MissionData.GetMissionID();

        string locationID = MissionData.GetLocationID(missionID);
        LocationCommand.Select(locationID);
    }

    /// <summary>
    /// Selects the current mission again, which restarts it.
    /// </summary>
    public void RestartMission()
    {
        string missionID = MissionData.GetMissionID();
        MissionCommand.Select(missionID);
    }

    public void ClosePause()
    {
        Close(MenuState.Pause);
    }

    /// <summary>
    /// Runs after injection, so the listener properties are set before Listen subscribes to them.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Listen();
    }

    private void Listen()
    {
        GameListener.onStart += OnStartGame;

        ResourceListener.onExp += OnExpChange;
        ResourceListener.onSkull += OnSkullChange;
        ResourceListener.onMoney += OnMoneyChange;
        ResourceListener.onVimers += OnVimersChange;
        ResourceListener.onFuel += OnFuelChange;
        ResourceListener.onChest += OnChestChange;
    }

    /// <summary>
    /// A time scale of zero stops time-scaled updates and physics while the pause screen is open.
    /// </summary>
    protected override void OnDisplay()
    {
        Time.timeScale = 0.0F;
    }

    /// <summary>
    /// Restores normal speed; if this menu is closed by any other path, time stays frozen.
    /// </summary>
    protected override void OnClose()
    {
        Time.timeScale = 1.0F;
    }



    /// <summary>
    /// Resets every pause widget for the mission that GameData reports as starting, so values from
    /// an earlier run never carry over.
    /// </summary>
    private void OnStartGame()
    {
        string missionID = GameData.GetMissionID();

        int minReward = MissionData.GetMinExp(missionID);
        int maxReward = MissionData.GetMaxExp(missionID);
        int bound = maxReward - minReward;

        // Slider keeps its value inside the min and max range, so after the next two lines a
        // minimum of 100 leaves the bar showing 100, not 0.
        exp.value = 0.0F;
        exp.minValue = minReward;
        exp.maxValue = maxReward;

        expReward.text = "0";
        moneyReward.text = "0";
        vimersReward.text = "0";

        fuelReward.text = "0";
        // Fuel and chest rows stay hidden until their change events report a positive amount.
        fuelContainer.SetActive(false);

        chestContainer.SetActive(false);

        description.text = MissionData.GetDescription(missionID);

        // The loop runs over the threshold array and indexes skulls with it, so skulls needs at
        // least as many entries as the mission has thresholds.
        int[] skullExps = MissionData.GetSkullExp(missionID);

        for (int i = 0, length = skullExps.Length; i < length; i++)
        {
            SkullView skull = skulls[i];
            // This is the threshold's distance from min as a fraction of the max-min span: 400
            // with min 100 and max 600 gives 0.6. If min equals max this is a float division by
            // zero, which gives infinity or NaN instead of throwing.
            float skullExp = ((float)(skullExps[i] - minReward)) / ((float)bound);

            // The normalised 0 to 1 position goes to the skull view, and each skull starts
            // disabled until OnSkullChange enables it.
            skull.SetExp(skullExp);
            skull.SetIcon(disableSkull);
        }
    }

    private void OnExpChange()
    {
        int exp = ResourceData.GetExp();

        // The slider takes the raw experience, which fits the min and max range set in
        // OnStartGame.
        this.exp.value = exp;
        expReward.text = exp.ToString();
    }

    /// <summary>
    /// Lights the first N skulls, where N is the earned count, and dims the rest: with 2 earned and
    /// 3 views, views 0 and 1 are enabled and view 2 is disabled.
    /// </summary>
    private void OnSkullChange()
    {
        int skull = ResourceData.GetSkull();

        for (int i = 0, length = skulls.Length; i < length; i++)
        {
            SkullView skullView = skulls[i];
            Sprite icon = (i >= skull) ? disableSkull : enableSkull;

            skullView.SetIcon(icon);
        }
    }

    private void OnMoneyChange()
    {
        int money = ResourceData.GetMoney();

        moneyReward.text = money.ToString();
    }

    private void OnVimersChange()
    {
        int vimers = ResourceData.GetVimers();

        vimersReward.text = vimers.ToString();
    }

    private void OnFuelChange()
    {
        int fuel = ResourceData.GetFuel();

        fuelReward.text = fuel.ToString();
        // The fuel row shows only while the earned fuel is above zero; zero or a negative amount
        // hides it.
        fuelContainer.SetActive(fuel > 0);
    }

    private void OnChestChange()
    {
        int chest = ResourceData.GetChest();
        chestReward.text = chest.ToString();
        // The chest row follows the same rule, visible only for a positive chest count.
        chestContainer.SetActive(chest > 0);
    }
}
