/*
 * Groups three item registries read from one event's JSON object, under give, give_mult and
 * give_turn. UnitInfo builds one instance per named event.
 */
using SimpleJSON;

public class UnitEvent
{  
    private ItemRegistry give;
    private ItemRegistry giveMult;
    private ItemRegistry giveTurn;

    public UnitEvent(JSONNode json)
    {
        LoadGive(json);
        LoadGiveMult(json);
        LoadGiveTurn(json);
    }

    public ItemRegistry Give
    {
        get { return give; }
    }

    public ItemRegistry GiveMult
    {
        get { return giveMult; }
    }

    public ItemRegistry GiveTurn
    {
        get { return giveTurn; }
    }

    private void LoadGive(JSONNode json)
    {
        // Each loader passes the node found under its key to ItemRegistry, and a registry is built
        // even when the key is absent.
        JSONNode give = json["give"];
        this.give = new ItemRegistry(give);
    }

    private void LoadGiveMult(JSONNode json)
    {
        JSONNode giveMult = json["give_mult"];
        this.giveMult = new ItemRegistry(giveMult);
    }

    private void LoadGiveTurn(JSONNode json)
    {
        JSONNode giveTurn = json["give_turn"];
        this.giveTurn = new ItemRegistry(giveTurn);
    }
}
