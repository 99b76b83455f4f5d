/*
 * Sprites are supplied as a list, then looked up by string key.
 */
using UnityEngine;
using System.Collections.Generic;

public interface ISpriteData
{
	Sprite this [string key] {
		get;
	}

	void SetSprites (List<Sprite> sprites);
}
