/*
 * Makes its camera the shared Bacon camera and narrows the viewport on both sides by marginWidth.
 * On orientation changes it rescales the orthographic size from the value stored in Awake.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BaconCamera : BaconMonoBehaviour {
	protected double default_orthographic_size;

	public void Awake() {
		Bacon.baconCamera = this.camera;
		default_orthographic_size = this.camera.orthographicSize;
		
		float margin = Bacon.marginWidth;
		var rect = this.camera.rect;
		rect.x = margin;
		rect.width = (float)(1.0 - margin * 2.0);
		this.camera.rect = rect;
	}

	public void update_orthographic_size(){
		if(this.UpdatePortraitFlag()){
			if(Bacon.isPortrait){
				this.camera.orthographicSize = (float)default_orthographic_size;
			}else{
				float margin = Bacon.marginHeight;
				// In landscape the default size is scaled by a fixed factor and enlarged by the
				// vertical margin.
				this.camera.orthographicSize = (float)(default_orthographic_size
					* 0.56338028169014087 / (1.0 - margin * 2));
			}
		}
	}
}
