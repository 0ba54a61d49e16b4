/*
 * Once isActive is set, waits each frame for the Animation component to stop playing, then
 * destroys the target object or, without isDestroy, deactivates it.
 */
using UnityEngine;

public class AnimationDeleater : OtoBehavior{
	public GameObject targetObject;
	public bool isDestroy;
	public Animation myAnimation;

	protected override void Start(){
		isActive = false;
		// Unassigned fields default to this object and its own Animation.
		if(targetObject == null){
			targetObject = gameObject;
		}
		if(myAnimation == null){
			myAnimation = GetComponent<Animation>();
		}
	}

	protected void Update(){
		if(!isActive){
			return;
		}

		if(myAnimation.isPlaying){
			return;
		}

		EndAnimation();
	}

	protected virtual void EndAnimation(){
		isActive = false;
		if(isDestroy){
			Destroy(targetObject);
		}else{
			targetObject.SetActive(false);
		}
	}
}
