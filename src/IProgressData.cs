/*
 * Task reads by int index, with GetTaskIndex mapping an item to its index, plus checks for
 * existence and completion.
 */
using UnityEngine;

public interface IProgressData
{
    int GetTaskCount();
    int GetTaskIndex(string item);
    int GetTaskTarget(int index);
    int GetTaskProgress(int index);
    string GetTaskItem(int index);
    Sprite GetTaskIcon(int index);
    bool CheckTaskExist(string item);
    bool CheckTaskComplete();
}
