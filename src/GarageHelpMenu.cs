/*
 * Shows the garage help overlay at most once per save. Each menu display event checks a persisted
 * flag and the current menu state; the first time the garage is showing, it sets the flag and
 * opens the help on top.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Source.SaveController;

public class GarageHelpMenu : Menu
{
    /// <summary>
    /// The flag is persisted under this key, so once it is set the help does not come back in later
    /// sessions.
    /// </summary>
    private readonly SavedValue<bool> alreadyDisplayed = new SavedValue<bool>(false, "AlreadyDisplayer.GarageHelpMenu");

    [Inject]
    public IMenuListener MenuListener { get; set; }

    [Inject]
    public IMenuData MenuData { get; set; }

    public override MenuState State { get { return MenuState.GarageHelp; } }

    public void CloseGarageHelp()
    {
        Close(MenuState.GarageHelp);
    }

    [PostConstruct]
    public void Init()
    {
        Subscribe();
    }

    void Subscribe()
    {
        MenuListener.onDisplay += OnMenuDisplay;
    }

    void OnMenuDisplay()
    {
        // Both conditions must hold, so displays of other menus leave the flag unset and the help
        // still pending.
        if (!alreadyDisplayed.Value && MenuData.GetState() == MenuState.Garage)
        {
            alreadyDisplayed.Value = true;
            DisplayAdditive(MenuState.GarageHelp);
        }
    }
}
