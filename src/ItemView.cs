/*
 * Drives the visuals of one pooled board item: each public call fires an Animator trigger of the
 * same name, and the movement calls also start a coroutine that moves the cached transform from
 * its current position to a destination. Swap, Pingpong and Shuffle move linearly over a fixed 0.2
 * seconds. Compress, Shift and Spawn follow the serialized curve over a time derived from distance
 * and speed, and they return that time so the caller can wait for it. Awake must run before any
 * call, since every method uses the transform and Animator it caches.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ItemView : PoolObject {

  /// <summary>
  /// Hides Component.transform with a reference cached in Awake, and it stays null until Awake has
  /// run.
  /// </summary>
  [HideInInspector]
  public new Transform transform;

  [SerializeField]
  private Image icon; 

  private Animator animator;

  [SerializeField]
  private AnimationCurve curve = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);

  private void Awake() {
    transform = GetComponent<Transform>();
    animator = GetComponent<Animator>();
  }

  public void SetIcon(Sprite icon) {
    this.icon.sprite = icon;
  }

  public void Default() {
    animator.SetTrigger("Default");
  }

  public void Generate() {
    animator.SetTrigger("Generate");
  }

  public void Tip() {
    animator.SetTrigger("Tip");
  }

  public void Swap(Vector3 destination) {
    animator.SetTrigger("Swap");
    IEnumerator routine = SwapRoutine(destination);
    StartCoroutine(routine);
  }

  public void Pingpong(Vector3 destination) {
    animator.SetTrigger("Pingpong");
    IEnumerator routine = PingpongRoutine(destination);
    StartCoroutine(routine);
  }

  public void Match() {
    animator.SetTrigger("Match");
  }

  public float Compress(Vector3 destination, float speed) {
    animator.SetTrigger("Compress");
    
    // The value is a duration in seconds, the distance divided by speed times 100: for example 300
    // units at speed 1.5 gives 300 / 150 = 2 seconds.
    float distance = Vector3.Distance(transform.position, destination) / (speed * 100);
    IEnumerator routine = CompressRoutine(destination, distance);
    StartCoroutine(routine);

    return distance;
  }

  public float Shift(Vector3 destination, float speed) {
    animator.SetTrigger("Shift");

    float distance = Vector3.Distance(transform.position, destination) / (speed * 100);
    IEnumerator routine = ShiftRoutine(destination, distance);
    StartCoroutine(routine);

    return distance;
  }

  public float Spawn(Vector3 destination, float speed) {
    animator.SetTrigger("Spawn");

    float distance = Vector3.Distance(transform.position, destination) / (speed * 100);
    IEnumerator routine = SpawnRoutine(destination, distance);
    StartCoroutine(routine);

    return distance;
  }

  public void Pass() {
    animator.SetTrigger("Pass");
  }

  public void Bonus() {
    animator.SetTrigger("Bonus");
  }

  public void Fire() {
    animator.SetTrigger("Fire");
  }

  public void Shuffle(Vector3 destination) {
    IEnumerator routine = ShuffleRoutine(destination);
    StartCoroutine(routine);
  }

  public void Destruct() {
    animator.SetTrigger("Destruct");
  }

  public void Explode() {
    animator.SetTrigger("Explode");
  }

  public void Create() {
    animator.SetTrigger("Create");
  }

  /// <summary>
  /// A zero delay sets the trigger in this same call, and any other value defers it through
  /// RemoveCoroutine.
  /// </summary>
  public void Remove(float delay = 0) {
    if (delay != 0) {
      StartCoroutine(RemoveCoroutine(delay));
    }
    else {
      animator.SetTrigger("Remove");
    }
  }

  public IEnumerator RemoveCoroutine(float delay) {
    yield return new WaitForSeconds(delay);

    animator.SetTrigger("Remove");
  }

  private IEnumerator SwapRoutine(Vector3 destination) {
    Vector3 start = transform.position;

    float lerp = 0.0f;
    while (lerp < 1.0f) {
      // Adding deltaTime / 0.2 makes the move last about 0.2 seconds at any frame rate, and
      // because Vector3.Lerp clamps t above 1 the last frame lands exactly on the destination.
      lerp += Time.deltaTime / 0.2f;
      transform.position = Vector3.Lerp(start, destination, lerp);
      yield return null;
    }
  }

  private IEnumerator PingpongRoutine(Vector3 destination) {
    Vector3 start = transform.position;

    float lerp = 0.0f;
    while (lerp < 1.0f) {
      lerp += Time.deltaTime / 0.2f;
      transform.position = Vector3.Lerp(start, destination, lerp);
      yield return null;
    }

    // Runs the same 0.2-second path back to the start, and because Lerp clamps t below 0 it ends
    // exactly at the start position.
    while (lerp > 0.0f) {
      lerp -= Time.deltaTime / 0.2f;
      transform.position = Vector3.Lerp(start, destination, lerp);
      yield return null;
    }
  }

  private IEnumerator CompressRoutine(Vector3 destination, float distance) {
    Vector3 start = transform.position;

    float value = 0.0f;
    while (value < 1.0f) {
      // Progress grows by the elapsed fraction of the duration and the curve reshapes it, so with
      // the default curve the movement starts and ends slowly.
      value += Time.deltaTime / distance;
      float lerp = curve.Evaluate(value);
      transform.position = Vector3.Lerp(start, destination, lerp);

      yield return null;
    }
  }

  private IEnumerator ShiftRoutine(Vector3 destination, float distance) {
    Vector3 start = transform.position;

    float value = 0.0f;
    while (value < 1.0f) {
      value += Time.deltaTime / distance;
      float lerp = curve.Evaluate(value);
      transform.position = Vector3.Lerp(start, destination, lerp);

      yield return null;
    }
  }

  private IEnumerator SpawnRoutine(Vector3 destination, float distance) {
    Vector3 start = transform.position;

    float value = 0.0f;
    while (value < 1.0f) {
      value += Time.deltaTime / distance;
      float lerp = curve.Evaluate(value);
      transform.position = Vector3.Lerp(start, destination, lerp);

      yield return null;
    }
  }

  private IEnumerator ShuffleRoutine(Vector3 destination) {
    Vector3 start = transform.position;

    float lerp = 0.0f;
    while (lerp < 1.0f) {
      lerp += Time.deltaTime / 0.2f;
      transform.position = Vector3.Lerp(start, destination, lerp);
      yield return null;
    }
  }
}
