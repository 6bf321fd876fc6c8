/*
 * Shared helpers for game behaviours. They cover frame-time capping, random and clamp utilities,
 * and conversion between real screen pixels and virtual coordinates with y pointing down. They
 * also provide a timed message overlay, a full-screen black fader and an IMGUI button row. A fader
 * is started with create_fader or blackout_fader, and update_fader must be called every frame to
 * move its alpha.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class BaconMonoBehaviour : Bacon {
	protected BaconText screen_text;
	protected BaconTexture screen_base;
	protected BaconTexture fader;
	protected float fader_time;
	protected bool is_fader_blackout;
	protected bool is_fader_finished;

	public BaconMonoBehaviour() {
		fader_time = 1.0f;
	}

	public static Component CreateComponentAndGameObject(Type klass) {
		GameObject go = new GameObject(klass.ToString());
		return go.AddComponent(klass);
	}

	public static Component FindComponent(string object_name, Type klass) {
		return GameObject.Find(object_name).GetComponent(klass);
	}

	public static float dt {
		get {
			float value = Time.deltaTime;
			// Caps the step at 1/15 s, so a 0.2 s frame counts as about 0.067 s and fades and
			// scroll damping do not jump.
			if (value > 1.0f / 15.0f) {
				value = 1.0f / 15.0f;
			}
			return value;
		}
	}

	public static float clamp(float v, float min, float max) {
		return Mathf.Clamp(v, min, max);
	}

	public static int clamp(int v, int min, int max) {
		return Mathf.Clamp(v, min, max);
	}

	public static int rand(int size) {
		// The upper bound is exclusive, so sample gets indices 0 to Count-1.
		return UnityEngine.Random.Range(0, size);
	}

	public static float rand() {
		return UnityEngine.Random.value;
	}

	public static object sample(List a) {
		return a[rand(a.Count)];
	}

	public static object ToInteger(object value) {
		object result;
		// Strings are parsed with int.Parse, which throws on non-numeric text; other values pass
		// through unchanged.
		if (value is string) {
			result = int.Parse((string)value);
		} else {
			result = value;
		}
		return result;
	}

	public static Vector3 Screen2Bacon(Vector3 pos) {
		// Both axes scale by the virtual/real height ratio and y is flipped so 0 is the top. For
		// example, on 768x1024, (384, 1024) becomes (426, 0).
		return new Vector3(
			pos.x * Bacon.screen.height / Screen.height,
			Bacon.screen.height - (pos.y * Bacon.screen.height / Screen.height),
			pos.z);
	}

	public static Vector3 Bacon2Screen(float x, float y) {
		// X scales by the width ratio, and y is flipped back to screen pixels measured from the
		// bottom.
		return new Vector3(
			x * Screen.width / Bacon.screen.width,
			-(Screen.height * y / Bacon.screen.height - Screen.height),
			0.0f);
	}

	public void set_screen_text(string str) {
		set_screen_text(str, 1.0f, new Color(0.0f, 0.0f, 0.0f, 0.25f));
	}

	public void set_screen_text(string str, float time) {
		set_screen_text(str, time, new Color(0.0f, 0.0f, 0.0f, 0.25f));
	}

	public void set_screen_text(string str, float time, Color base_color) {
		// Any earlier message is removed first. The text at z -53 and the translucent base at -51
		// cover the virtual screen centered on it.
		DestroyScreenText();
		screen_text = BaconText.Create(str);
		screen_text.text = str;
		screen_text.SetPosition((int)Bacon.center.x, (int)Bacon.center.y, -53);
		screen_text.textMesh.characterSize = 0.15f;
		screen_text.fontSize = 40;
		screen_text.anchor = TextAnchor.MiddleCenter;
		screen_base = BaconTexture.Create(null);
		screen_base.SetSize((int)Bacon.screen.width, (int)Bacon.screen.height);
		screen_base.SetPosition((int)Bacon.center.x, (int)Bacon.center.y, -51);
		screen_base.color = base_color;
		if (time > 0) {
			var text = screen_text;
			// A time of zero or less keeps the message until DestroyScreenText. The captured text
			// makes sure an older timer cannot remove a newer message.
			LazyAction.Create(time).func = new CallableAction(() => { if (screen_text == text) DestroyScreenText(); });
		}
	}

	public void DestroyScreenText() {
		if (screen_text) {
			Destroy(screen_text.gameObject);
			screen_text = null;
		}
		if (screen_base) {
			Destroy(screen_base.gameObject);
			screen_base = null;
		}
	}

	public bool isFaderFinished {
		get { return fader == null || is_fader_finished; }
	}

	public void create_fader(float time) {
		if (!fader) {
			fader = BaconTexture.Create(null);
			fader.SetPosition((int)Bacon.center.x, (int)Bacon.center.y, -51);
			// Dividing by (1 - 2·margin) stretches the fader across the side margins, for example
			// 640 / 0.752 ≈ 851 when the margin is 0.124.
			fader.SetSize((int)(Bacon.screen.width / (1.0 - Bacon.marginWidth * 2)), (int)Bacon.screen.height);
		}
		// Starts opaque in reveal mode, so update_fader lowers the alpha; blackout_fader then sets
		// alpha to 0 and flips the direction.
		fader.color = Color.black;
		fader_time = time;
		is_fader_blackout = false;
		is_fader_finished = false;
	}

	public void blackout_fader(float time) {
		create_fader(time);
		Color color = fader.color;
		color.a = 0.0f;
		fader.color = color;
		is_fader_blackout = true;
	}

	public void update_fader() {
		if (fader) {
			if (is_fader_blackout) {
				if (fader.color.a < 1.0f) {
					Color color = fader.color;
					// Each call moves alpha by dt/fader_time, taking about fader_time seconds of
					// capped time; a blackout then stays fully black.
					color.a = fader.color.a + dt / fader_time;
					fader.color = color;
					if (fader.color.a >= 1.0f) {
						is_fader_finished = true;
					}
				}
			} else {
				if (fader.color.a > 0.0f) {
					Color color = fader.color;
					color.a = fader.color.a - dt / fader_time;
					fader.color = color;
					if (fader.color.a <= 0.0f) {
						// A finished reveal destroys the fader, and a null fader counts as
						// finished in isFaderFinished.
						Destroy(fader.gameObject);
						fader = null;
					}
				}
			}
		}
	}

	public void draw_menu(float ofsx, float ofsy, List names, Action<int> func) {
		GUIStyle menu_style = new GUIStyle("button");
		menu_style.fontSize = 20;
		// This simplifies to Screen.height times the constant, so all button sizes scale with the
		// real screen height.
		double op = (Screen.width * 0.56338028169014087) / (1.0 * Screen.width / Screen.height);
		int i = 0;
		while (i < names.Count) {
			// Each name is a format string given a 1-based number, so "Stage {0}" shows "Stage 1"
			// for the first button.
			string title = string.Format(names[i] as string, i + 1);
			float basex = marginWidth;
			double w = 0.244f * op;
			double h = 0.068f * op;
			double margin_x = (0.005f + ofsx) * op;
			double margin_y = (0.0575f + ofsy) * op;
			double x = margin_x + i * (w + margin_x) + basex * Screen.width;
			double y = margin_y;
			if (GUI.Button(new Rect((float)x, (float)y, (float)w, (float)h), title)) {
				// The callback gets the 0-based index of the clicked button. GUI.Button works only
				// when this is called from OnGUI.
				func(i);
			}
			i++;
		}
	}
}
