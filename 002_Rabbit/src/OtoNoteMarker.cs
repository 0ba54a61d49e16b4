/*
 * Marker tied to a note event: its head and tail distances come from the note's span, and its
 * travel time is the visible span minus the note's own length. Initialize stores the note and
 * tempo before calling the base, because the base computes the inverse duration from the note's
 * span; it then resets the performed span and runs the flick bullet and particle routines with
 * IGNORED. Input stores the result of DryInput in performed, which later DryInput calls return
 * until the next Input.
 */
using System;
using System.Linq;
using UnityEngine;

public abstract class OtoNoteMarker : OtoMarker2 {
	public  OtoNoteEvent Note{get; protected set; }
	protected OtoTimeSpan performed;
	
	public bool _isUserAttack{ get; protected set; }
	
	protected float InvSecondsPerBeat = 1;

	public bool isGetItem { get; private set; }
	
	public abstract void OnHeadStruck(int time,OtoJudge.QUALITY quality, bool isSkillSupport = false);
	public abstract void OnPerforming(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false);
	public abstract void OnTailStruck(int time,OtoJudge.QUALITY quality, bool isSkillSupport = false, bool isFinalMarker = false );
	public abstract void OnMissed(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false);
	public abstract void OnIgnored(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false);
	
	public bool isFlickPress;
	
	public virtual bool isPerformMarker{
		get {
			return true;
		}
	}

	public override void SetSpriteFromGameMode( SPRITE_STATE mode, OtoAttribute.ATTRIB attribute, bool playFlg, int time ) {
		if ( playFlg ) {
		}
		base.SetSpriteFromGameMode( mode, attribute, playFlg, time );
	}
	
	public void SetAttribute( OtoAttribute.ATTRIB i_attribute ) {
		Attribute = i_attribute;
	}
	
	///　テクスチャサイズにマーカーサイズを合わせる時の計算に使う
	protected Vector3 GetTextureSizeFromTexture( Texture tex ) {
		return new Vector3( tex.width, tex.height, 1.0f );
	}
		
	public override int OnlineDuration{
		get {
			// Example: a visible span of 3000 and a note span of 500 give an OnlineDuration of
			// 2500, so a hold's length does not slow its travel.
			int duration = (int)(VisibleSpan.Duration - Note.Spans.Duration);
			return duration;
		}
	}

	public override float HeadDistance(int time) {
		// Without a note both distances are 1.0, the start of the path.
		if (Note == null) return 1.0f;
		return OnlineDistance(Note.Spans.From, time);
	}
	
	public override float TailDistance(int time) {
		if (Note == null) return 1.0f;
		return OnlineDistance(Note.Spans.To, time);
	}
	
	public virtual void Initialize(int linenumber, OtoTimeline timeline, int from, int to, OtoNoteEvent note, OtoTempo tempo) {
		// Note must be set before base.Initialize, since OnlineDuration reads Note.Spans.
		Note = note;
		_isUserAttack = true;
		isReleased = false;
		InvSecondsPerBeat = (float)tempo.InvSecondsPerBeat;
		
		base.Initialize(linenumber, timeline, from, to, tempo );
		isGetItem = false;
		// Never marks that no input has been taken yet.
		performed = OtoTimeSpan.Never;
		
		// With IGNORED the bullet is created and deleted at once and the particle routine gets no
		// real quality.
		GetFlickBullet( OtoStage.Instance, OtoJudge.QUALITY.IGNORED, 0 );
		_emitPinpointParticles( OtoGameRunner.Instance.Game, OtoStage.Instance, OtoJudge.QUALITY.IGNORED );
	}
	
	public virtual void ChangeSprite( OtoStageConf conf ) {
		
	}

	/// <summary>
	/// 見かけ上の位置と合わせるために想定される入力時刻を返す。
	/// 表示スピードが滑らかになる代わりに、物理判定なノーツではmarkerの位置と
	/// 実際にタップした位置には差ができるようになる。
	/// </summary>
	/// <returns>The expected.</returns>
	/// <param name="input">Input.</param>
	public virtual OtoTimeSpan Expected(OtoInput input) { return Note.Spans; }
	public OtoTimeSpan Input (OtoInput input, bool isForceTap = false ) {
		// performed is overwritten on every call, so only the latest input is kept.
		performed = DryInput(input, isForceTap );
		return performed;
	}
	
	public OtoTimeSpan DryInput() {
		return performed;
	}
	public virtual OtoTimeSpan DryInput(OtoInput input, bool isForceTap = false ) {
		// The base ignores the input and returns the stored span.
		return DryInput();
	}
	
	protected void OnDestroy() {
		 StopAllCoroutines( );
	}
	
	protected OtoFlickBullet GetFlickBullet( OtoStage stage, OtoJudge.QUALITY quality, int hitTime  ) {
		OtoFlickBullet bullet = stage.ActivateFlickBullet( quality, transform.position );
		// An IGNORED quality hands the bullet straight back to the stage and returns null.
		if( quality == OtoJudge.QUALITY.IGNORED ) {
			stage.DeleteFlickBullet( bullet );
			return null;
		}
		OtoMarker2.Reparent( bullet.transform, stage.UIRoot.root );
		bullet.gameObject.SetActive( true );
		// The bullet lives two beats past the hit: with SamplesPerBeat 22050 and hitTime 100000,
		// maxTime is 144100.
		int maxTime = hitTime + (int)gameTempo.SamplesPerBeat * 2;
		// stage.DeleteFlickBullet is passed as the callback that returns the bullet once it is
		// done.
		bullet.ReserveInitBullet( stage.DeleteFlickBullet, quality, stage.GetFlickPosition( lineNumber, stage.Anchors.FlickBulletPositions ).position, lineNumber, hitTime, maxTime );
		return bullet;
	}
	
	public void GetItem () {
		isGetItem = true;
	}
	
	public override void SetActivate( bool isActive ) {
		base.SetActivate( isActive );
		// Deactivation advances a pending banner's countdown, and shows it if the countdown is
		// already at zero.
		if( !isActive ) {
			PopUpReservedBanner();
		}			
	}
}
