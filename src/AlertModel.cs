/*
 * Serializable state for the alert queue, stored newest first, plus the shop and garage flags.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AlertModel
{
    public LinkedList<MenuState> alerts;
    public bool shopAlert;
    public bool garageAlert;

    public AlertModel()
    {
        alerts = new LinkedList<MenuState>();
    }
}
