/*
 * Shows the first N objects of a list, starts the animation at a given index, and reports whether
 * any animation is still playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectActiveControllComponent : ContentsBehaviour {

	public List<GameObject> objList;
	public List<AnimationController> animList;

	public void Init(int limitCount) {
		for (int i=0; i < this.objList.Count; i++) {
			// With limitCount 2 and four objects, only the first two are active.
			UtilComponent.SetActive (this.objList [i], i < limitCount);
		}
	}

	public void PlayAnim(int index, System.Action callBack = null) {
		// Activates the object only if the index is in range and it is inactive, then starts the
		// matching animation when one exists.
		if(this.objList.Count > index && !this.objList[index].activeSelf) {
			UtilComponent.SetActive(this.objList[index], true);
		}
		if(this.animList != null && this.animList.Count > index) {
			this.animList[index].Init(callBack);
		}
	}

	public bool isPlayAnim {
		get {
			// animList must be set, since it is read without a null check here.
			for(int i=0; i<this.animList.Count; i++) {
				if(this.animList[i].isAction) {
					return true;
				}
			}
			return false;
		}
	}
}
