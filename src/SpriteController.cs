/*
 * Looks up sprites by name, filled after injection from the SpriteRegistry asset at
 * Sprites/SpriteRegistry, or replaced wholesale by SetSprites; sprites sharing a name keep the
 * last one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpriteController : ISpriteData {

	private Dictionary<string, Sprite> sprites;

	/// <summary>
	/// A missing name throws a UnityException that names it; the setter adds or replaces.
	/// </summary>
	public Sprite this[string key] {
		get {
			if (!sprites.ContainsKey(key)) {
				string message = string.Format("Sprite with name [{0}] doesn't exist", key);
				throw new UnityException(message);	
			}

			return sprites[key];
		}

		set {
			sprites[key] = value;
		}
	}

	[PostConstruct]
	public void PostConstruct() {
		sprites = new Dictionary<string, Sprite>();

		SpriteRegistry registry = Resources.Load<SpriteRegistry>("Sprites/SpriteRegistry");
		foreach (Sprite sprite in registry.sprites) {
			string name = sprite.name;
			sprites[name] = sprite;
		}
	}

	public void SetSprites(List<Sprite> sprites) {
		int capacity = sprites.Count;
		this.sprites = new Dictionary<string, Sprite>(capacity);

		foreach (Sprite sprite in sprites) {
			string name = sprite.name;
			this.sprites[name] = sprite;
		}
	}
}
