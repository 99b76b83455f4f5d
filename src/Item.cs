/// <summary>
/// Describes one board item whose behaviour flags all come from its type string by exact,
/// case-sensitive comparison, so an unrecognised type makes every flag false. Each new item takes
/// the next value of a shared static counter as its instance ID, so the first item after start or
/// after ClearCounter gets 1, the next 2, and so on.
/// </summary>
public class Item
{
    public int id;
    public int instanceID;
    public string type;
    public string action;
    /// <summary>
    /// Shared by all instances and incremented before use, so 0 is never given out as an instance
    /// ID.
    /// </summary>
    private static int count = 0;

    public Item(int id, string type)
    {
        this.id = id;
        this.type = type;
        this.action = string.Empty;
        this.instanceID = ++Item.count;
    }

    public bool CanSwap
    {
        get { return this.type == "Default" || this.type == "Item"; }
    }

    public bool CanMatch
    {
        get { return this.type == "Default"; }
    }

    public bool CanCompressUp
    {
        get { return this.type == "Empty"; }
    }

    public bool CanCompressDown
    {
        get { return this.type == "Default" || this.type == "Item" || this.type == "Bonus"; }
    }

    public bool CanSpawn
    {
        get { return this.type == "Empty"; }
    }

    public bool CanPass
    {
        get { return this.type == "Item"; }
    }

    public bool CanBonus
    {
        get { return this.type == "Bonus"; }
    }

    public bool CanFire
    {
        get { return this.type == "Default" || this.type == "Empty"; }
    }

    public bool CanShuffle
    {
        get { return this.type == "Default"; }
    }

    public bool CanTip
    {
        get { return this.type == "Default" || this.type == "Item" || this.type == "Bomb"; }
    }

    public bool CanExplode
    {
        get { return this.type == "Default" || this.type == "Obstacle" || this.type == "Fire"; }
    }

    public bool CanDestruct
    {
        get { return this.type == "Obstacle" || this.type == "Fire"; }
    }

    public bool CanCreate
    {
        get { return this.type == "Empty"; }
    }

    public bool CanRemove
    {
        get { return this.type == "Default"; }
    }

    public bool CanReward
    {
        get { return this.type == "Default"; }
    }

    public bool CanSpecial
    {
        get { return this.type == "Default" || this.type == "Empty"; }
    }

    /// <summary>
    /// After a reset, IDs restart at 1 and can repeat IDs still held by items created earlier.
    /// </summary>
    public static void ClearCounter()
    {
        Item.count = 0;
    }
}
