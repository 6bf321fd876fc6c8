// Plain stand-in of the Unity engine, which cannot run here: the screen and the input device, which
// the host program sets, with only the members that Bacon calls.
namespace UnityEngine {
	public enum ScreenOrientation {
		Portrait,
		AutoRotation,
	}

	public static class Screen {
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 1136;
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		private static Touch[] touches = new Touch[0];
		private static bool pressed, pressed_down, released;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && pressed_down;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && released;
		}

		/// <summary>
		/// Stand-in only, once a frame: the left button's state and the pointer position. The
		/// button goes down or up against the previous call.
		/// </summary>
		public static void SetMouse(Vector3 position, bool pressed) {
			mousePosition = position;
			pressed_down = pressed && !Input.pressed;
			released = !pressed && Input.pressed;
			Input.pressed = pressed;
		}

		/// <summary>
		/// Stand-in only, once a frame: the touches on the screen.
		/// </summary>
		public static void SetTouches(params Touch[] touches) {
			Input.touches = touches;
		}
	}

	public class GUIStyle {
		public GUIStyle(string styleName) {
		}

		public int fontSize { get; set; }
	}

	public static class GUI {
		/// <summary>
		/// True when the left button went down this frame inside position, whose y runs down from
		/// the top of the screen.
		/// </summary>
		public static bool Button(Rect position, string text) {
			Vector3 mouse = Input.mousePosition;
			float y = Screen.height - mouse.y;
			return Input.GetMouseButtonDown(0)
				&& mouse.x >= position.x && mouse.x < position.x + position.width
				&& y >= position.y && y < position.y + position.height;
		}
	}
}
