/*
 * Keeps the shared virtual screen of 640x1136 in portrait or 1136x640 in landscape, the
 * pixel-to-world scale, the shared camera, and letterbox margins for real screens whose aspect
 * differs. All of this is static and shared by every subclass. InitializeScreen must run again
 * after the orientation changes to refresh screen and center. Each instance tracks the orientation
 * it last saw.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Bacon : MonoBehaviour {
	/// <summary>
	/// Scale2Pixel and Pixel2Scale are reciprocals (1/80 = 0.0125), so 80 virtual pixels make one
	/// world unit.
	/// </summary>
	[System.NonSerialized] protected static float Scale2Pixel = 80.0f;
	[System.NonSerialized] protected static float Pixel2Scale = 0.0125f;
	[System.NonSerialized] protected static Camera bacon_camera;

	[System.NonSerialized] protected static Rect screen_ = new Rect(0, 0, 640, 1136);
	[System.NonSerialized] protected static Vector3 center_ = new Vector3(screen.width / 2, screen.height / 2, 0);

	public Bacon() {
		is_portrait = true;
	}

	public static void InitializeScreen() {
		if (isPortrait) {
			screen_ = new Rect(0, 0, 640, 1136);
		} else {
			screen_ = new Rect(0, 0, 1136, 640);
		}
		// Center is half the virtual screen, for example (320, 568) in portrait.
		center_ = new Vector2(screen.width / 2, screen.height / 2);
	}

	public static void AutoRotation(bool flag) {
		if (flag) {
			Screen.orientation = ScreenOrientation.AutoRotation;
		} else {
			Screen.orientation = ScreenOrientation.Portrait;
		}
		// Portrait orientations stay allowed in both modes; landscape is allowed only when flag is
		// true.
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.autorotateToLandscapeLeft = flag;
		Screen.autorotateToLandscapeRight = flag;
	}

	protected bool is_portrait;
	/// <summary>
	/// Returns true once for each orientation change, so callers redo orientation-dependent work
	/// only then.
	/// </summary>
	public bool UpdatePortraitFlag() {
		if (is_portrait != isPortrait) {
			is_portrait = isPortrait;
			return true;
		}
		return false;
	}

	public static float scale2Pixel { get { return Scale2Pixel; } }
	public static float pixel2Scale { get { return Pixel2Scale; } }
	public static Camera baconCamera {
		set { bacon_camera = value; }
		get { return bacon_camera; }
	}

	public static Rect screen { get { return screen_; } }
	public static Vector3 center { get { return center_; } }

	public static bool isPortrait { get { return Screen.height > Screen.width; } }
	public static float marginWidth {
		get {
			if (isPortrait) {
				// Fraction of real width left empty on each side after fitting 640:1136 to the
				// height. For example, 768x1024 gives 655360/872448 ≈ 0.751, so (1 - 0.751)/2 ≈
				// 0.124.
				return (float)((1.0 - (640.0 * Screen.height) / (1136.0 * Screen.width)) / 2.0);
			}
			return 0;
		}
	}
	public static float marginHeight {
		get {
			if (isPortrait) {
				return 0;
			}
			// The landscape counterpart: the fraction of real height left empty at top and bottom.
			return (float)((1.0 - (640.0 * Screen.width) / (1136.0 * Screen.height)) / 2.0);
		}
	}
}
