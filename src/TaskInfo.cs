/*
 * Reads a task definition from JSON: the item name, the required count as an int and an icon name,
 * all fixed after construction.
 */
using SimpleJSON;

public class TaskInfo
{
    private string item;
    private int count;
    private string icon;

    public TaskInfo(JSONNode json)
    {
        this.item = json["item"].Value;
        this.count = json["count"].AsInt;
        this.icon = json["icon"].Value;
    }

    public string Item
    {
        get { return item; }
    }

    public int Count
    {
        get { return count; }
    }

    public string Icon
    {
        get { return icon; }
    }
}
