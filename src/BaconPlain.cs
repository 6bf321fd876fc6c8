/*
 * Base node of a 2D scene graph. Each BaconPlain is a GameObject placed under a shared root that
 * is shifted by half the virtual screen. Children are positioned in virtual pixels, with y
 * pointing down, and converted to world units. Static touch dispatch raycasts the first touch
 * against the masked layers. It calls touchEvent on the hit node and releaseEvent on the previous
 * node once the touch leaves it.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using System;

public delegate void TouchEvent(BaconTouch touch, BaconPlain bacon);

[System.Serializable]
public class BaconPlain : BaconMonoBehaviour {
	/// <summary>
	/// -1 marks a layer index not looked up yet; each index is cached on first use.
	/// </summary>
	[System.NonSerialized] protected static int bacon_layer = -1;
	[System.NonSerialized] protected static int bacon_ignore_layer = -1;
	[System.NonSerialized] protected static BaconPlain root_ = null;
	/// <summary>
	/// Zero means the mask has not been built yet.
	/// </summary>
	[System.NonSerialized] protected static int bacon_mask_ = 0;

	protected Hash params_;
	protected TouchEvent touch_event;
	protected TouchEvent release_event;
	protected float x_ = 0, y_ = 0;

	public BaconPlain(){
		params_ = new Hash();
		touch_event = null;
		release_event = null;
	}
	
	public static int baconLayer {
		get {
			if (bacon_layer == -1) {
				bacon_layer = LayerMask.NameToLayer ("Bacon");
			}
			return bacon_layer;
		}
	}

	public static int baconIgnoreLayer {
		get {
			if (bacon_ignore_layer == -1) {
				bacon_ignore_layer = LayerMask.NameToLayer ("BaconIgnore");
			}
			return bacon_ignore_layer;
		}
	}
	
	public Material material { get {return this.renderer.material;} }

	public Color color {
		get {
			return this.material.color;
		}
		set{
			this.material.color = value;
		}
	}

	public Hash @params {
		get { return params_; }
		set { params_ = value; }
	}

	public TouchEvent touchEvent {
		get { return touch_event; }
		set { touch_event = value; }
	}

	public TouchEvent releaseEvent {
		get { return release_event; }
		set { release_event = value; }
	}

	public virtual float x {
		get { return x_; }
		set {
			x_ = value;
			var pos = this.transform.localPosition;
			// X is stored in virtual pixels; 80 pixels become 1.0 world unit.
			pos.x = value * Bacon.Pixel2Scale;
			this.transform.localPosition = pos;
		}
	}

	public virtual float y {
		get { return y_; }
		set {
			y_ = value;
			var pos = this.transform.localPosition;
			// Y is negated so larger values move down, for example y = 160 gives localPosition.y =
			// -2.0.
			pos.y = value * -Bacon.Pixel2Scale;
			this.transform.localPosition = pos;
		}
	}

	public virtual float z {
		get { return this.transform.localPosition.z; }
		set {
			var pos = this.transform.localPosition;
			pos.z = value;
			this.transform.localPosition = pos;
		}
	}

	public static BaconPlain Create(string name){
		return Create(root(), name);
	}
	
	public static BaconPlain Create(BaconPlain parent, string name) {
		return Create(parent, name, null);
	}

	public static BaconPlain Create(BaconPlain parent, string name, GameObject prefab) {
		return Create(parent, name, prefab, typeof(BaconPlain));
	}

	/// <summary>
	/// A given prefab is instantiated and renamed; otherwise an empty GameObject is made. klass
	/// must derive from BaconPlain, or the as-cast gives null and reset_params throws.
	/// </summary>
	public static BaconPlain Create(BaconPlain parent, string name, GameObject prefab, Type klass) {
		GameObject go;
		if(prefab){
			go = GameObject.Instantiate(prefab) as GameObject;
			go.name = name;
		}else{
			go = new GameObject(name);
		}
		
		if (parent != null) { go.transform.parent = parent.transform; }
		BaconPlain new_plain = go.AddComponent(klass) as BaconPlain;
		new_plain.reset_params();
		return new_plain;
	}

	public static BaconPlain root(){
		// Created once, on first use. Putting the root on BaconIgnore keeps it out of bacon_mask
		// raycasts.
		if (root_ == null) {
			root_ = BaconPlain.Create (null, "BaconRoot");
			root_.tag = null;
			root_.gameObject.layer = LayerMask.NameToLayer("BaconIgnore");
			ResetRoot ();
		}
		return root_;
	}

	#region static method
	public static void ResetRoot(){
		Bacon.InitializeScreen();
		// In portrait this shifts the root by (-320, -568) pixels, so a child at (0, 0) sits at
		// world (-4.0, 7.1).
		root().x = Bacon.screen.width / -2;
		root().y = Bacon.screen.height / -2;
	}

	public static void UpdateTouchEvent(){
		update_touch_event(BaconTouch.touches[0]);
	}

	public static int bacon_mask {
		get {
			if(bacon_mask_ == 0){
				// Adds the bits of the three touchable layers.
				bacon_mask_ += 1 << LayerMask.NameToLayer("Bacon");
				bacon_mask_ += 1 << LayerMask.NameToLayer("BaconScroller");
				bacon_mask_ += 1 << LayerMask.NameToLayer("UnitCard");
			}
			return bacon_mask_;
		}
	}
	/// <summary>
	/// Sends began, moved and ended touches to the BaconPlain hit on the mask layers.
	/// release_touched_bacon then releases any earlier touched object that is no longer under the
	/// finger.
	/// </summary>
	public static void update_touch_event(BaconTouch touch){
		// Bacon.baconCamera が見つからないとき
		if(!Bacon.baconCamera){ return; }

		// Stationary touches are skipped, so holding still sends no repeated events.
		if(touch.isEnded || touch.isBegan || touch.isMoved){
			GameObject obj = touch.hitObject(Bacon.baconCamera, bacon_mask);
			if (obj) {
				BaconPlain bacon = obj.GetComponent(typeof(BaconPlain)) as BaconPlain;
				if (!bacon) {
					print ("obj.name => " + obj.name);
				}
				if (bacon && bacon.touchEvent != null){
					bacon.touchEvent (touch, bacon);
				}
				// Hits without a BaconPlain still release the earlier node, because bacon is null
				// there.
				release_touched_bacon(touch, bacon);
				touched_bacon = bacon;
			} else {
				release_touched_bacon(touch, null);
			}
		}
	}
	[System.NonSerialized] protected static BaconPlain touched_bacon = null;
	public static void release_touched_bacon(BaconTouch touch, BaconPlain bacon){
		// Fires at most once per touched node, only when a different node or nothing is hit, then
		// forgets it.
		if (touched_bacon && bacon != touched_bacon) {
			if (touched_bacon.releaseEvent != null){
				touched_bacon.releaseEvent(touch, touched_bacon);
			}
			touched_bacon = null;
		}
	}
	#endregion

	#region public method
	public void SetPosition(Vector3 pos) {
		x = pos.x;
		y = pos.y;
		z = pos.z;
	}
	
	public void SetPosition(int x,int y,object z) {
		this.x = x;
		this.y = y;
		// The boxed Boo value is unboxed to a float depth.
		this.z = RuntimeServices.UnboxSingle(z);
	}
	
	public void reset_params() {
		// The Bacon layer lets the touch raycast find this node; the position starts at the
		// parent's origin.
		this.gameObject.layer = BaconPlain.baconLayer;
		this.gameObject.tag = "Bacon";
		this.x = 0;
		this.y = 0;
	}
	#endregion
}
