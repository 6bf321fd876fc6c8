/*
 * Creates sprite nodes from a shared prefab that is loaded once. The texture comes from Resources
 * under bacon_textures and is wrapped in a centered Sprite at 80 pixels per unit, matching
 * Pixel2Scale so texture pixels equal virtual pixels. width and height read the texture, which is
 * set only when a name is given.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BaconSprite : BaconPlain {
	[System.NonSerialized] protected static GameObject prefab_;
	protected Texture texture_;

	public static new BaconSprite Create(string texname) {
		return Create(BaconPlain.root(), texname);
	}

	public static new BaconSprite Create(BaconPlain parent, string texname) {
		return Create(parent, texname, typeof(BaconSprite));
	}

	public static BaconSprite Create(BaconPlain parent, string texname, Type klass) {
		BaconSprite sprite = (BaconSprite)BaconPlain.Create(parent, texname, prefab(), klass);

		// Position, including z, and rotation are reset after instantiating the prefab.
		sprite.transform.localPosition = Vector3.zero;
		sprite.transform.localRotation = Quaternion.Euler(0, 0, 0);
		if (!string.IsNullOrEmpty(texname)) {
			Texture texture = Resources.Load("bacon_textures/" + texname, typeof(Texture)) as Texture;
			// A missing resource makes texture null, so texture.width throws here.
			Sprite newSprite = Sprite.Create((Texture2D)texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), Bacon.scale2Pixel);
			newSprite.name = "Scpite: " + texname;
			(sprite.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = newSprite;
			sprite.texture = texture;
		} else {
			sprite.name = "null texture";
		}
		return sprite;
	}

	public static GameObject prefab() {
		if (prefab_ == null) {
			prefab_ = (GameObject)Resources.Load("lib/bacon/BaconSpritePrefab");
		}
		return prefab_;
	}

	public Texture texture {
		set { texture_ = value; }
		get { return texture_; }
	}

	public int width {
		get { return texture.width; }
	}

	public int height {
		get { return texture.height; }
	}
}
