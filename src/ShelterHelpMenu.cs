/*
 * Shows the shelter help overlay the first time the shelter menu appears. It watches every menu
 * display event and opens help only while the current state is Shelter. A saved flag stays set
 * afterwards, so help is shown once rather than on every visit.
 */
using Assets.Source;
using UnityEngine;

public class ShelterHelpMenu : Menu
{
    /// <summary>
    /// Persisted flag, stored under the given key and defaulting to false, that records whether
    /// help has been shown.
    /// </summary>
    private readonly Assets.Source.SaveController.SavedValue<bool> alreadyDisplayed = new Assets.Source.SaveController.SavedValue<bool>(false, "AlreadyDisplayer.ShelterHelpMenu");

    [Inject]
    public IMenuListener MenuListener { get; set; }

    [Inject]
    public IMenuData MenuData { get; set; }

    public override MenuState State
    {
        get { return MenuState.ShelterHelp; }
    }

    public void CloseShelterHelp()
    {
        Close(MenuState.ShelterHelp);
    }

    [PostConstruct]
    public void Init()
    {
        Subscribe();
    }

    private void Subscribe()
    {
        MenuListener.onDisplay += OnMenuDisplay;
    }

    /// <summary>
    /// The flag is set before DisplayAdditive, so a display event raised by opening the help menu
    /// cannot trigger it a second time.
    /// </summary>
    private void OnMenuDisplay()
    {
        if (!alreadyDisplayed.Value && MenuData.GetState() == MenuState.Shelter)
        {
            alreadyDisplayed.Value = true;
            DisplayAdditive(MenuState.ShelterHelp);
        }
    }
}
