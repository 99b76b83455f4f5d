/*
 * Shows the selected mission's title, description, fuel cost, objectives and boost icons, all read
 * from injected data services. After injection, PostConstruct creates the view lists and
 * subscribes to mission select, mission pass and boost purchase events. Each mission event
 * rebuilds every section by destroying the old views and instantiating new ones from prefabs, and
 * brings this menu forward only for missions flagged with a skull or a pass. Button handlers
 * forward to commands: reselect the location, start the mission or raise a fuel alert, and select
 * a boost.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionMenu : Menu
{
	[SerializeField, Header("Info")] private Text title;
	[SerializeField] private Text description;

	[SerializeField, Header("Objectives")] private ObjectiveView objectivePrefab;
	[SerializeField] private Transform objectiveContainer;
	private List<ObjectiveView> objectives;

	[SerializeField, Header("Fuel")] private Text fuel;
	[SerializeField] private GameObject fuelContainer;

	[SerializeField, Header("Boost")] private BoostView boostPrefab;
	[SerializeField] private Transform boostParent;
	[SerializeField] private GameObject boostContainer;
	private List<BoostView> boosts;

	[SerializeField, Header("CloseButton")] private GameObject closeButton;

	[Inject] public ILocationData LocationData { get; set; }
	[Inject] public IMissionData MissionData { get; set; }
	[Inject] public IBoostData BoostData { get; set; }
	[Inject] public IPlayerData PlayerData { get; set; }

	[Inject] public ILocationCommand LocationCommand { get; set; }
	[Inject] public IMissionCommand MissionCommand { get; set; }
	[Inject] public IBoostCommand BoostCommand { get; set; }

	[Inject] public IMissionListener MissionListener { get; set; }
	[Inject] public IBoostListener BoostListener { get; set; }

	public override MenuState State
	{
		get { return MenuState.Mission; }
	}

	public void DisplayMap()
	{
		string locationID = LocationData.GetLocationID();
		LocationCommand.Select(locationID);
	}

	/// <summary>
	/// Starts the mission only when CheckFuel passes for the current mission; otherwise it opens
	/// FuelAlert additively instead of starting.
	/// </summary>
	public void DisplayGame()
	{
		string missionID = MissionData.GetMissionID();
		bool canStart = MissionData.CheckFuel(missionID);
		if (canStart)
		{
			MissionCommand.Start();
		}
		else
		{
			DisplayAdditive(MenuState.FuelAlert);
		}
	}

	/// <summary>
	/// Load must run before Listen, because every handler reaches Remove methods that iterate the
	/// lists, which would be null without Load.
	/// </summary>
	[PostConstruct]
	public void PostConstruct()
	{
		Load();
		Listen();
	}

	protected override void OnDisplay()
	{
		base.OnDisplay();
		CheckLevel();
	}

	// Init

	private void Load()
	{
		boosts = new List<BoostView>();
		objectives = new List<ObjectiveView>();
	}

	private void Listen()
	{
		MissionListener.onSelect += OnSelectMission;
		MissionListener.onPass += OnPassMission;
		BoostListener.onBuy += OnBuyBooster;
	}

	// Info

	private void DisplayInfo()
	{
		string missionID = MissionData.GetMissionID();
		string titleName = MissionData.GetTitle(missionID);
		string descriptionName = MissionData.GetDescription(missionID);
		int limitAmount = MissionData.GetLimit(missionID);
		int fuelAmount = MissionData.GetFuel(missionID);
		// A fuel cost of 0 hides the fuel section instead of showing "0".
		bool hasFuel = fuelAmount > 0;
		title.text = titleName;
		// The description is a format string filled with the limit, so "Limit: {0}" with a limit
		// of 20 reads "Limit: 20".
		description.text = string.Format(descriptionName, limitAmount);
		fuel.text = fuelAmount.ToString();
		fuelContainer.SetActive(hasFuel);
	}

	// Objective

	private void RemoveObjective()
	{
		foreach (ObjectiveView objective in objectives)
		{
			// Destroy takes effect later in the frame, so the list is cleared separately to drop
			// the stale references at once.
			UnityEngine.Object.Destroy(objective.gameObject);
		}
		objectives.Clear();
	}

	private void CreateObjective()
	{
		string missionID = MissionData.GetMissionID();
		int count = MissionData.GetObjectiveCount(missionID);
		for (int i = 0; i < count; i++)
		{
			ObjectiveView objective = Instantiate(objectivePrefab);
			// Passing false keeps the prefab's local layout under the container rather than
			// preserving its world position.
			objective.transform.SetParent(objectiveContainer, false);
			Sprite icon = MissionData.GetObjectiveIcon(missionID, i);
			objective.SetIcon(icon);
			int target = MissionData.GetObjectiveTarget(missionID, i);
			objective.SetTarget(target);
			objectives.Add(objective);
		}
	}

	// Boost

	private void RemoveBoosts()
	{
		foreach (BoostView boost in boosts)
		{
			UnityEngine.Object.Destroy(boost.gameObject);
		}
		boosts.Clear();
	}

	private void CreateBoosts()
	{
		string missionID = MissionData.GetMissionID();
		List<string> ids = MissionData.GetBoostIDs(missionID);
		foreach (string id in ids)
		{
			Sprite icon = BoostData.GetIcon(id);
			bool owned = BoostData.CheckOwned(id);
			BoostView boost = Instantiate(boostPrefab);
			boost.transform.SetParent(boostParent, false);
			boost.SetIcon(icon);
			boost.SetOwned(owned);
			boost.SetID(id);
			// Clicking a view reports the id given by SetID, which is forwarded to BoostCommand.
			boost.SetCallback(SelectBoost);
			boosts.Add(boost);
		}
		// The boost section is hidden when the mission lists no boosts.
		boostContainer.SetActive(ids.Count > 0);
	}

	// Listener

	private void OnSelectMission()
	{
		DisplayInfo();
		RemoveObjective();
		CreateObjective();
		RemoveBoosts();
		CreateBoosts();
		string id = MissionData.GetMissionID();
		bool hasSkull = MissionData.CheckSkull(id);
		bool hasPass = MissionData.CheckPass(id);
		// Missions without a skull or pass flag still have their content rebuilt, but the menu is
		// not shown exclusively.
		if (hasSkull || hasPass)
		{
			DisplayExclusive(MenuState.Mission);
		}
	}

	private void OnPassMission()
	{
		DisplayInfo();
		RemoveObjective();
		CreateObjective();
		RemoveBoosts();
		CreateBoosts();
		string id = MissionData.GetMissionID();
		bool hasSkull = MissionData.CheckSkull(id);
		bool hasPass = MissionData.CheckPass(id);
		if (hasSkull || hasPass)
		{
			DisplayExclusive(MenuState.Mission);
		}
	}

	private void OnBuyBooster()
	{
		// A purchase can change owned state, so the views are rebuilt to refresh SetOwned.
		RemoveBoosts();
		CreateBoosts();
	}

	// Interface

	private void SelectBoost(string boostID)
	{
		BoostCommand.Select(boostID);
	}

	// Close

	private void CheckLevel()
	{
		// The close button appears only at player level 2 or higher.
		bool hasButton = PlayerData.GetLevel() > 1;
		closeButton.SetActive(hasButton);
	}
}
