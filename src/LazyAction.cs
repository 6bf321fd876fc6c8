/*
 * Runs a callable once after a delay. Create spawns a GameObject, Update counts down with capped
 * dt, then calls func and destroys the object. CallableAction wraps an Action as a Boo ICallable.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class LazyAction : BaconMonoBehaviour {
	protected float wait_timer;
	protected ICallable act_func = null;
	protected bool is_finished;

	public object func {
		set {
			act_func = (ICallable)(value is ICallable ? value : RuntimeServices.Coerce(value, typeof(ICallable)));
		}
	}

	public static LazyAction Create(float wait) {
		GameObject go = new GameObject("LazyAction");
		LazyAction action = (LazyAction)go.AddComponent(typeof(LazyAction));
		action.init(wait);
		return action;
	}

	public static LazyAction Create(float wait, ICallable func) {
		LazyAction action = Create(wait);
		action.act_func = func;
		return action;
	}

	public void init(float wait) {
		wait_timer = wait;
	}

	public void Update() {
		// Because dt is capped, slow frames can stretch the real wait beyond wait.
		wait_timer -= dt;
		// is_finished stops a second call in the same frame, because Destroy takes effect only at
		// the end of the frame.
		if (wait_timer <= 0 && !is_finished) {
			act_func.Call(new object[0]);
			Destroy(gameObject);
			is_finished = true;
		}
	}
}

public class CallableAction : ICallable {
	private readonly Action action;

	public CallableAction(Action action) {
		this.action = action;
	}

	public object Call(object[] args) {
		action();
		return null;
	}
}
