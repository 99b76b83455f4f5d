/*
 * Runs tutorial steps inside missions. On each mission start it queues the configured tutorial IDs
 * for that mission. Tutorial starts the front step by sending its interact, generate and spawn
 * grids to the field command and raising onBegin. Complete removes the front step and raises
 * onComplete; the caller then calls Tutorial again, as TutorialView does. When the queue is empty,
 * Tutorial records the mission as done, and HasTutorial then returns false for it, so its steps do
 * not start again. Views are loaded from Resources once at construction.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : ITutorialData, ITutorialCommand, ITutorialListener
{
	
	/// <summary>
	/// Save slot key for the model.
	/// </summary>
	private const  string TutorialModel = "TutorialModel";
	private TutorialModel tutorialModel;
    private TutorialRegistry tutorialRegistry;

    [Inject]
    public IConfigData ConfigData { get; set; }

    [Inject]
	public IMissionData MissionData { get; set; }

    [Inject]
    public ISaveCommand SaveCommand { get; set; }

	[Inject]
	public IFieldCommand FieldCommand { get; set; }

    [Inject]
    public IMissionListener MissionListener { get; set; }
	
    public event GameDelegate onBegin = delegate() { };
    public event GameDelegate onComplete = delegate() { };

    public TutorialView GetTutorialView(int tutorialID)
    {
        // The dictionary indexer throws KeyNotFoundException for an ID that was not in the config
        // when the registry was built.
        return tutorialRegistry.tutorials[tutorialID];
    }


    public string GetMission(int tutorialID)
    {
        var tutorialInfo = ConfigData.GetTutorial(tutorialID);
        return tutorialInfo.Mission;
    }

    public int[,] GetInteract(int tutorialID)
    {
        var tutorialInfo = ConfigData.GetTutorial(tutorialID);
        return tutorialInfo.Interact;
    }

	public int[,] GetSpawns (int tutorialID)
	{
		var tutorialInfo = ConfigData.GetTutorial (tutorialID);
		return tutorialInfo.Spawns;
	}

	public int[,] GetGenerate (int tutorialID)
	{
		var tutorialInfo = ConfigData.GetTutorial (tutorialID);
		return tutorialInfo.Generate;
	}

	public int GetTutorialID ()
	{
		return tutorialModel.tutorialID;
	}

    /// <summary>
    /// Keeps config order, so steps run in the order the config lists them.
    /// </summary>
    public List<int> GetTutorialIDs(string missionID)
    {
        var result = new List<int>();
        var allTutorials = ConfigData.GetTutorials();

        foreach(var tutorialInfo in allTutorials)
        {
            if(missionID == tutorialInfo.Mission)
            {
                var tutorialID = tutorialInfo.ID;
                result.Add(tutorialID);
            }
        }

        return result;
    }

    public bool HasTutorial()
    {
        string missionID = MissionData.GetMissionID();

        var contains = tutorialModel.missionIDs.Contains(missionID);
        var more = tutorialModel.tutorial.Count > 0;

        // A mission already recorded as done gives false even if steps are still queued.
        return contains ? false : more;
    }

    public bool ContainsTutorial()
    {
        return tutorialModel.tutorial.Count > 0;
    }

    /// <summary>
    /// Checks the config, unlike the overload with no argument, which checks the current queue.
    /// </summary>
    public bool ContainsTutorial(string missionID)
    {
        var tutorials = ConfigData.GetTutorials();

        foreach (var tutorial in tutorials)
        if (missionID == tutorial.Mission)
        {
            return true;
        }

        return false;
    }

    public void Tutorial()
    {
        bool hasTutorial = HasTutorial();

        if (hasTutorial)
        {
            // Peek leaves the step in the queue; only Complete removes it, so calling Tutorial
            // twice restarts the same step.
            int key = tutorialModel.tutorial.Peek();

            int[,] interact = GetInteract(key);
            int[,] generate = GetGenerate(key);
            int[,] spawn = GetSpawns(key);

            tutorialModel.tutorialID = key;

            FieldCommand.SetInteract(interact);
            FieldCommand.SetGenerate(generate);
            FieldCommand.SetSpawns(spawn);
            onBegin ();
        } else {
            // Reached when the queue is empty or the mission is already done; the mission ID is
            // added and saved only once.
            string missionID = MissionData.GetMissionID();

            if(!tutorialModel.missionIDs.Contains(missionID))
            {
                tutorialModel.missionIDs.Add(missionID);
                Save();
            }
        }
    }

    public void Complete()
    {
        bool hasTutorial = HasTutorial();

        if (hasTutorial)
        {
            // HasTutorial returned true, so the queue is not empty and Dequeue cannot throw here.
            tutorialModel.tutorial.Dequeue();
            onComplete();
        }
    }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    private void Load()
    {

        LoadTutorial ();
        LoadRegistry ();
    }

	private void LoadTutorial()
	{
        bool hasLoaded = SaveCommand.Load<TutorialModel>(TutorialModel, out tutorialModel);

        if (!hasLoaded)
        {
            tutorialModel = new TutorialModel();
            Save();
        }
	}

	private void LoadRegistry()
	{
        tutorialRegistry = new TutorialRegistry();

        var tutorials = ConfigData.GetTutorials();
        
        foreach (var tutorialInfo in tutorials)
        {
            int tutorialID = tutorialInfo.ID;
            string tutorialFile = tutorialInfo.File;
            // Resources.Load returns null when no TutorialView is found at that path, and the null
            // is stored as is.
            var tutorialView =  Resources.Load<TutorialView>(tutorialFile);
            tutorialRegistry.tutorials[tutorialID] = tutorialView;
        }
	}

	private void Save()
	{
		SaveCommand.Save(TutorialModel, tutorialModel);
	}

    private void Listen()
    {
        MissionListener.onStart += OnStartMission;
    }

    private void OnStartMission()
    {
        Create();
    }

    /// <summary>
    /// Clears steps left from a previous mission before queueing this one's, then tries to start
    /// the first. A mission with no configured steps is marked done at once.
    /// </summary>
    private void Create()
    {
        string missionID = MissionData.GetMissionID();
        List<int> tutorialIDs = GetTutorialIDs(missionID);
        tutorialModel.tutorial.Clear();

        foreach (var tutorialID in tutorialIDs)
            tutorialModel.tutorial.Enqueue(tutorialID);

        Tutorial();
    }

}
