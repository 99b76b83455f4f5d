/*
 * Opens the character help overlay on top of the current menus, once, the first time a menu
 * display is announced while the Character menu is current. It subscribes to display notifications
 * after injection, and its button handler closes it.
 */
using UnityEngine;
using Assets.Source.SaveController;

public class CharacterHelpMenu : Menu {

    private readonly SavedValue<bool> alreadyDisplayed = new SavedValue<bool>(false, "AlreadyDisplayer.CharacterHelpMenu");

    #region Dependencies

    [Inject]
    public IMenuListener MenuListener { get; set; }

    [Inject]
    public IMenuData MenuData { get; set; }

    public override MenuState State { get { return MenuState.CharacterHelp; } }

    #endregion

    #region Dispatcher

    public void CloseCharacterHelpMenu() {
        Close (MenuState.CharacterHelp);
    }

    #endregion

    #region Life Cycle

    [PostConstruct]
    public void Init() {
        Subscribe ();
    }

    #endregion

    #region Messages

    private void Subscribe() {
        MenuListener.onDisplay += OnMenuDisplay;
    }

    private void OnMenuDisplay() {
        // The flag is set before displaying, so later display notifications skip this branch.
        if (alreadyDisplayed.Value == false && MenuData.GetState () == MenuState.Character) {
            alreadyDisplayed.Value = true;
            DisplayAdditive (MenuState.CharacterHelp);
        }
    }

    #endregion
}
