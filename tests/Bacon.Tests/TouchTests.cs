/*
 * xUnit tests that feed simulated mouse frames (Frame) and touch lists (Input.SetTouches,
 * Input.SetMouse) into BaconTouch, then check the result after each step. They cover touch phases,
 * slot reuse, which texture receives a touch, the index passed by a menu button, and how scrollers
 * drag and glide back. BaconTouch.touches, count and use_mouse are static, so each assert depends
 * on the frames that come before it.
 */
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using Xunit;

public class TouchTests : BaconTest {
	[Fact]
	public void MouseAndTouchesFillTheSlots() {
		BaconTouch touch = BaconTouch.touches[0];
		Frame(100, 1000, false);
		Assert.True(touch.isCanceled);
		Frame(100, 1000, true);
		Assert.True(touch.isBegan && touch.isStarted);
		// The y value is flipped: screen y 1000 becomes 136, which is 1136 - 1000.
		Assert.Equal(new Vector3(100, 136, 0), touch.baconPosition);
		Frame(100, 900, true);
		Assert.True(touch.isMoved);
		Assert.False(touch.isStarted);
		Frame(100, 900, true);
		Assert.True(touch.isStationary);
		Frame(100, 900, false);
		Assert.True(touch.isEnded);
		Assert.Equal(new Vector3(100, 136, 0), touch.beganPosition);
		Assert.True(BaconTouch.use_mouse);

		Input.SetTouches(
			new Touch { position = new Vector2(10, 20), phase = TouchPhase.Began },
			new Touch { position = new Vector2(30, 40), phase = TouchPhase.Moved },
			new Touch { position = new Vector2(50, 60), phase = TouchPhase.Began });
		BaconTouch.InputDevice();
		// count reports all three touches, but the slot array keeps its two entries, so the third
		// touch gets no slot.
		Assert.Equal(3, BaconTouch.count);
		Assert.Equal(2, BaconTouch.touches.Length);
		// The Moved touch fills slot 1 and is still marked started, because this is the slot's
		// first frame.
		Assert.True(BaconTouch.touches[1].isMoved && BaconTouch.touches[1].isStarted);
		Assert.Equal(new Vector3(30, 40, 0), BaconTouch.touches[1].position);
		Input.SetTouches(new Touch { phase = TouchPhase.Ended }, new Touch { phase = TouchPhase.Ended });
		BaconTouch.InputDevice();
		Assert.False(BaconTouch.touches[0].isStarted);
		Input.SetTouches();
		BaconTouch.InputDevice();
		// An empty touch list marks the slot that had been in use as canceled.
		Assert.True(BaconTouch.touches[1].isCanceled);
	}

	[Fact]
	public void TouchGoesToTheObjectUnderTheFinger() {
		CreateCamera();
		BaconTexture button = BaconTexture.Create("bacon_default");
		button.SetPosition(320, 568, 0);
		var events = new System.Collections.Generic.List<string>();
		button.touchEvent = (touch, bacon) => events.Add("touch " + bacon.name);
		button.releaseEvent = (touch, bacon) => events.Add("release " + bacon.name);

		Frame(340, 550, true);
		Frame(500, 550, true);
		Frame(510, 550, true);
		Frame(510, 550, false);
		Frame(10, 10, true);
		Frame(10, 10, false);
		// The press at (10, 10) adds no event, so only one touch and one release are recorded.
		Assert.Equal(new[] { "touch bacon_default", "release bacon_default" }, events);
	}

	[Fact]
	public void MenuButtonCallsWithItsIndex() {
		var host = (BaconMonoBehaviour)BaconMonoBehaviour.CreateComponentAndGameObject(typeof(BaconMonoBehaviour));
		var names = new Boo.Lang.List(new object[] { "A{0}", "B{0}" }, true);
		var clicked = new System.Collections.Generic.List<int>();
		Input.SetMouse(new Vector3(240, 1136 - 60, 0), true);
		host.draw_menu(0, 0, names, clicked.Add);
		Input.SetMouse(new Vector3(240, 1136 - 60, 0), false);
		Input.SetMouse(new Vector3(240, 500, 0), true);
		host.draw_menu(0, 0, names, clicked.Add);
		// The first draw_menu call adds nothing, and the later call adds exactly one index, 1.
		Assert.Equal(new[] { 1 }, clicked);
	}

	[Fact]
	public void VerticalScrollerFollowsTheDragAndGlidesBack() {
		CreateCamera();
		var scroller = (BaconVerticalScroller)BaconScroller.Create(BaconScrollType.vertical);
		scroller.SetSize(640, 2000);
		scroller.z = -1;
		BaconTexture item = BaconTexture.Create(scroller, "bacon_default");
		item.SetPosition(320, 568, 0);
		int taps = 0;
		item.touchEvent = (touch, bacon) => taps++;

		Frame(320, 568, true);
		Frame(320, 568, false);
		// The press frame and the release frame each raise touchEvent, which gives two taps.
		Assert.Equal(2, taps);
		Assert.Equal(0, scroller.y);

		Frame(320, 100, true);
		Frame(320, 300, true);
		// Moving the finger from 100 to 300 moves the content by the same 200 in the negative
		// direction.
		Assert.Equal(-200, scroller.y);
		Frame(320, 1100, true);
		// A drag of 1000 moves the content only 932.
		Assert.Equal(-932, scroller.y);
		Frame(320, 1100, false);
		for (int i = 0; i < 5; i++) Frame(320, 1100, false);
		Assert.True(scroller.y > -875);
		for (int i = 0; i < 120; i++) Frame(320, 1100, false);
		// The content settles at 864, which is the 2000 content height minus 1136.
		Assert.Equal(-864, scroller.y, 1);
	}

	[Fact]
	public void HorizontalScrollerIgnoresAVerticalDrag() {
		CreateCamera();
		BaconScroller scroller = BaconScroller.Create(BaconScrollType.horizontal);
		scroller.SetSize(2000, 1136);
		Frame(320, 100, true);
		Frame(320, 600, true);
		Frame(320, 600, false);
		// A purely vertical drag leaves x unchanged.
		Assert.Equal(0, scroller.x);

		Frame(600, 600, true);
		Frame(100, 600, true);
		Assert.Equal(-500, scroller.x);
		Frame(100, 600, false);
		for (int i = 0; i < 5; i++) Frame(100, 600, false);
		Assert.True(scroller.x < -1200);
		for (int i = 0; i < 120; i++) Frame(100, 600, false);
		// It settles at 1360, which is the 2000 width minus 640.
		Assert.Equal(-1360, scroller.x, 1);
	}
}
