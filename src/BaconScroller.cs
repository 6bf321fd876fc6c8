/*
 * A draggable container. An invisible plate catches touches, and once a drag passes 4 virtual
 * pixels in a direction that isStarted accepts, Update moves the content with the finger. Past the
 * limits it moves at half speed. On release it projects a target from recent motion, clamps it,
 * and SmoothDamps toward it every frame. The base and horizontal types move x, the vertical type
 * moves y. Create must be used so Init builds the plate before z, width or height are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class BaconScroller : BaconPlain {
	public bool isScroll = true;
	protected readonly float touchEndSpeed = 10.0f;
	protected readonly float touchEndStopTime = 2.5f;
	private readonly int movelengthSq = 16;

	/// <summary>
	/// Indexed by (int)BaconScrollType, so the order must match that enum.
	/// </summary>
	[System.NonSerialized] private static List BaconScrollTypes = new List(new object[] { typeof(BaconVerticalScroller), typeof(BaconHorizontalScroller), null }, true);

	protected BaconTexture plate;
	protected Vector2 firstPosition;
	protected Vector3 newPosition = Vector3.zero;
	protected Vector3 newPositionVelocity = Vector3.zero;
	protected float stopTime;
	protected bool isMove;

	private BaconTouch pre2_touch = new BaconTouch();
	private BaconTouch pre_touch = new BaconTouch();
	private List positions = new List();
	protected bool isScrollStarted;

	protected Vector3 start_root_position;
	protected bool isFirstMove;
	protected int scrollerMask;
	protected bool isTouch;

	public static BaconScroller Create(BaconScrollType type) {
		return Create(BaconPlain.root(), type);
	}

	public static BaconScroller Create(BaconPlain parent, BaconScrollType type) {
		BaconScroller scroller = (BaconScroller)BaconPlain.Create(parent, "BaconScroller", null, (Type)BaconScrollTypes[(int)type]);
		scroller.Init();
		return scroller;
	}

	public override float z {
		set { plate.z = value; }
		get { return plate.z; }
	}

	public int width {
		get { return plate.width; }
		set {
			plate.width = value;
			plate.x = plate.width / 2;
		}
	}

	public int height {
		get { return plate.height; }
		set {
			plate.height = value;
			plate.y = plate.height / 2;
		}
	}

	public void SetSize(int w, int h) {
		width = w;
		height = h;
	}

	public void Start() {
		// The position at Start becomes the left or top scroll limit.
		firstPosition.x = this.x;
		firstPosition.y = this.y;
	}

	public void Update() {
		BaconTouch touch = BaconTouch.touches[0];
		if (isScrollStarted)
			scroll(touch);
		if (isMove)
			scrollTo(newPosition, stopTime);
		if (touch.isBegan || touch.isMoved || touch.isStationary) {
			if (!touch.isStationary)
				positions.Add(touch.baconPosition);
			// Only moving samples are kept, at most two, so positions[0] is one move older than
			// the latest.
			if (positions.Count >= 3)
				positions.RemoveAt(0);
			BaconTouch.Copy(pre2_touch, pre_touch);
			BaconTouch.Copy(pre_touch, touch);
		}

		if (touch.isEnded) {
			Vector3 pos = touch.baconPosition;
			// The flick is measured from two samples back; after a pause the release point itself
			// is used, giving zero travel.
			if (isScrollStarted && positions.Count >= 1 && !pre2_touch.isStationary && !pre_touch.isStationary)
				pos = (Vector3)positions[0];
			// Inertia runs only for a scroller that was touched or started scrolling.
			if (isTouch || isScrollStarted) {
				isMove = true;
				newPositionVelocity = Vector3.zero;
				scrollEnd(touch, pos);
			}
			positions.Clear();
			isScrollStarted = false;
			isTouch = false;
		}
	}

	public void Init() {
		plate = BaconTexture.Create(this, null);
		plate.name = "BaconScrollerPlate";
		plate.touchEvent = (touch, bacon) => touchScroller(touch, (BaconTexture)bacon);

		plate.color = Color.clear;
		plate.SetSize(0, 0);
		plate.gameObject.layer = LayerMask.NameToLayer("BaconScroller");

		scrollerMask = 1 << LayerMask.NameToLayer("BaconIgnore");
		scrollerMask += 1 << LayerMask.NameToLayer("Ignore Raycast");
		scrollerMask += 1 << LayerMask.NameToLayer("BaconScroller");
		// Inverted to hit every layer except these three, so items on the plate get touches but
		// the plate and root do not.
		scrollerMask = ~scrollerMask;
	}

	public virtual void scrollTo(Vector3 position, float time) {
		// The smoothing time is 2.5·dt instead of the argument, about 0.042 s at 60 fps.
		time = touchEndStopTime * dt;
		x = Mathf.SmoothDamp(x, newPosition.x, ref newPositionVelocity.x, time);
	}

	private void touchScroller(BaconTouch touch, BaconTexture plate) {
		if (touch.isStarted && isScroll) {
			isMove = false;
			isTouch = true;
			isFirstMove = true;
			start_root_position.x = x;
			start_root_position.y = y;
		}
		// The direction is decided once per touch, on the first move beyond 4 pixels.
		if (touch.isMoved && isFirstMove) {
			Vector2 diffPos = touch.baconPosition - touch.beganPosition;
			if (diffPos.sqrMagnitude > movelengthSq) {
				isFirstMove = false;
				isScrollStarted = isStarted(diffPos);
			}
		}

		// The touch is passed on to the item under the finger, so content inside the scroller
		// still gets its events.
		GameObject obj = touch.hitObject(GameObject.Find("BaconCamera").camera, scrollerMask);
		if (obj) {
			BaconPlain bacon = obj.GetComponent(typeof(BaconPlain)) as BaconPlain;
			if (bacon.touchEvent != null)
				bacon.touchEvent(touch, bacon);
		}
	}

	public virtual void scroll(BaconTouch touch) {
		float moveX = (touch.baconPosition - touch.beganPosition).x;
		float leftLimit = firstPosition.x;
		// For example, width 1280 on a 640-wide screen gives -640.
		float rightLimit = -(width - Bacon.screen.width);
		float newX = start_root_position.x + moveX;

		// Rubber band: with limit 0, a raw x of 40 becomes 20.
		if (newX > leftLimit) newX = leftLimit + (newX - leftLimit) * 0.5f;
		else if (newX < rightLimit) newX = rightLimit + (newX - rightLimit) * 0.5f;
		x = newX;
	}

	public virtual void scrollEnd(BaconTouch touch, Vector3 position) {
		// Extrapolates tenfold, so a 12-pixel last move aims 120 pixels further, then clamps to
		// the limits.
		newPosition.x = x + (touch.baconPosition - position).x * touchEndSpeed;
		float leftLimit = firstPosition.x;
		float rightLimit = -(width - Bacon.screen.width);
		if (newPosition.x > leftLimit) newPosition.x = leftLimit;
		else if (newPosition.x < rightLimit) newPosition.x = rightLimit;
	}

	public virtual bool isStarted(Vector3 vec) {
		// The base type accepts drags in any direction.
		return true;
	}
}
