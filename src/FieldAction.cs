/*
 * Bundles a field state and a force flag with an ordered list of item actions. Callers fill the
 * list through either AddItem overload and read it back through the Actions property.
 */
using System.Collections.Generic;

public class FieldAction
{
    private FieldState state;
    private bool force;
    private List<ItemAction> actions;

    public FieldAction(FieldState state, bool force)
    {
        this.state = state;
        this.force = force;
        this.actions = new List<ItemAction>();
    }

    public FieldState State
    {
        get { return this.state; }
    }

    public bool Force
    {
        get { return this.force; }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so callers can add or remove actions directly
    /// without going through AddItem.
    /// </summary>
    public List<ItemAction> Actions
    {
        get { return this.actions; }
    }

    public void AddItem(int instanceID, int itemID, Position position)
    {
        ItemAction action = new ItemAction(instanceID, itemID, position);
        this.actions.Add(action);
    }

    public void AddItem(int instanceID, int itemID, Position position, EventInfo action)
    {
        ItemAction act = new ItemAction(instanceID, itemID, position, action);
        this.actions.Add(act);
    }
}
