using System;
using Boo.Lang;
using UnityEngine;
using Util;
using Xunit;

public class CoreTests : BaconTest {
	[Fact]
	public void LayoutFollowsTheDeviceOrientation() {
		var bacon = (Bacon)BaconMonoBehaviour.CreateComponentAndGameObject(typeof(Bacon));
		Screen.SetResolution(1536, 2048, false);
		Bacon.InitializeScreen();
		Assert.Equal(640, Bacon.screen.width);
		// A 1536x2048 screen is wider than the 640x1136 layout. Scaled to the full height, the
		// layout is about 1154 pixels wide, which leaves (1536 − 1154) / 2 ≈ 191 pixels, or 0.124
		// of the width, on each side.
		Assert.Equal(0.124, Bacon.marginWidth, 3);
		Assert.Equal(0, Bacon.marginHeight);
		Assert.False(bacon.UpdatePortraitFlag());

		Screen.SetResolution(2048, 1536, false);
		Bacon.InitializeScreen();
		Assert.Equal(1136, Bacon.screen.width);
		Assert.Equal(640, Bacon.screen.height);
		Assert.Equal(new Vector3(568, 320, 0), Bacon.center);
		Assert.Equal(0, Bacon.marginWidth);
		Assert.Equal(0.124, Bacon.marginHeight, 3);
		// The flag is expected to report an orientation change once: true on the first call after
		// the turn to landscape, false on the next.
		Assert.True(bacon.UpdatePortraitFlag());
		Assert.False(bacon.UpdatePortraitFlag());

		Bacon.AutoRotation(false);
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.False(Screen.autorotateToLandscapeLeft);
	}

	[Fact]
	public void CameraKeepsTheLayoutAspect() {
		Screen.SetResolution(1536, 2048, false);
		BaconCamera baconCamera = CreateCamera();
		Camera camera = baconCamera.camera;
		Assert.Same(camera, Bacon.baconCamera);
		Assert.Equal(0.124, camera.rect.x, 3);
		Assert.Equal(0.751, camera.rect.width, 3);

		baconCamera.update_orthographic_size();
		Assert.Equal(7.1f, camera.orthographicSize);
		Screen.SetResolution(2048, 1536, false);
		baconCamera.update_orthographic_size();
		// Landscape shrinks the size to 7.1 × 1536 / 2048 = 5.325, and turning back restores 7.1.
		Assert.Equal(5.325, camera.orthographicSize, 3);
		Screen.SetResolution(1536, 2048, false);
		baconCamera.update_orthographic_size();
		Assert.Equal(7.1f, camera.orthographicSize);
	}

	[Fact]
	public void PlainSitsUnderTheRootInLayoutPixels() {
		BaconPlain plain = BaconPlain.Create("plain");
		plain.SetPosition(640, 100, -2);

		Transform root = BaconPlain.root().transform;
		Assert.Same(root, plain.transform.parent);
		Assert.Equal(-4, root.localPosition.x);
		Assert.Equal(7.1, root.localPosition.y, 5);
		Assert.Equal(LayerMask.NameToLayer("BaconIgnore"), root.gameObject.layer);
		// At 80 layout pixels per unit (1136 / 2 / 7.1), x 640 is 8 units right of the root and y
		// 100 is 1.25 units down. The root sits at the top-left corner (−4, 7.1), and z passes
		// through unchanged.
		Assert.Equal(new Vector3(8, -1.25f, -2), plain.transform.localPosition);
		Assert.Equal(640, plain.x);
		Assert.Equal(8, plain.gameObject.layer);
		Assert.Equal("Bacon", plain.tag);
	}

	[Fact]
	public void ActorCountsFramesUntilTheActionChanges() {
		var actor = (BaconActor)BaconMonoBehaviour.CreateComponentAndGameObject(typeof(BaconActor));
		// Time.deltaTime becomes 0.5, so two action calls give the 1.0 timer asserted below.
		Engine.Step(0.5f);
		var idle = new CallableAction(() => { });
		actor.update_action(idle);
		actor.action();
		actor.action();
		Assert.Equal(2, actor.actionCounter);
		Assert.Equal(1.0f, actor.actionTimer);
		Assert.False(actor.isFirst);

		// An action that switches the action while it runs resets the counter and timer to zero,
		// and isFirst then reads true once and false after.
		actor.update_action(new CallableAction(() => actor.update_action(idle)));
		actor.action();
		Assert.Equal(0, actor.actionCounter);
		Assert.Equal(0, actor.actionTimer);
		Assert.True(actor.isFirst);
		Assert.False(actor.isFirst);
	}

	[Fact]
	public void LazyActionCallsOnceAfterItsWait() {
		int calls = 0;
		LazyAction action = LazyAction.Create(0.12f, new CallableAction(() => calls++));
		// Two steps give 0.10 seconds, under the 0.12 wait. The third step passes it, and the
		// fourth shows the call is not repeated and the object is destroyed.
		Engine.Step(0.05f);
		Engine.Step(0.05f);
		Assert.Equal(0, calls);
		Engine.Step(0.05f);
		Engine.Step(0.05f);
		Assert.Equal(1, calls);
		Assert.False(action);
	}

	[Fact]
	public void HelpersConvertAsCommented() {
		Engine.Step(1.0f);
		Assert.Equal(1.0f / 15.0f, BaconMonoBehaviour.dt);
		Assert.Equal(12, BaconMonoBehaviour.ToInteger("12"));
		Assert.Equal(2.5, BaconMonoBehaviour.ToInteger(2.5));
		Assert.Throws<FormatException>(() => BaconMonoBehaviour.ToInteger("x"));
		Assert.Equal(3, BaconMonoBehaviour.clamp(5, 0, 3));
		Assert.Equal("only", BaconMonoBehaviour.sample(new List(new object[] { "only" }, true)));

		Screen.SetResolution(1080, 1920, false);
		Bacon.InitializeScreen();
		// Screen y runs up from the bottom and layout y runs down from the top. So screen y 0 is
		// layout y 1136, and layout (320, 0) is the top middle of a 1080x1920 screen.
		Assert.Equal(1136, BaconMonoBehaviour.Screen2Bacon(Vector3.zero).y);
		Assert.Equal(new Vector3(540, 1920, 0), BaconMonoBehaviour.Bacon2Screen(320, 0));

		Component actor = BaconMonoBehaviour.CreateComponentAndGameObject(typeof(BaconActor));
		Assert.Equal("BaconActor", actor.name);
		actor.name = "helpers";
		Assert.Same(actor, BaconMonoBehaviour.FindComponent("helpers", typeof(BaconActor)));
	}

	[Fact]
	public void LogPrintsOnlyInDebugBuilds() {
		string output = Output(() => {
			// isDebugBuild is a static shared by every test, so it is set back to true inside the
			// capture.
			Debug.isDebugBuild = false;
			UtilModule.Log("log");
			UtilModule.LogWarning("warning");
			UtilModule.LogError("error");
			Debug.isDebugBuild = true;
			UtilModule.LogError("shown");
		});
		Assert.Equal("shown" + Environment.NewLine, output);
	}
}
