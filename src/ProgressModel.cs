/*
 * Plain data for mission progress; the constructor makes sure tasks is never null.
 */
using System.Collections.Generic;

public class Task { public string item; public int progress; public int target; }

public class ProgressModel
{
    public string missionID;
    public List<Task> tasks;

    public ProgressModel()
    {
        tasks = new List<Task>();
    }
}
