using System;
using System.IO;
using System.Linq;

/// <summary>
/// One run of the game as the host starts it: its own PlayerPrefs file, the config server stand-in
/// beside it, the scene built by the host and driven by the host's commands.
/// </summary>
public sealed class GameRun : IDisposable {
  private readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
  private readonly ConfigServer server;

  public GameRun(string serverData = null) {
    Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
    server = ConfigServer.StartLocal(serverData ?? Path.Combine(AppContext.BaseDirectory, "Resources", "Config"));
    Start();
  }

  public StringWriter Log { get; private set; }

  /// <summary>The config server stand-in stops answering, as for a player without network.</summary>
  public void StopServer() {
    server.Stop();
  }

  public Scene Scene { get; private set; }

  /// <summary>A new player's first mission, started from the Mission screen on a repeatable board.</summary>
  public static GameRun InFirstMission() {
    UnityEngine.Random.InitState(7);
    GameRun game = new GameRun();
    game.Run("tap MainMenu.DisplayShelter", "tap MissionMenu.DisplayGame", "wait 1");
    return game;
  }

  /// <summary>A new start of the game on the same saved data, past the splash screen.</summary>
  public void Start() {
    Log = new StringWriter();
    Scene = new Scene(Log);
    Scene.Wait(Scene.SplashDelay + 0.5f);
  }

  /// <summary>Runs frames, letting real time pass, until the config download has ended.</summary>
  public void WaitForDownload() {
    for (int i = 0; i < 100 && UnityEngine.GameObject.Find("RemoteDataProviderRoutine") != null; ++i) {
      System.Threading.Thread.Sleep(20);
      Run("wait 0.1");
    }
  }

  public void Run(params string[] commands) {
    foreach (string command in commands) {
      Scene.Run(command);
    }
  }

  public T Get<T>() {
    return Scene.Get<T>();
  }

  /// <summary>Closes the top screen through its own Close button.</summary>
  public void CloseTop() {
    MenuState top = Scene.Screens.Last();
    Menu menu = UnityEngine.Engine.ActiveBehaviours().OfType<Menu>().First(m => m.State == top);
    Run("tap " + menu.GetType().Name + "." + menu.GetType().GetMethods().First(m => m.Name.StartsWith("Close")).Name);
  }

  /// <summary>The value that `show` prints for the path, or null.</summary>
  public string Value(string path) {
    return Scene.Values().Where(l => l.StartsWith(path + ": ")).Select(l => l.Substring(path.Length + 2)).FirstOrDefault();
  }

  /// <summary>Flicks the scroll list of the screen one page on (or back, with -1), as a drag does.</summary>
  public void Flick<TMenu>(int pages = 1) where TMenu : Menu {
    UnityEngine.Engine.ActiveBehaviours().OfType<TMenu>().First().GetComponentsInChildren<UIScrollCenter>()[0]
      .OnEndDrag(new UnityEngine.EventSystems.PointerEventData { delta = new UnityEngine.Vector2(-1000 * pages, 0) });
    Run("wait 0.5");
  }

  /// <summary>The board as `show` prints it: item ids by row, then column.</summary>
  public int[][] Board() {
    int start = Log.ToString().Length;
    Run("show");
    return Log.ToString().Substring(start).Split('\n').Where(l => l.StartsWith("[ "))
      .Select(l => l.Trim('[', ']', ' ', '\r').Split(", ").Select(int.Parse).ToArray()).ToArray();
  }

  /// <summary>
  /// A swipe right or down whose swap makes (or, with matching false, makes no) line of three,
  /// the lowest first, as a player brings a key down: a line under the key (107) comes first.
  /// </summary>
  public static string FindSwap(int[][] board, bool matching) {
    int keyY = Array.FindIndex(board, r => r.Contains(107));
    int keyX = keyY < 0 ? -1 : Array.IndexOf(board[keyY], 107);
    string found = null;
    for (int y = board.Length - 1; y >= 0; --y) {
      for (int x = 0; x < board[y].Length; ++x) {
        foreach ((int dx, int dy, string name) in new[] { (1, 0, "right"), (0, 1, "down") }) {
          if (y + dy >= board.Length || x + dx >= board[y].Length) {
            continue;
          }
          int[][] swapped = board.Select(r => r.ToArray()).ToArray();
          (swapped[y][x], swapped[y + dy][x + dx]) = (swapped[y + dy][x + dx], swapped[y][x]);
          var lines = Lines(swapped).ToList();
          if (lines.Any() == matching) {
            string swipe = "swipe " + x + " " + y + " " + name;
            if (!matching || keyX < 0 || lines.Any(c => c.x == keyX && c.y > keyY)) {
              return swipe;
            }
            found = found ?? swipe;
          }
        }
      }
    }
    return found;
  }

  private static System.Collections.Generic.IEnumerable<(int x, int y)> Lines(int[][] board) {
    for (int y = 0; y < board.Length; ++y) {
      for (int x = 0; x < board[y].Length; ++x) {
        int id = board[y][x];
        if (x + 2 < board[y].Length && board[y][x + 1] == id && board[y][x + 2] == id) {
          yield return (x, y); yield return (x + 1, y); yield return (x + 2, y);
        }
        if (y + 2 < board.Length && board[y + 1][x] == id && board[y + 2][x] == id) {
          yield return (x, y); yield return (x, y + 1); yield return (x, y + 2);
        }
      }
    }
  }

  /// <summary>
  /// Swipes, then runs frames until the board and the fight have played every step and the board
  /// takes input again, or a screen comes over the game.
  /// </summary>
  public void Swipe(string swipe) {
    Run(swipe);
    for (int i = 0; i < 600 && Scene.Screens.Last() == MenuState.Game
      && (Get<IFieldData>().HasAction() || Get<ICombatData>().HasAction() || Blocked); ++i) {
      Run("wait 0.1");
    }
  }

  /// <summary>Whether the board's blocker is on, so that it takes no swipe.</summary>
  public bool Blocked => UnityEngine.GameObject.Find("Blocker") != null;

  /// <summary>Plays matching swaps until the game is over or the moves run out.</summary>
  public void PlayToTheEnd() {
    for (int moves = 0; moves < 40 && !Get<IGameData>().CheckOver(); ++moves) {
      Swipe(FindSwap(Board(), true));
    }
    Run("wait 1");
  }

  public void Dispose() {
    WaitForDownload();
    server.Stop();
    File.Delete(prefs);
  }
}
