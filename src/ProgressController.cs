/*
 * Tracks progress on the current mission's item-collection tasks. PostConstruct creates an empty
 * model and subscribes to game start and item collection. Game start rebuilds the task list from
 * the mission config. Each item event overwrites every task's progress with the collected count
 * from resource data, then raises onProgressTask. Progress is held in memory only and is never
 * saved.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.injector;

public class ProgressController : IProgressData, IProgressCommand, IProgressListener
{
    #region Data
    [Inject] public IConfigData ConfigData { get; set; }
    [Inject] public ISpriteData SpriteData { get; set; }
    [Inject] public IGameData GameData { get; set; }
    [Inject] public IResourceData ResourceData { get; set; }

    public int GetTaskCount() { return progressModel.tasks.Count; }
    /// <summary>
    /// Returns 0 both for a missing item and for the first task, so callers need CheckTaskExist to
    /// tell these cases apart.
    /// </summary>
    public int GetTaskIndex(string item) { bool exist = CheckTaskExist(item); if (exist) { return progressModel.tasks.FindIndex(task => { return task.item == item; }); } else { return 0; } }

    public int GetTaskProgress(int index) { return progressModel.tasks[index].progress; }
    public int GetTaskTarget(int index) { return progressModel.tasks[index].target; }
    public string GetTaskItem(int index) { return progressModel.tasks[index].item; }
    /// <summary>
    /// The icon comes from the mission config, matched by item name, so it needs a TaskInfo with
    /// that item in the current mission.
    /// </summary>
    public Sprite GetTaskIcon(int index) { string missionID = progressModel.missionID; MissionInfo missionInfo = ConfigData.GetMission(missionID); string item = GetTaskItem(index); TaskInfo task = System.Array.Find(missionInfo.Tasks, info => info.Item == item); return SpriteData[task.Icon]; }

    /// <summary>
    /// Returns true when the list is empty, and also when progress exceeds target.
    /// </summary>
    public bool CheckTaskComplete() { foreach (Task task in progressModel.tasks) { if (task.progress < task.target) { return false; } } return true; }
    public bool CheckTaskExist(string item) { return progressModel.tasks.Exists(task => { return task.item == item; }); }
    #endregion Data

    #region Command
    /// <summary>
    /// AddTask raises onAddTask, while RemoveTask raises no event; onRemoveTask is not raised in
    /// this class.
    /// </summary>
    public void AddTask(string item, int target) { Task task = new Task(); task.item = item; task.target = target; progressModel.tasks.Add(task); onAddTask(); }
    public void RemoveTask(string item) { progressModel.tasks.RemoveAll(task => { return task.item == item; }); }
    #endregion Command

    #region Listener
    [Inject] public IGameListener GameListener { get; set; }
    [Inject] public IResourceListener ResourceListener { get; set; }

    public event GameDelegate onCreateTask = delegate { };
    public event GameDelegate onAddTask = delegate { };
    public event GameDelegate onRemoveTask = delegate { };
    public event GameDelegate onProgressTask = delegate { };
    #endregion Listener

    #region Main
    private ProgressModel progressModel;
    #endregion Main

    #region LifeCilce
    [PostConstruct]
    public void PostConstruct()
    {
        // Load must run before Listen so the model exists before any handler fires.
        Load(); Listen();
    }

    private void Load()
    {
        progressModel = new ProgressModel();
    }

    private void Listen()
    {
        GameListener.onStart += OnStartGame;
        ResourceListener.onItem += OnItemCollect;
    }

    private void OnStartGame()
    {
        CreateTask();
    }

    private void OnItemCollect()
    {
        ProgressTask();
    }

    private void CreateTask()
    {
        // The mission ID is read from GameData when the game starts.
        string missionID = GameData.GetMissionID(); MissionInfo missionInfo = ConfigData.GetMission(missionID); TaskInfo[] missionTasks = missionInfo.Tasks;
        List<Task> tasks = new List<Task>();
        foreach (TaskInfo task in missionTasks)
        {
            Task _task = new Task();
            _task.item = task.Item;
            _task.target = task.Count;
            tasks.Add(_task);
        }

        // This replaces the whole list, discarding tasks added through AddTask and any earlier
        // progress.
        progressModel.missionID = missionID;
        progressModel.tasks = tasks;

        onCreateTask();
    }

    private void ProgressTask()
    {
        foreach (Task task in progressModel.tasks)
        {
            // Progress is set rather than added: it is the absolute count held by ResourceData, so
            // it can exceed target.
            string item = task.item; int count = ResourceData.GetItem(item);
            task.progress = count;
        }

        onProgressTask();
    }
    #endregion LifeCilce
}
