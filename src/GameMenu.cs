/*
 * Game-screen menu that reacts to game, location and tutorial events. When a game finishes it
 * shows the win or lose screen, and on exit it selects the current location again. When a location
 * is selected it sets that location's background. It keeps one tutorial overlay, created from the
 * tutorial data's view when a tutorial begins and destroyed when one begins again or completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenu : Menu
{
  [Header("Background")]
  [SerializeField]
  private Image background;

  [Header("Tutorial")]
  [SerializeField]
  private Transform tutorialContainer;
  
  /// <summary>
  /// The live tutorial overlay instance, created by CreateTutorial under tutorialContainer.
  /// </summary>
  private TutorialView tutorial;

  [Inject]
  public IGameData GameData { get; set; }
  [Inject]
  public ITutorialData TutorialData { get; set; }
  [Inject]
  public ILocationData LocationData { get; set; }
  [Inject]
  public IGameListener GameListener { get; set; }
  [Inject]
  public ITutorialListener TutorialListener { get; set; }
  [Inject]
  public ILocationListener LocationListener { get; set; }
  [Inject]
  public ILocationCommand LocationCommand { get; set; }

  // state
  public override MenuState State
  {
    get
    {
      return MenuState.Game;
    }
  }

  public void DisplayPause()
  {
    // Additive, so the game menu stays shown under the pause screen.
    DisplayAdditive(MenuState.Pause);
  }

  [PostConstruct]
  public void PostConstruct()
  {
    Listen();
  }

  public void Listen()
  {
    GameListener.onStart += OnStartGame;
    GameListener.onFinish += OnFinishGame;
    GameListener.onExit += OnExitGame;
    LocationListener.onSelect += OnSelectLocation;
    TutorialListener.onBegin += OnBeginTutorial;
    TutorialListener.onComplete += OnCompleteTutorial;
  }

  public void OnStartGame()
  {
  }

  public void OnFinishGame()
  {
    // The win and lose checks are independent; if both report true, Lose is displayed after Win.
    bool win = GameData.CheckWin();

    if (win)
    {
      DisplayExclusive(MenuState.Win);
    }

    bool lose = GameData.CheckLose();

    if (lose)
    {
      DisplayExclusive(MenuState.Lose);
    }
  }

  /// <summary>
  /// A board that cannot be shuffled ends the game with no result; the player goes back to the
  /// location's map.
  /// </summary>
  public void OnExitGame()
  {
    LocationCommand.Select(LocationData.GetLocationID());
  }

  public void OnSelectLocation()
  {
    string locationID = LocationData.GetLocationID();
    background.sprite = LocationData.GetBackground(locationID);
  }

  public void OnBeginTutorial()
  {
    // Any earlier overlay is destroyed first, so at most one tutorial instance exists.
    DisposeTutorial();
    CreateTutorial();
  }

  private void OnCompleteTutorial()
  {
    DisposeTutorial();
  }

  private void CreateTutorial()
  {
    // Nothing is created when the data reports no tutorial; an earlier overlay has already been
    // disposed.
    bool hasTutorial = TutorialData.HasTutorial();

    if (hasTutorial)
    {
      int tutorialID = TutorialData.GetTutorialID();
      TutorialView original = TutorialData.GetTutorialView(tutorialID);
      tutorial = Instantiate(original);
      // Parented with its local layout values kept, so it keeps the prefab's placement inside the
      // container.
      tutorial.transform.SetParent(tutorialContainer, false);
    }
  }

  private void DisposeTutorial()
  {
    if (tutorial != null)
    {
      Destroy(tutorial.gameObject);
    }
  }
}
