/*
 * Checks Bacon's resource-backed objects against PNG and prefab files loaded from beside the test
 * assembly: textured quads and sprites sized from their texture, the prefab text label, the timed
 * screen text with its tint, and the fader. Sizes are in layout pixels at 80 per world unit.
 */
using UnityEngine;
using Xunit;

public class ResourceTests : BaconTest {
	[Fact]
	public void TexturedQuadTakesTheTextureSize() {
		BaconTexture texture = BaconTexture.Create("bacon_default");
		Assert.Equal("bacon_default", texture.texture.name);
		Assert.Equal(64, texture.width);
		// 0.8 = 64 / 80: the quad's scale is its layout size in world units.
		Assert.Equal(0.8f, texture.transform.localScale.x);
		Assert.Equal(new Vector2(1, 1), texture.material.mainTextureScale);

		texture.SetSizeAndTextureUV(16, 32, 32, 16);
		// The UV rectangle (16, 32, 32, 16) over the 64-pixel texture gives offset 16/64 = 0.25
		// and 32/64 = 0.5, and scale 32/64 = 0.5 and 16/64 = 0.25. The 16-pixel height gives a y
		// scale of 16/80 = 0.2.
		Assert.Equal(new Vector2(0.25f, 0.5f), texture.material.mainTextureOffset);
		Assert.Equal(new Vector2(0.5f, 0.25f), texture.material.mainTextureScale);
		Assert.Equal(0.2f, texture.transform.localScale.y);

		BaconTexture missing = null;
		string output = Output(() => missing = BaconTexture.Create("no_such_texture"));
		Assert.Equal("++ TEX ERROR: no_such_texture ++", output.Trim());
		Assert.Equal("bacon_default", missing.texture.name);
		texture.color = Color.black;
		// A missing name logs an error and falls back to bacon_default. Tinting one quad leaves
		// the other white, because each quad has its own material.
		Assert.Equal(Color.white, missing.color);
	}

	[Fact]
	public void SpriteShowsTheTextureAtLayoutScale() {
		BaconSprite sprite = BaconSprite.Create("bacon_default");
		var renderer = (SpriteRenderer)sprite.GetComponent(typeof(SpriteRenderer));
		Assert.Equal(64, sprite.width);
		Assert.Equal(64, sprite.height);
		Assert.Equal(80, renderer.sprite.pixelsPerUnit);
		Assert.Same(sprite.texture, renderer.sprite.texture);
		Assert.Equal("null texture", BaconSprite.Create(null).name);
	}

	[Fact]
	public void TextLabelComesFromThePrefab() {
		BaconText text = BaconText.Create("Hello");
		Assert.Equal("Hello", text.text);
		Assert.Equal("Hello", text.name);
		Assert.Same(BaconPlain.root().transform, text.transform.parent);
		Assert.Equal(8, text.gameObject.layer);
	}

	[Fact]
	public void ScreenTextStaysForItsTime() {
		var host = (BaconMonoBehaviour)BaconMonoBehaviour.CreateComponentAndGameObject(typeof(BaconMonoBehaviour));
		host.set_screen_text("Paused", 0.1f);
		var text = (BaconText)GameObject.Find("Paused").GetComponent(typeof(BaconText));
		var tint = (BaconTexture)GameObject.Find("null texture").GetComponent(typeof(BaconTexture));
		// At z −53 the text sits nearer the camera at z −100 than the full-screen tint at −51, so
		// it is in front of the tint.
		Assert.Equal(-53, text.z);
		Assert.Equal(40, text.fontSize);
		Assert.Equal(TextAnchor.MiddleCenter, text.anchor);
		Assert.Equal(-51, tint.z);
		Assert.Equal(640, tint.width);
		Assert.Equal(1136, tint.height);
		Assert.Equal(0.25f, tint.color.a);

		Engine.Step(0.05f);
		Assert.True(text);
		Engine.Step(0.05f);
		Engine.Step(0.05f);
		// A 0.1-second time survives one 0.05 step and is gone by the third step, tint included.
		Assert.False(text);
		Assert.False(tint);

		host.set_screen_text("Replaced", 0.1f);
		Engine.Step(0.05f);
		// A new screen text replaces the current one, and a time of 0 keeps it until
		// DestroyScreenText.
		host.set_screen_text("Hold", 0);
		Assert.Null(GameObject.Find("Replaced"));
		Engine.Step(0.05f);
		Engine.Step(0.05f);
		Engine.Step(0.05f);
		Assert.NotNull(GameObject.Find("Hold"));
		host.DestroyScreenText();
		Assert.Null(GameObject.Find("Hold"));
		Assert.Null(GameObject.Find("null texture"));
	}

	[Fact]
	public void FaderFadesInAndBlacksOut() {
		var host = (BaconMonoBehaviour)BaconMonoBehaviour.CreateComponentAndGameObject(typeof(BaconMonoBehaviour));
		Engine.Step(0.05f);
		host.create_fader(0.2f);
		var fader = (BaconTexture)GameObject.Find("null texture").GetComponent(typeof(BaconTexture));
		Assert.Equal(1, fader.color.a);
		Assert.False(host.isFaderFinished);
		// Time.deltaTime is left at 0.05 by the step above, and ten updates are expected to finish
		// the 0.2 fade-in and destroy the fader. The blackout instead keeps its fader at full
		// alpha.
		for (int i = 0; i < 10; i++) host.update_fader();
		Assert.False(fader);
		Assert.True(host.isFaderFinished);

		host.blackout_fader(0.2f);
		fader = (BaconTexture)GameObject.Find("null texture").GetComponent(typeof(BaconTexture));
		Assert.Equal(0, fader.color.a);
		Assert.False(host.isFaderFinished);
		for (int i = 0; i < 10; i++) host.update_fader();
		Assert.True(fader);
		Assert.True(fader.color.a >= 1);
		Assert.True(host.isFaderFinished);
	}
}
