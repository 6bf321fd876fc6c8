// The start: this program plays the part that Unity, the host, plays for a game. It sets the
// screen, creates the camera and a few Bacon objects, then feeds a tap and a drag to the input
// device and steps the frames.
using System;
using UnityEngine;

/// <summary>
/// A game's touch script: reads the device and dispatches the touch every frame.
/// </summary>
public class TouchHost : MonoBehaviour {
	public void Update() {
		BaconTouch.InputDevice();
		BaconPlain.UpdateTouchEvent();
	}
}

public static class Program {
	/// <summary>
	/// One frame with the mouse at screen (x, y); screen y runs up from the bottom.
	/// </summary>
	static void Frame(float x, float y, bool pressed) {
		Input.SetMouse(new Vector3(x, y, 0), pressed);
		Engine.Step(1 / 60f);
	}

	public static void Main() {
		Screen.SetResolution(640, 1136, false);
		var cameraObject = new GameObject("BaconCamera");
		var camera = (Camera)cameraObject.AddComponent(typeof(Camera));
		camera.orthographicSize = 7.1f;
		camera.transform.localPosition = new Vector3(0, 0, -100);
		cameraObject.AddComponent(typeof(BaconCamera));
		new GameObject("TouchHost").AddComponent(typeof(TouchHost));

		TouchEvent report = (touch, bacon) => Console.WriteLine("touched {0} at layout ({1}, {2})", bacon.name, touch.baconPosition.x, touch.baconPosition.y);
		BaconText.Create("Bacon example").SetPosition(320, 100, 0);
		BaconTexture button = BaconTexture.Create("bacon_default");
		button.name = "button";
		button.SetPosition(320, 200, 0);
		button.touchEvent = report;

		BaconScroller scroller = BaconScroller.Create(BaconScrollType.vertical);
		scroller.SetSize(640, 2000);
		scroller.SetPosition(0, 300, -1);
		BaconTexture item = BaconTexture.Create(scroller, "bacon_default");
		item.name = "item";
		item.SetPosition(320, 600, 0);
		item.touchEvent = report;

		Console.WriteLine("tap on the button");
		Frame(320, 936, false);
		Frame(320, 936, true);
		Frame(320, 936, false);

		Console.WriteLine("drag up on the scroller from layout y 900 to 500");
		for (int y = 236; y <= 636; y += 200) Frame(320, y, true);
		Console.WriteLine("scroller at y {0} when released", scroller.y);
		for (int i = 0; i < 120; i++) Frame(320, 636, false);
		Console.WriteLine("scroller ends at y {0:F0} (limits 300 and -864)", scroller.y);
	}
}
