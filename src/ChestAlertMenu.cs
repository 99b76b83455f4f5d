/*
 * Both actions close the chest alert and show the alert command's alert. DisplayTrailer then opens
 * the chest menu state additively.
 */
using strange.extensions.mediation.impl;

public class ChestAlertMenu : Menu
{
    [Inject] public IAlertCommand AlertCommand { get; set; }

    public override MenuState State { get { return MenuState.ChestAlert; } }

    public void DisplayTrailer()
    {
        Close(MenuState.ChestAlert);

        AlertCommand.DisplayAlert();

        DisplayAdditive(MenuState.Chest);
    }

    public void CloseChestAlert()
    {
        Close(MenuState.ChestAlert);

        AlertCommand.DisplayAlert();
    }
}
