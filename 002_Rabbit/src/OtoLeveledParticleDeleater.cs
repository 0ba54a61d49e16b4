/*
 * Drives one pooled effect that may combine a ParticleSystem, an Animator and a manual particle.
 * Either Init stores the pool and return callback and defers the start to the next Update, which
 * starts each present effect and sets the animator values listed in startors. Update then ends the
 * effect when the animator reaches EndState, the particle system stops, or no effect exists.
 * EndParticle hands this object and its pool to the stored callback once, and isActive reads true
 * only between start and end.
 */
using System;
using UnityEngine;

public class OtoLeveledParticleDeleater : OtoBehavior{


	public enum ANIMATOR_STATOR{
		STATE,
		TRIGGER,
		INTERGER,
		BOOLEAN,
		NONE
	}

	/// <summary>
	/// Applied in order at start; NONE matches no case there, so it does nothing.
	/// </summary>
	public	ANIMATOR_STATOR[]	startors;
	public	ANIMATOR_STATOR	endStator = ANIMATOR_STATOR.TRIGGER;

	public	ParticleSystem 	myParticle;
	public	Animator		myAnimator;
	public	OtoManualParticleBase myManualParticle;

	public	string	StartState 		= "Start";
	public	string	EndState   		= "End";

	public	string	KeyInteger		= "Index";
	public	string	KeyTrigger 		= "StartAnimation";
	public	string	KeyBoolean		= "isActive";


	public	Color RedColor   = Color.red;
	public	Color BlueColor  = Color.blue;
	public	Color GreenColor = Color.green;

	public bool isStart{
		get;
		protected set;
	}

	public bool isEnd{
		get;
		protected set;
	}

	public float alpha = 1.0f;
	/// <summary>
	/// EndState is not checked until waitTime seconds after ExecInit resets now, which happens only
	/// when an Animator is present.
	/// </summary>
	private float waitTime = 0.1f;
	private float now ;


	/// <summary>
	/// Read-only here: after a fresh Init both flags are false, so this reads false until the
	/// deferred start sets isStart.
	/// </summary>
	public override bool isActive{
		get{ 
			return isStart && !isEnd; 
		}
	}

	public string EndTrigger = "EndLineAnimation";
	public int animatorIndex = 1;


	/// <summary>
	/// Set by the leveled-pool Init; EndParticle calls it in preference to _callBackParticle when
	/// both are set.
	/// </summary>
	private Action<OtoComponentPool<OtoLeveledParticleDeleater> , OtoLeveledParticleDeleater >	_callBackLeveled;
	private OtoComponentPool<OtoLeveledParticleDeleater>										_leveledPool;

	protected Action<OtoComponentPool<OtoBehavior> , OtoBehavior >		_callBackParticle;
	protected OtoComponentPool<OtoBehavior>					_particlePool;

	protected bool isDeleatUpdate;

	public void Init(OtoComponentPool<OtoLeveledParticleDeleater> pool, Action<OtoComponentPool<OtoLeveledParticleDeleater> , OtoLeveledParticleDeleater> callback , int index , bool isDeleteFromUpdate  ){
		_callBackLeveled = callback;
		_leveledPool = pool;
		animatorIndex = index;
		isEnd = false;
		isStart = false;
		isDeleatUpdate = isDeleteFromUpdate;
		// A zero wait makes the next Update run ExecInitAction.
		actionWaitTime = 0;
		waitAction = ExecInitAction;
	}

	/// <summary>
	/// Keeps the animatorIndex already set and ends from Update.
	/// </summary>
	public void Init(OtoComponentPool<OtoLeveledParticleDeleater> pool, Action<OtoComponentPool<OtoLeveledParticleDeleater> , OtoLeveledParticleDeleater> callback){
		Init(pool, callback, animatorIndex, true);
	}

	public void Init( OtoComponentPool<OtoBehavior> pool , Action <OtoComponentPool<OtoBehavior> , OtoBehavior> callback , int index , bool isDeleatFromUpdate){
		_callBackParticle = callback;
		_particlePool = pool;
		animatorIndex = index;
		isEnd = false;
		isStart = false;
		isDeleatUpdate = isDeleatFromUpdate;
		actionWaitTime = 0;
		waitAction = ExecInitAction;
	}

	private void ExecInitAction(){
		SetActivate(true);
		ExecInit();
	}

	public virtual void SetAttribute( OtoAttribute.ATTRIB attribute ){
		if (myManualParticle != null) {
			myManualParticle.ChangeAttribute(attribute);
		}
	}

	public virtual void SetColor( Color color ){
	}

	/// <summary>
	/// Attributes other than these three stay white, and alpha is always replaced by the alpha
	/// field, so RED with alpha 0.5 gives (1, 0, 0, 0.5).
	/// </summary>
	public Color GetAttributeColor(OtoAttribute.ATTRIB attribute){
		Color color = Color.white;
		switch (attribute) {
			case OtoAttribute.ATTRIB.RED:
				color = RedColor;
				break;
			case OtoAttribute.ATTRIB.GREEN:
				color = GreenColor;
				break;
			case OtoAttribute.ATTRIB.BLUE:
				color = BlueColor;
				break;
		}
		color.a = alpha;
		return color;
	}

	protected virtual void ExecInit(){

		isStart = true;

		if (myParticle != null) {
			// Passing true also plays child particle systems.
			myParticle.Play (true);
		}

		if (myManualParticle != null) {
			myManualParticle.effectLevel = animatorIndex;
			// The manual particle reports completion through EndManualParticle, which ends this
			// effect.
			myManualParticle.EmitBurst( EndManualParticle );
		}

		if (myAnimator != null) {

			now = 0;
			myAnimator.enabled =true;

			// startors must be assigned when an Animator is present; for example {TRIGGER,
			// INTERGER} with index 2 fires KeyTrigger and sets KeyInteger to 2.
			foreach (ANIMATOR_STATOR stator in startors) {

				switch (stator) {

					case ANIMATOR_STATOR.STATE:
						myAnimator.Play (StartState);
						break;

					case ANIMATOR_STATOR.TRIGGER:
						myAnimator.SetTrigger (KeyTrigger);

						break;

					case ANIMATOR_STATOR.BOOLEAN:
						myAnimator.SetBool (KeyBoolean , true);
						break;

					case ANIMATOR_STATOR.INTERGER:
						myAnimator.SetInteger( KeyInteger , animatorIndex );
						break;
				}
			}
		}
	}

	private float actionWaitTime ;
	private Action waitAction;

	protected virtual void Update(){

		// The deferred action runs once actionWaitTime is no longer positive and is then cleared,
		// so ExecInitAction runs once per Init.
		if( waitAction != null ){
			if( actionWaitTime > 0 ){
				actionWaitTime -= Time.deltaTime;
			}else{
				waitAction();
				waitAction = null;
			}
		}

		// With an Animator, only the animator decides the end; the particle checks below are
		// skipped.
		if (myAnimator != null) {

			if(now < waitTime){
				now += Time.deltaTime;
				return;
			}

			if(!isStart){
				return;
			}

			if (myAnimator.GetCurrentAnimatorStateInfo (0).IsName (EndState)) {
				EndParticle ();
			}
			return;
		}

		if( myParticle != null ){
			// A particle system that has died out or been stopped ends the effect.
			if( !myParticle.IsAlive() || myParticle.isStopped ){
				EndParticle();
				return;
			}
		}

		// With no Animator and neither particle, the effect ends on the same first Update that
		// started it.
		if( myManualParticle == null && myParticle == null ){
			EndParticle();
		}
	}

	/// <summary>
	/// BOOLEAN clears KeyBoolean only if it is set and needs an Animator; TRIGGER fires EndTrigger;
	/// other kinds do nothing. Update detects the end itself later, when the animator reaches
	/// EndState.
	/// </summary>
	public void EndAnimation(){

		switch (endStator) {
			case ANIMATOR_STATOR.BOOLEAN:
				if (myAnimator.GetBool (KeyBoolean)) {
					myAnimator.SetBool (KeyBoolean, false);
					return;
				}
				break;

			case ANIMATOR_STATOR.TRIGGER:
				SetAnimationTrigger (EndTrigger);
				break;
		}
	}

	public void SetAnimationTrigger( string trigger ){
		if (myAnimator != null && myAnimator.layerCount >0 ) {
			myAnimator.SetTrigger (trigger);
		}
	}

	public  void EndManualParticle( OtoManualParticleBase manualParticle ){
		EndParticle ();
	}

	public void EndParticle(){
		// isEnd lets the manual particle callback and Update both arrive here while the pool
		// callback still runs only once.
		if (!isEnd) {
			SetActivate (false);
			if (_callBackLeveled != null) {
				_callBackLeveled (_leveledPool, this);
			} else if (_callBackParticle != null) {
				_callBackParticle (_particlePool, this);
			}
			isEnd = true;
		}
	}
}
