/*
 * Vertical scroller that applies the base drag, flick and damping logic to y. Its limits are
 * firstPosition.y and -(height - screen height).
 */
using UnityEngine;
using System;

[System.Serializable]
public class BaconVerticalScroller : BaconScroller {
	public override void scrollTo(Vector3 position, float time) {
		time = touchEndStopTime * BaconMonoBehaviour.dt;
		y = Mathf.SmoothDamp(y, newPosition.y, ref newPositionVelocity.y, time);
	}
	
	public override void scroll(BaconTouch touch) {
		var moveY = (touch.baconPosition - touch.beganPosition).y;
		var upLimit = firstPosition.y;
		// For example, a height of 2272 on a 1136-tall screen gives -1136.
		var downLimit = -(height - Bacon.screen.height);
		var newY = start_root_position.y + moveY;
		
		if(newY > upLimit)
			newY = upLimit + (newY - upLimit) * 0.5f;
		else if(newY < downLimit)
			newY = downLimit + (newY - downLimit) * 0.5f;
		
		y = newY;
	}
	
	public override void scrollEnd(BaconTouch touch, Vector3 position) {
		// The vertical flick moves ten times the last move, clamped like the drag limits.
		newPosition.y = y + (touch.baconPosition - position).y * touchEndSpeed;
		var upLimit = firstPosition.y;
		var downLimit = -(height - Bacon.screen.height);
		
		if(newPosition.y > upLimit) newPosition.y = upLimit;
		else if(newPosition.y < downLimit) newPosition.y = downLimit;
	}
}
