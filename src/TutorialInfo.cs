/*
 * Holds one tutorial step: an id supplied by the caller, a mission and file name, and three
 * integer grids named interact, spawns and generate. All three loaders read nested JSON arrays the
 * same way. The outer array gives the row count and its first row gives the column count.
 */
using SimpleJSON;

public class TutorialInfo
{
    private readonly int id;
    private string mission;
    private string file;
    private int[,] interact;
    private int[,] spawns;
    private int[,] generate;

    /// <summary>
    /// The id comes from the caller, not from a JSON member.
    /// </summary>
    public TutorialInfo(JSONNode json, int id)
    {
        this.id = id;
        this.mission = json["mission"].Value;
        this.file = json["file"].Value;
        this.LoadInteract(json);
        this.LoadSpawns(json);
        this.LoadGenerate(json);
    }

    public int ID
    {
        get { return id; }
    }

    public string Mission
    {
        get { return mission; }
    }

    public string File
    {
        get { return file; }
    }

    public int[,] Interact
    {
        get { return interact; }
    }

    public int[,] Spawns
    {
        get { return spawns; }
    }

    public int[,] Generate
    {
        get { return generate; }
    }

    private void LoadInteract(JSONNode json)
    {
        // Example: [[1,0],[0,1],[1,1]] gives a 3x2 grid with interact[2,0] equal to 1. Entries
        // beyond the first row's width in longer rows are ignored.
        JSONArray array = json["interact"].AsArray;
        int rows = array.Count;
        int column = array[0].Count;
        this.interact = new int[rows,column];
        for (int i = 0; i < rows; i++)
        {
            JSONArray sub = array[i].AsArray;
            for (int j = 0; j < column; j++)
            {
                this.interact[i, j] = sub[j].AsInt;
            }
        }
    }

    private void LoadSpawns(JSONNode json)
    {
        // Same reading as LoadInteract, applied to the "spawns" member.
        JSONArray array = json["spawns"].AsArray;
        int rows = array.Count;
        int column = array[0].Count;
        this.spawns = new int[rows,column];
        for (int i = 0; i < rows; i++)
        {
            JSONArray sub = array[i].AsArray;
            for (int j = 0; j < column; j++)
            {
                this.spawns[i, j] = sub[j].AsInt;
            }
        }
    }

    private void LoadGenerate(JSONNode json)
    {
        // Same reading again, applied to the "generate" member.
        JSONArray array = json["generate"].AsArray;
        int rows = array.Count;
        int column = array[0].Count;
        this.generate = new int[rows,column];
        for (int i = 0; i < rows; i++)
        {
            JSONArray sub = array[i].AsArray;
            for (int j = 0; j < column; j++)
            {
                this.generate[i, j] = sub[j].AsInt;
            }
        }
    }
}
