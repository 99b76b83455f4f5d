// The Unity player's part: its content comes with the start.
public static class Program {
  public static void Main(string[] args) {
  }
}
