/*
 * Asset holding the sprite list that SpriteController loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRegistry : ScriptableObject {
	public List<Sprite> sprites;

	/// <summary>
	/// Keeps only non-null entries, such as slots left by deleted sprites.
	/// </summary>
	[ContextMenu("Remove Empty")]
	public void RemoveEmpty() {
		sprites = sprites.FindAll(sprite => sprite != null);
	}
}
