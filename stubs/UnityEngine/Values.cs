// Stand-in for Unity's value types and static services (vectors, colours, Mathf, Random, Time,
// Debug, Application, Input), written for what the game calls.
using System;
using System.Globalization;

namespace UnityEngine {
  public struct Vector2 {
    public float x;
    public float y;

    public Vector2(float x, float y) {
      this.x = x;
      this.y = y;
    }

    public static Vector2 zero { get { return new Vector2(0, 0); } }

    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
  }

  public struct Vector3 {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public Vector3(float x, float y) : this(x, y, 0) {
    }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
      t = Mathf.Clamp01(t);
      return a + (b - a) * t;
    }

    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    public override bool Equals(object other) { return other is Vector3 v && this == v; }
    public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
  }

  public struct Quaternion {
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w) {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      float half = angle * Mathf.Deg2Rad / 2;
      Vector3 n = axis.magnitude > 0 ? axis / axis.magnitude : axis;
      float s = (float)Math.Sin(half);
      return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }

    /// <summary>Rotates the vector.</summary>
    public static Vector3 operator *(Quaternion q, Vector3 v) {
      Vector3 u = new Vector3(q.x, q.y, q.z);
      Vector3 t = Cross(u, v) * 2;
      return v + t * q.w + Cross(u, t);
    }

    private static Vector3 Cross(Vector3 a, Vector3 b) {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
  }

  public struct Color {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1) {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color Lerp(Color x, Color y, float t) {
      t = Mathf.Clamp01(t);
      return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
    }
  }

  public struct Color32 {
    public byte r;
    public byte g;
    public byte b;
    public byte a;

    public Color32(byte r, byte g, byte b, byte a) {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static implicit operator Color(Color32 c) {
      return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }
  }

  public struct Keyframe {
    public float time;
    public float value;

    public Keyframe(float time, float value) {
      this.time = time;
      this.value = value;
    }
  }

  [Serializable]
  public class AnimationCurve {
    public Keyframe[] keys;

    public AnimationCurve() {
    }

    public AnimationCurve(params Keyframe[] keys) {
      this.keys = keys;
    }

    public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
      return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
    }

    /// <summary>Smooth step between the first and last key; a curve with no keys is the identity.</summary>
    public float Evaluate(float time) {
      // With a single key this returns the time unchanged, whereas Unity's curve holds that key's
      // value at every time.
      if (keys == null || keys.Length < 2) {
        return time;
      }
      Keyframe first = keys[0];
      Keyframe last = keys[keys.Length - 1];
      float t = Mathf.Clamp01((time - first.time) / (last.time - first.time));
      // Every curve is eased as a smoothstep between its first and last keys, ignoring middle keys
      // and tangents, unlike Unity, which follows each key and its tangents. For example, a
      // quarter of the way through, t = 0.0625 × 2.5 = 0.15625.
      t = t * t * (3 - 2 * t);
      return first.value + (last.value - first.value) * t;
    }
  }

  public static class Mathf {
    public const float Deg2Rad = (float)(Math.PI / 180);

    public static int Max(int a, int b) { return Math.Max(a, b); }
    public static float Max(float a, float b) { return Math.Max(a, b); }
    public static int Min(int a, int b) { return Math.Min(a, b); }
    public static float Min(float a, float b) { return Math.Min(a, b); }
    public static int Abs(int a) { return Math.Abs(a); }
    public static float Abs(float a) { return Math.Abs(a); }
    public static float Sign(float f) { return f >= 0 ? 1 : -1; }
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
    public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
    public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
  }

  public static class Random {
    private static System.Random random = new System.Random();

    /// <summary>Makes the sequence repeatable (for a test run).</summary>
    public static void InitState(int seed) {
      random = new System.Random(seed);
    }

    /// <summary>A float in [0, 1], both ends included.</summary>
    public static float value { get { return random.Next(0, 16777217) / 16777216f; } }

    /// <summary>An int in [min, max), or min when max is not above it.</summary>
    public static int Range(int min, int max) {
      return max <= min ? min : random.Next(min, max);
    }

    /// <summary>A float in [min, max], both ends included.</summary>
    public static float Range(float min, float max) {
      return min + (max - min) * value;
    }
  }

  public static class Time {
    public static float deltaTime { get; private set; }
    public static float time { get; private set; }
    public static float timeScale { get; set; } = 1;
    internal static int frameCount { get; private set; }

    internal static void Advance(float dt) {
      ++frameCount;
      deltaTime = dt * timeScale;
      time += deltaTime;
    }

    internal static void Reset() {
      deltaTime = 0;
      time = 0;
      timeScale = 1;
    }
  }

  public static class Debug {
    /// <summary>Where the game's log goes; the console unless the host says otherwise.</summary>
    public static Action<string> Output = Console.WriteLine;

    public static void Log(object message) { Output(Convert.ToString(message, CultureInfo.InvariantCulture)); }
    /// <summary>
    /// The context is dropped; Unity uses it to link the message to that object in the Editor
    /// console.
    /// </summary>
    public static void Log(object message, Object context) { Log(message); }
    public static void LogError(object message) { Output("Error: " + message); }
    public static void LogError(object message, Object context) { LogError(message); }
    public static void LogException(Exception exception) { Output("Exception: " + exception); }

    /// <summary>The host plays a release player, not a development build.</summary>
    public static bool isDebugBuild { get { return false; } }
  }

  public enum RuntimePlatform {
    OSXEditor = 0,
    OSXPlayer = 1,
    WindowsPlayer = 2,
    WindowsEditor = 7,
    IPhonePlayer = 8,
    Android = 11,
    LinuxPlayer = 13,
  }

  public enum SystemLanguage {
    Chinese = 6,
    English = 10,
    Russian = 30,
    ChineseSimplified = 40,
    ChineseTraditional = 41,
    Unknown = 42,
  }

  public static class Application {
    /// <summary>The platform the game's users run it on: Android.</summary>
    public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
    public static int targetFrameRate { get; set; }
    public static bool runInBackground { get; set; }
    public static bool isQuitting { get; private set; }

    /// <summary>Follows the process's culture, English when it names no other language.</summary>
    public static SystemLanguage systemLanguage {
      get {
        // The language comes from the process's UI culture, which a test can set; Unity reads the
        // operating system's language.
        CultureInfo culture = CultureInfo.CurrentUICulture;
        switch (culture.TwoLetterISOLanguageName) {
          case "ru":
            return SystemLanguage.Russian;
          case "zh":
            return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
          // Every other language gives English, whereas Unity would return the member for that
          // language.
          default:
            return SystemLanguage.English;
        }
      }
    }

    public static void Quit() {
      // The process keeps running: this only sets the flag and logs, unlike Unity, which closes
      // the player.
      isQuitting = true;
      Debug.Log("Application.Quit");
    }
  }

  public enum KeyCode {
    None = 0,
    Escape = 27,
  }

  public static class Input {
    /// <summary>Keys pressed in the current frame, set by the host.</summary>
    public static readonly System.Collections.Generic.HashSet<KeyCode> Pressed = new System.Collections.Generic.HashSet<KeyCode>();

    public static bool GetKeyDown(KeyCode key) {
      // This is true for as long as the host leaves the key in Pressed; Unity reports a key only
      // in the frame it went down.
      return Pressed.Contains(key);
    }
  }
}
