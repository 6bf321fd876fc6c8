/*
 * Runs a swappable per-frame behaviour. update_action installs a Boo callable and resets the
 * counter and timer. Each action() call runs the callable, then advances the frame counter and
 * elapsed time.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class BaconActor : BaconMonoBehaviour {
	protected ICallable act_func;
	protected int action_counter;
	protected float action_timer;

	public BaconActor(){
		act_func = null;
	}

	public int actionCounter {
		get {return action_counter;}
	}

	public float actionTimer {
		get {return action_timer;}
		set {action_timer = value;}
	}

	public bool isFirst {
		get {
			return is_first();
		}
	}

	public void update_action(object act){
		act_func = (ICallable)(act is ICallable ? act : RuntimeServices.Coerce(act, typeof(ICallable)));
		action_counter = 0;
		action_timer = 0;
	}

	public void action(){
		if(act_func != null){
			ICallable func = act_func;
			act_func.Call(new object[0]);
			// If the callable switched to a new action during its call, counter and timer stay at
			// zero for the new one.
			if(RuntimeServices.EqualityOperator(func, act_func)){
				action_counter += 1;
				action_timer += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// The first call sets the counter to 1, so a second check in the same frame returns false;
	/// action() then raises it to 2.
	/// </summary>
	public bool is_first(){
		if(action_counter == 0){
			action_counter = 1;
			return true;
		}
		return false;
	}
}
