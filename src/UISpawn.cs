/*
 * Marks a spawn point and exposes its transform, which is cached in Awake.
 */
using UnityEngine;

public class UISpawn : MonoBehaviour {

  private Transform _transform;

  public Transform transform { get { return _transform; } }

  private void Awake() {
    _transform = GetComponent<Transform>();
  }
}
