/// <summary>
/// Plain holder for the player's current health and durability values.
/// </summary>
public class Player {

    public int health;
    public int durability;
}
