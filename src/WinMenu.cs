/*
 * Win screen driven by game events. On start it lays skull markers along the mission's experience
 * range and sets the slider bounds. On finish, and only on a win, it fills the reward labels,
 * lights skulls up to the earned count and raises an alert. Buttons lead to the map, the shop, a
 * restart or the next mission by ID.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class WinMenu : Menu {
	#region Field
	[SerializeField] [Header ("Exp")] private Slider exp;

	[Header ("Skull")]
	[SerializeField] private SkullView[] skulls;
	[SerializeField] private Sprite enableSkull;
	[SerializeField] private Sprite disableSkull;

	[Header ("Exp Reward")]
	[SerializeField] private Text expReward;

	[Header ("Money Reward")]
	[SerializeField] private Text moneyReward;

	[Header ("Vimers Reward")]
	[SerializeField] private Text vimersReward;

	[Header ("Fuel Reward")]
	[SerializeField] private Text fuelReward;
	[SerializeField] private GameObject fuelContainer;

	[Header ("Chest Reward")]
	[SerializeField] private Text chestReward;
	[SerializeField] private GameObject chestContainer;
	#endregion

	#region Inject
	[Inject] public IResourceData ResourceData { get; set; }
	[Inject] public IMissionData MissionData { get; set; }
	[Inject] public IGameData GameData { get; set; }

	[Inject] public ILocationCommand LocationCommand { get; set; }
	[Inject] public IMissionCommand MissionCommand { get; set; }
	[Inject] public IAlertCommand AlertCommand { get; set; }

	[Inject] public IGameListener GameListener { get; set; }
	#endregion

	#region MenuState
	public override MenuState State {
		get { return MenuState.Win; }
	}
	#endregion

	#region Button
	public void DisplayMap() {
		// Selects the location that owns the mission MissionData reports as current.
		string missionID = MissionData.GetMissionID ();
		string locationID = MissionData.GetLocationID (missionID);

		LocationCommand.Select (locationID);
	}

	public void DisplayShop() {
		DisplayAdditive (MenuState.Shop);
	}

	public void RestartMission() {
		string missionID = MissionData.GetMissionID ();
		MissionCommand.Select (missionID);
	}

	public void NextMission() {
		string missionID = MissionData.GetMissionID ();
		var missions = MissionData.GetMissionIDs ();

		// IndexOf gives -1 for an unknown ID, which makes nextIndex 0 and selects the first
		// mission.
		int nextIndex = missions.IndexOf (missionID) + 1;

		// On the last mission nextIndex equals Count, and nothing is selected.
		if (nextIndex < missions.Count) {
			missionID = missions [nextIndex];
			MissionCommand.Select (missionID);
		}
	}
	#endregion

	#region MonoBehaviour
	[PostConstruct]
	public void PostConstruct() {
		Listen ();
	}
	#endregion

	#region Listen
	private void Listen () {
		GameListener.onStart += OnStartGame;
		GameListener.onFinish += OnFinishGame;
	}

	private void OnStartGame() {
		string missionID = GameData.GetMissionID ();
		int minExp = MissionData.GetMinExp (missionID);
		int maxExp = MissionData.GetMaxExp (missionID);
		// If maxExp equals minExp this is 0, and the float division below gives Infinity or NaN.
		int rangeExp = maxExp - minExp;
		int[] skullExps = MissionData.GetSkullExp (missionID);

		for (int index = 0, length = skullExps.Length; index < length; index++) {
			int skullExp = skullExps [index];
			// Skull exp is placed along the range from minExp; e.g. min 100, max 300, skull 150
			// gives 0.25.
			float value = (float)(skullExp - minExp) / (float)rangeExp;

			// skulls must have at least as many entries as skullExps, or this indexing throws.
			skulls [index].SetExp (value);
		}

		// The exp.value set later in DisplayInfo is read against these mission bounds.
		exp.minValue = minExp;
		exp.maxValue = maxExp;
	}

	private void OnFinishGame() {
		bool isWin = GameData.CheckWin ();
		
		// On a loss nothing is refreshed.
		if (isWin) {
			DisplayInfo ();
			DisplaySkull ();
			DisplayAlert ();
		}
	}
	#endregion

	#region Display
	private void DisplayInfo() {
		int sumExp = ResourceData.GetExp ();
		int sumMoney = ResourceData.GetMoney ();
		int sumVimers = ResourceData.GetVimers ();
		int sumFuel = ResourceData.GetFuel ();
		int sumChest = ResourceData.GetChest ();

		exp.value = sumExp;
		expReward.text = sumExp.ToString ();
		moneyReward.text = sumMoney.ToString ();
		vimersReward.text = sumVimers.ToString ();
		fuelReward.text = sumFuel.ToString ();
		// The fuel and chest rows appear only for a positive reward.
		fuelContainer.SetActive (sumFuel > 0);
		chestReward.text = sumChest.ToString ();
		chestContainer.SetActive (sumChest > 0);
	}

	private void DisplaySkull() {
		int sumSkull = ResourceData.GetSkull ();

		for (int index = 0, length = skulls.Length; index < length; index++) {
			SkullView skull = skulls [index];
			// Skulls below sumSkull are lit; for example, 2 skulls earned out of 3 lights indexes
			// 0 and 1.
			Sprite icon = index >= sumSkull ? disableSkull : enableSkull;

			skull.SetIcon (icon);
		}
	}

	private void DisplayAlert () {
		AlertCommand.DisplayAlert ();
	}
	#endregion
}
