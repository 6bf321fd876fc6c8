using System;
using System.IO;
using UnityEngine;
using Xunit;

// Bacon keeps its state in statics, as a game's scripts do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh 640x1136 portrait screen with no layout objects, no camera and no
/// touch, as a game starts.
/// </summary>
public abstract class BaconTest {
	protected BaconTest() {
		Screen.SetResolution(640, 1136, false);
		UnityEngine.Object.Destroy(BaconPlain.root().gameObject);
		UnityEngine.Object.Destroy(GameObject.Find("BaconCamera"));
		Input.SetTouches();
		Input.SetMouse(Vector3.zero, false);
		BaconTouch.InputDevice();
	}

	/// <summary>
	/// The camera a game sets up: orthographic size 7.1 at z -100, named BaconCamera.
	/// </summary>
	protected static BaconCamera CreateCamera() {
		var go = new GameObject("BaconCamera");
		var camera = (Camera)go.AddComponent(typeof(Camera));
		camera.orthographicSize = 7.1f;
		camera.transform.localPosition = new Vector3(0, 0, -100);
		return (BaconCamera)go.AddComponent(typeof(BaconCamera));
	}

	/// <summary>
	/// One frame as a game's touch script plays it: the mouse at screen (x, y), then input,
	/// touch dispatch and every behaviour's Update.
	/// </summary>
	protected static void Frame(float x, float y, bool pressed) {
		Input.SetMouse(new Vector3(x, y, 0), pressed);
		BaconTouch.InputDevice();
		BaconPlain.UpdateTouchEvent();
		Engine.Step(1 / 60f);
	}

	protected static string Output(Action action) {
		TextWriter output = Console.Out, error = Console.Error;
		var captured = new StringWriter();
		Console.SetOut(captured);
		Console.SetError(captured);
		try {
			action();
		} finally {
			Console.SetOut(output);
			Console.SetError(error);
		}
		return captured.ToString();
	}
}
