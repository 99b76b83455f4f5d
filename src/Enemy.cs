/// <summary>
/// Mutable enemy state: a fixed ID plus public health, durability, delay and last damage.
/// </summary>
public class Enemy {

    private string id;
    public int health;
    public int durability;
    public int delay;
    public int lastDamage;

    public Enemy(string enemyID) {
        id = enemyID;
    }

    public string ID {
        get { return id; }
    }
}
