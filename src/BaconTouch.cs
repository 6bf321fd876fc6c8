/// <summary>
/// Gathers up to two input points each frame into a static pair of BaconTouch objects. When there
/// are no touches, the left mouse button stands in as touch 0. InputDevice must run once per frame
/// before touches are read: it fills phase and position, then firstTouchUpdate works out is_started
/// and is_touching and records the began position. baconPosition rescales Unity screen pixels to
/// Bacon.screen size with y flipped to top-down. hitObject raycasts from a camera through a screen
/// point and keeps the last hit in a static field.
/// </summary>
[System.Serializable]
public enum BaconScrollType
{
    vertical,
    horizontal,
    both,
}

[System.Serializable]
public class BaconTouch
{
    [System.NonSerialized]
    protected static bool use_mouse_ = false;

    /// <summary>
    /// Is 1 in mouse mode, otherwise Input.touchCount, which can exceed the two slots that get
    /// filled.
    /// </summary>
    [System.NonSerialized]
    protected static int count_ = 0;
    protected UnityEngine.TouchPhase phase_ = UnityEngine.TouchPhase.Canceled;
    protected UnityEngine.Vector3 position_ = UnityEngine.Vector3.zero;
    /// <summary>
    /// is_touching stays true from the first Began or Moved until Ended; is_started is true only on
    /// the frame the touch starts.
    /// </summary>
    protected bool is_touching = false;
    protected bool is_started = false;

    protected UnityEngine.Vector3 beganPosition_ = UnityEngine.Vector3.zero;

    /// <summary>
    /// Copies every per-touch field, so a caller can keep one frame's state after the shared
    /// touches_ objects are overwritten.
    /// </summary>
    static public void Copy(BaconTouch touch, BaconTouch original)
    {
        touch.phase_ = original.phase_;
        touch.position_ = original.position_;
        touch.is_touching = original.is_touching;
        touch.is_started = original.is_started;
        touch.beganPosition_ = original.beganPosition_;
    }

    // マウス操作中？
    static public bool use_mouse {
        get {
            return use_mouse_;
        }
    }

    static public BaconTouch[] touches {
        get {
            return touches_;
        }
    }


    /// <summary>
    /// Two slots shared program-wide; touches returns this array itself, not a copy.
    /// </summary>
    [System.NonSerialized]
    protected static BaconTouch[] touches_ = new BaconTouch[2]{
        new BaconTouch(), new BaconTouch()
    };

    /// <summary>
    /// Indexed like touches_ and written alongside each slot's beganPosition_.
    /// </summary>
    [System.NonSerialized]
    protected static UnityEngine.Vector3[] beganPositions_ = new UnityEngine.Vector3[2]{
        UnityEngine.Vector3.zero, UnityEngine.Vector3.zero,
    };

    [System.NonSerialized]
    protected static UnityEngine.Vector3 last_mouse_position = UnityEngine.Vector3.zero;

    static public UnityEngine.Vector3[] beganPositions {
        get {
            return beganPositions_;
        }
    }

    //----------------------------------
    static public int count {
        get {
            return count_;
        }
    }

    public UnityEngine.Vector3 position {
        get {
            return position_;
        }
    }

    public UnityEngine.Vector3 baconPosition {
        get {
            var ret = UnityEngine.Vector3.zero;
            ret.x = position_.x * Bacon.screen.width / UnityEngine.Screen.width;
            // Example: with a 1280x720 Unity screen and a 640x360 Bacon.screen, position (640,180)
            // gives x = 320 and y = (720−180)·360/720 = 270.
            ret.y = (UnityEngine.Screen.height - position_.y) * Bacon.screen.height / UnityEngine.Screen.height;
            return ret;
        }
    }

    public bool isBegan{
        get {
            return phase_ == UnityEngine.TouchPhase.Began;
        }
    }

    public bool isEnded{
        get {
            return phase_ == UnityEngine.TouchPhase.Ended;
        }
    }

    public bool isMoved{
        get {
            return phase_ == UnityEngine.TouchPhase.Moved;
        }
    }

    public bool isCanceled{
        get {
            return phase_ == UnityEngine.TouchPhase.Canceled;
        }
    }

    public bool isStationary{
        get {
            return phase_ == UnityEngine.TouchPhase.Stationary;
        }
    }

    public bool isStarted {
        get {
            return is_started;
        }
    }
    
    public UnityEngine.Vector3 beganPosition {
        get {
            return beganPosition_;
        }
    }

    static public void InputDevice()
    {
        // Mouse mode holds only while there are no touches; a touch switches modes on the same
        // frame.
        use_mouse_ = (UnityEngine.Input.touchCount == 0);
        if (use_mouse_)
        {
            count_ = 1;

            // Both slots reset to Canceled each frame, then button events update slot 0; slot 1
            // stays cleared in mouse mode.
            touches_[0].phase_ = UnityEngine.TouchPhase.Canceled;
            touches_[0].position_ = UnityEngine.Input.mousePosition;
            touches_[1].phase_ = UnityEngine.TouchPhase.Canceled;
            touches_[1].position_ = UnityEngine.Vector3.zero;

            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                touches_[0].phase_ = UnityEngine.TouchPhase.Began;
                is_touched = true;
            }

            // When the button goes down and up in the same frame, Ended overwrites Began and
            // is_touched ends false.
            if (UnityEngine.Input.GetMouseButtonUp(0))
            {
                touches_[0].phase_ = UnityEngine.TouchPhase.Ended;
                is_touched = false;
            }

            // Movement while held overwrites Began with Moved; firstTouchUpdate accepts Moved as a
            // start, so the press is still seen.
            if (last_mouse_position != UnityEngine.Input.mousePosition)
            {
                if (is_touched)
                    touches_[0].phase_ = UnityEngine.TouchPhase.Moved;
                last_mouse_position = UnityEngine.Input.mousePosition;
            } else if (is_touched && touches_[0].is_touching) {
                touches_[0].phase_ = UnityEngine.TouchPhase.Stationary;
            }

        } else {
            count_ = UnityEngine.Input.touchCount;
            // Only the first two Unity touches are copied; slots beyond the count are cleared to
            // Canceled at zero.
            for (var i = 0; i < touches_.Length; ++i)
            {
                if (i < count_)
                {
                    var touch = UnityEngine.Input.GetTouch(i);
                    touches_[i].position_ = touch.position;
                    touches_[i].phase_ = touch.phase;
                }
                else
                {
                    touches_[i].phase_ = UnityEngine.TouchPhase.Canceled;
                    touches_[i].position_ = UnityEngine.Vector3.zero;
                }
            }
        }

        // Runs after both branches so the derived flags match this frame's phases.
        firstTouchUpdate();
    }

    static public void firstTouchUpdate()
    {
        for (var i = 0; i < touches_.Length; ++i)
        {
            var touch = touches_[i];
            // Cleared every frame, so is_started stays true for one frame only.
            touch.is_started = false;
            if (!touch.is_touching)
            {
                if (touch.isBegan || touch.isMoved)
                {
                    touch.is_started = true;
                    touch.is_touching = true;

                    touch.beganPosition_ = touch.baconPosition;
                    beganPositions_[i] = touch.baconPosition; // backup
                }
            }
            else
            {
                // Only an Ended phase clears is_touching.
                if (touch.isEnded)
                    touch.is_touching = false;
            }
        }
    }

    //----------------------------------

    [System.NonSerialized]
    static protected bool is_touched = false;

    public UnityEngine.GameObject hitObject(UnityEngine.Camera camera) {
        // Passes the raw Unity screen position, since ScreenPointToRay expects pixel coordinates,
        // not baconPosition.
        return hitObject(camera, position);
    }

    public UnityEngine.GameObject hitObject(UnityEngine.Camera camera, int mask) {
        return hitObject(camera, position, mask);
    }

    static public UnityEngine.GameObject hitObject(UnityEngine.Camera camera, UnityEngine.Vector3 point) {
        // The default mask is built once: 0 means not built yet, and it starts at -1 (all bits)
        // and subtracts the bits of BaconIgnore and Ignore Raycast.
        if(mask__ == 0){
            mask__ = -1;// all
            mask__ = mask__ - (1 <<  UnityEngine.LayerMask.NameToLayer("BaconIgnore"));
            mask__ = mask__ - (1 <<  UnityEngine.LayerMask.NameToLayer("Ignore Raycast"));
        }
        return hitObject(camera, point, mask__);
    }

    [System.NonSerialized]
    protected static int mask__;

    static public UnityEngine.GameObject hitObject(UnityEngine.Camera camera, UnityEngine.Vector3 point, int mask) {
        if (camera == null)
            return null;

        UnityEngine.Ray ray = camera.ScreenPointToRay(point);
        // Casts up to distance 1000 and returns null on a miss; every call overwrites the shared
        // raycast_hit that raycastHit exposes.
        return UnityEngine.Physics.Raycast(ray, out raycast_hit, 1000, mask) ? raycast_hit.transform.gameObject : null;
    }

    [System.NonSerialized]
    protected static UnityEngine.RaycastHit raycast_hit;

    public static UnityEngine.RaycastHit raycastHit {
        get {
            return raycast_hit;
        }
    }
}
