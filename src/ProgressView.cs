/*
 * Shows one TaskView per progress task under a container, keyed by the task's item ID. On a
 * create-task event it destroys the current views and builds new ones from the task data by index.
 * On a progress event it updates the progress and target of the existing views, looking each one
 * up by item ID.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

public class ProgressView : View
{
    [SerializeField]
    private TaskView taskPrefab;

    [SerializeField]
    private Transform taskContainer;

    [Inject]
    public IProgressData TaskData { get; set; }

    [Inject]
    public IProgressListener TaskListener { get; set; }

    /// <summary>
    /// The only record of the views built here; RemoveTask destroys exactly what it holds.
    /// </summary>
    private Dictionary<string, TaskView> tasks;

    [PostConstruct]
    public void PostConstruct()
    {
        Load();

        Listen();
    }

    private void Load()
    {
        // Created in PostConstruct before Listen, so the handlers always find it.
        tasks = new Dictionary<string, TaskView>();
    }

    private void Listen()
    {
        TaskListener.onCreateTask += OnCreateTask;
        TaskListener.onProgressTask += OnProgressTask;
    }

    private void OnCreateTask()
    {
        RemoveTask();

        CreateTask();
    }

    private void OnProgressTask()
    {
        ProgressTask();
    }

    private void RemoveTask()
    {
        foreach (TaskView task in tasks.Values)
        {
            Destroy(task.gameObject);
        }

        // Cleared after destroying, so no destroyed views stay in the dictionary.
        tasks.Clear();
    }

    private void CreateTask()
    {
        var count = TaskData.GetTaskCount();

        for (var index = 0; index < count; index++)
        {
            TaskView task = Instantiate(taskPrefab) as TaskView;
            // With false, the prefab keeps its local layout instead of its world position.
            task.transform.SetParent(taskContainer, false);

            var progress = TaskData.GetTaskProgress(index);
            var target = TaskData.GetTaskTarget(index);
            var itemID = TaskData.GetTaskItem(index);
            var icon = TaskData.GetTaskIcon(index);

            // SetProgress runs while the new view's target is still 0, so completion is not
            // checked at creation. A later ProgressTask call, made after the target is set, can
            // trigger it.
            task.SetProgress(progress);
            task.SetTarget(target);
            task.SetIcon(icon);

            // Two tasks with the same item ID keep only the later view; the earlier one goes.
            TaskView earlier;
            if (tasks.TryGetValue(itemID, out earlier))
            {
                Destroy(earlier.gameObject);
            }
            tasks[itemID] = task;
        }
    }

    private void ProgressTask()
    {
        var count = TaskData.GetTaskCount();

        for (var index = 0; index < count; index++)
        {
            var progress = TaskData.GetTaskProgress(index);
            var target = TaskData.GetTaskTarget(index);
            var itemID = TaskData.GetTaskItem(index);

            // Each task's item ID must have a view from the last CreateTask; otherwise the indexer
            // throws KeyNotFoundException.
            var task = tasks[itemID];
            task.SetProgress(progress);
            task.SetTarget(target);
        }
    }
}
