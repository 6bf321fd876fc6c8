/*
 * Scroller that starts scrolling only when a drag is more horizontal than vertical.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BaconHorizontalScroller : BaconScroller {
    public override bool isStarted(Vector3 vec) {
        return Mathf.Abs(vec.x) > Mathf.Abs(vec.y);
    }
}
