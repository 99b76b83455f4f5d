// The Unity player's part: starts the config server stand-in, builds the scene, then reads one
// command a line from standard input (see README).
using System;
using System.IO;

public static class Program {
  public static void Main(string[] args) {
    ConfigServer server = ConfigServer.StartLocal(Path.Combine(AppContext.BaseDirectory, "Resources", "Config"));
    Scene scene = new Scene(Console.Out);
    scene.Frame();
    string line;
    while ((line = Console.ReadLine()) != null && scene.Run(line)) {
    }
    server.Stop();
  }
}
