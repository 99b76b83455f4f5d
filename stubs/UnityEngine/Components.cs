// Stand-in for Unity's built-in components and assets: they hold the values the game sets, so a
// run can read them back. Nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine {
  public class Camera : Behaviour {
    public float depth { get; set; }
  }

  public class Canvas : Behaviour {
  }

  public class CanvasGroup : Component {
    public bool blocksRaycasts { get; set; } = true;
  }

  public class RuntimeAnimatorController : Object {
  }

  public class Animator : Behaviour {
    private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

    public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    /// <summary>The last trigger set, for a run to read back.</summary>
    public string LastTrigger { get; private set; }

    public void SetTrigger(string name) {
      LastTrigger = name;
    }

    public void SetFloat(string name, float value) {
      floats[name] = value;
    }

  }

  public class AnimationState {
    public float speed { get; set; } = 1;
  }

  /// <summary>Placeholder clips have no length, so a played animation ends at once.</summary>
  public class Animation : Behaviour {
    private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

    public bool isPlaying { get { return false; } }

    public AnimationState this[string name] {
      get {
        if (!states.TryGetValue(name, out AnimationState state)) {
          state = states[name] = new AnimationState();
        }
        return state;
      }
    }

    public bool Play() {
      return true;
    }

    public bool Play(string animation) {
      return true;
    }
  }

  public class AudioClip : Object {
  }

  /// <summary>No sound device: each clip or track that starts to play and each change of mute prints one line.</summary>
  public class AudioSource : Behaviour {
    private bool muted;

    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1;
    public bool loop { get; set; }
    public bool isPlaying { get; private set; }

    public bool mute {
      get { return muted; }
      set {
        if (value != muted) {
          Debug.Log("[Audio] " + (value ? "mute " : "unmute ") + name);
        }
        muted = value;
      }
    }

    public void Play() {
      isPlaying = clip != null;
      if (isPlaying) {
        Debug.Log("[Audio] " + name + " plays " + clip.name);
      }
    }

    public void PlayOneShot(AudioClip oneShot) {
      Debug.Log("[Audio] " + name + " plays " + oneShot?.name);
    }
  }

  public class Material : Object {
    private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

    public bool HasProperty(string name) {
      return true;
    }

    public void SetFloat(string name, float value) {
      floats[name] = value;
    }
  }

  public class Renderer : Component {
    public Material[] materials { get; set; } = new Material[0];
  }

  public class Texture : Object {
  }

  public class Sprite : Object {
  }

  public class TextAsset : Object {
    public TextAsset(string text) {
      this.text = text;
    }

    public string text { get; }
  }

  public struct Rect {
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height) {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }
  }

  public class AsyncOperation : YieldInstruction {
    public bool isDone { get; internal set; }
  }

  public class ResourceRequest : AsyncOperation {
    public Object asset { get; internal set; }
  }
}
