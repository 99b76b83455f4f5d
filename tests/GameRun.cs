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
  public Scene Scene { get; private set; }

  /// <summary>A new start of the game on the same saved data, past the splash screen.</summary>
  public void Start() {
    Log = new StringWriter();
    Scene = new Scene(Log);
    Scene.Wait(Scene.SplashDelay + 0.5f);
  }

  public void Run(params string[] commands) {
    foreach (string command in commands) {
      Scene.Run(command);
    }
  }

  public T Get<T>() {
    return Scene.Get<T>();
  }

  /// <summary>The value that `show` prints for the path, or null.</summary>
  public string Value(string path) {
    return Scene.Values().Where(l => l.StartsWith(path + ": ")).Select(l => l.Substring(path.Length + 2)).FirstOrDefault();
  }

  /// <summary>Swipes cells until one swap matches (the moves count down); false when none does.</summary>
  public bool PlayMove() {
    ILimitData limit = Get<ILimitData>();
    IFieldData field = Get<IFieldData>();
    for (int y = 0; y < field.GetHeight(); ++y) {
      for (int x = 0; x < field.GetWidth(); ++x) {
        foreach (string direction in new[] { "right", "down" }) {
          if (x == field.GetWidth() - 1 && direction == "right" || y == field.GetHeight() - 1 && direction == "down") {
            continue;
          }
          int before = limit.GetLimit();
          Run("swipe " + x + " " + y + " " + direction, "wait 0.2");
          if (limit.GetLimit() != before) {
            return true;
          }
        }
      }
    }
    return false;
  }

  public void Dispose() {
    server.Stop();
    File.Delete(prefs);
  }
}
