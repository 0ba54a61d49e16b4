/*
 * Starts an Animator through one of three Init overloads, then watches layer 0 each frame until it
 * reaches EndState and runs the caller's callback once with this object. With checkPlaying, the
 * watch first waits for PlayingState, so EndState is only checked after PlayingState has been
 * seen.
 */
using UnityEngine;
using System;

public class AnimatorDeleater : OtoBehavior {
	public enum ANIM_STATE{
		NUTORAL,
		PRE_PLAYING,
		PLAYING
	}

	public string StartState = "Start";
	public string EndState = "End";
	public string PlayingState = string.Empty;

	public bool checkPlaying;
	public Animator myAnimator;
	public ANIM_STATE state;
	public bool isPlaying{
		get;
		private set;
	}
	protected Action<GameObject> CallBack;

	protected override void Awake(){
		base.Awake();
		if(myAnimator == null){
			myAnimator = GetComponent<Animator>();
		}
		isActive = false;
		isPlaying = false;
	}

	public virtual void Init(Action<GameObject> callback){
		InitState(callback);
		myAnimator.Play(StartState);
	}

	public virtual void Init(string intParamName , int intValue , Action<GameObject> callback){
		InitState(callback);
		myAnimator.SetInteger(intParamName, intValue);
	}

	public virtual void Init(string triggerName , Action<GameObject> callback = null){
		InitState(callback);
		myAnimator.SetTrigger(triggerName);
	}

	/// <summary>
	/// Every Init overload goes through here before driving the Animator, replacing any callback
	/// not yet run.
	/// </summary>
	private void InitState( Action<GameObject> callback ){
		isActive = true;
		isPlaying = true;
		CallBack = callback;
		if (checkPlaying) {
			state = ANIM_STATE.PRE_PLAYING;
		} else {
			state = ANIM_STATE.PLAYING;
		}
	}

	private void Update(){
		if(!isActive){
			return;
		}

		// layerCount guards the read of layer 0 on an Animator that has no layers.
		if (myAnimator != null && myAnimator.layerCount > 0) {
			switch (state) {
				case ANIM_STATE.PRE_PLAYING:
					AnimatorStateInfo cstate = myAnimator.GetCurrentAnimatorStateInfo (0);
					if (cstate.IsName (PlayingState)) {
						state = ANIM_STATE.PLAYING;
					}
					break;
				case ANIM_STATE.PLAYING:
					AnimatorStateInfo info = myAnimator.GetCurrentAnimatorStateInfo (0);
					if (info.IsName (EndState)) {
						EndAnimation ();
					}
					break;
			}
		}
	}

	public void SetAnimeSpeed(float speed){
		myAnimator.speed = speed;
	}

	/// <summary>
	/// CallBack is cleared after the call so it runs at most once per Init; isActive stays set, but
	/// the NUTORAL state matches no case in Update.
	/// </summary>
	protected virtual void EndAnimation(){
		isPlaying = false;
		state = ANIM_STATE.NUTORAL;
		if(CallBack != null){
			CallBack(gameObject);
			CallBack = null;
		}
	}
}
