/*
 * Single-time note markers expect the whole note span only before judging, and a press then is
 * performed at its own timestamp. OnTailStruck, OnMissed and OnIgnored move the marker into a
 * disappearing state. Outside tuning mode they also show the reward banner and play sounds, and a
 * strike also emits particles. UpdateAppearance then animates the chosen exit each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Ex = System.Math;
using Yield = System.Collections.IEnumerator;

public abstract class OtoPinpointNoteMarker : OtoNoteMarker
{
	public OtoAnimatedAlphaPlural _myspriteAlpha;

	public bool skillCalled;

	protected Vector3  _struckPos;
	protected Transform _tranEventItem;

	protected float disaplearAlphaSpeed 	= 2.0f;
	protected float disaplearScaleSpeed		= 2.0f;
	protected float disaplearItemIconSpeed  = 3.0f;

	#region Mono
	protected OtoPinpointNoteMarker()
	{
	}

	#endregion

	#region OtoNoteMarker

	public override void Initialize(int linenumber, OtoTimeline timeline, int from, int to, OtoNoteEvent note, OtoTempo tempo)
	{
		base.Initialize(linenumber, timeline, from, to, note, tempo);
		
		this.isSyncroTaped = false;
		// Restores the alpha, scale and item icon position that DisapearMove changes during a
		// struck exit.
		if (_myspriteAlpha) {
			_myspriteAlpha.alpha = 1.0f;
		}

		if (_scaler) {
			_scaler.localScale = Vector3.one;
		}

		if (_eventItemSprite)
		{
			_tranEventItem = _eventItemSprite.transform;
			_tranEventItem.localPosition = Vector3.zero;
		}
	}

	protected void SetEventSprite()
	{
	}

	public override void SetDoubleTarget(OtoNoteMarker target, bool isMain = false)
	{
		base.SetDoubleTarget(target, isMain);

	}

	public override OtoTimeSpan Expected(OtoInput input)
	{
		OtoTimeSpan expected = OtoTimeSpan.Never;
		// Unlike the long marker, PERFORMING has no case here, so it expects Never.
		switch (this.State)
		{
		case STATE.INITIAL:
			expected = Note.Spans;
			break;
			
			// アニメ中の期待値はnever
		case STATE.STRUCK_DISAPPEARING:
		case STATE.MISSED_DISAPPEARING:
		case STATE.IGNORED_DISAPPEARING:
			break;
			// アニメ＋判定されて完了
		case STATE.DONE:
			break;
		}
		return expected;
	}

	public override OtoTimeSpan DryInput(OtoInput input, bool isForceTap = false)
	{
		int time = input.Timestamp2;

		// A forced tap becomes a left-flick press from the note start onward.
		if(isForceTap) {
			if (time >= Note.Spans.From) {
				input.Type = OtoInput.TYPE.PRESS;
				input.FlickType = OtoInput.FLICKTYPE.LEFT; 
			}
		}

		switch (this.State)
		{
		case STATE.INITIAL:
			if (input.Type == OtoInput.TYPE.PRESS)
			{
				this.performed = new OtoTimeSpan(time);
			}
			else
			{
				this.performed = OtoTimeSpan.Never;
			}
			break;
			
		case STATE.STRUCK_DISAPPEARING:		
		case STATE.MISSED_DISAPPEARING:		
		case STATE.IGNORED_DISAPPEARING:		
		case STATE.DONE:
			this.isSyncroTaped = false;
			this.performed = OtoTimeSpan.Never;
			break;
			
		case STATE.PERFORMING:
		default:
			this.performed = OtoTimeSpan.Never;
			break;
		}
		
		return this.performed;
	}
	
	public override void OnHeadStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
	{
	}
	public override void OnPerforming(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
	{
		
	}

	public override void OnTailStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false, bool isFinalMarker = false)
	{

		if (Note == null) {
			return;
		}
		OtoGame game = OtoGameRunner.Instance.Game;
		
		// The state is set before the tuning-mode return, so the marker disappears even when no
		// feedback plays.
		State = STATE.STRUCK_DISAPPEARING;
		OnDisapearMareker();

		// A GREAT snaps the marker to its local origin before the position is saved, so the exit
		// animation and particles use that point.
		if(quality == OtoJudge.QUALITY.GREAT) {
			
			this.isPerfectTaped = true;
			this.transform.localPosition = Vector3.zero;
		}
		
		_struckPos = this.transform.position;

		if (game.isTuningMode) {
			return;
		}

		bool isplayeffect = (quality == OtoJudge.QUALITY.GREAT || quality == OtoJudge.QUALITY.GOOD);

		bool isFinishEffect = isFinalMarker;
		
		// Overwritten by every struck marker, so only the latest value remains.
		game._gotFinishNotePerformed = isFinishEffect;
		this.reservedQuality = quality;
		this.popLineNumber   = -1;
		
		// 叩かれたのでターゲットマーカーパフォームド
		OtoStage.Instance.SetTargetMarkerPerformed(this.lineNumber);
			
		//banner = popup
		if(Note.isFlick) {
			// Flick notes show the stage banner at the lane's TimelineSub anchor, and other notes
			// use their own popup.
			OtoStage.Instance.ActivateRewardBanner(quality, this.lineNumber, OtoStage.Instance.Anchors.TimelineSub[this.lineNumber].position, isSkillSupport);
		}
		else {
			PopupRewardBanner(quality, isSkillSupport);
		}
		//effect
		if(!game.Conf.IsSlowDevice) {
			// Devices not marked slow emit particles, using the finish variant only for a final
			// marker judged GREAT or GOOD. Slow devices skip particles, and flick notes there get
			// only the flash sound.
			isFinishParticle = (isFinishEffect && isplayeffect);
			_emitPinpointParticles(game, OtoStage.Instance, quality, ((isFinishEffect && isplayeffect) ? true : false));
		}
		else {
			if(Note.isFlick) {
				game.PlayFlickFlashSound(quality);
			}
		}

		// The press sound is skipped only for flick notes judged GREAT or GOOD.
		if(!Note.isFlick || !isplayeffect) {
			game.PlayMarkerSound(quality, OtoInput.TYPE.PRESS);
		}
	}

	public override void OnMissed(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
	{
		State = STATE.MISSED_DISAPPEARING;
		OnDisapearMareker();
		
		if(OtoGameRunner.Instance.Game.isTuningMode) {
			return;
		}
		
		PopupRewardBanner(quality, isSkillSupport);
		OtoGameRunner.Instance.Game.PlayMarkerSound(quality, OtoInput.TYPE.PRESS);

	}
	
	public override void OnIgnored(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
	{
		State = STATE.IGNORED_DISAPPEARING;
		OnDisapearMareker();

	}
	
	public override void UpdateAppearance(int time)
	{
		base.UpdateAppearance(time);
		
		if (State == STATE.STRUCK_DISAPPEARING)
		{
			// Pins the marker where it was struck on each frame, and the return keeps struck
			// markers out of the missed path below.
			this.transform.position = _struckPos;
			DisapearMove();
			return;
		}

		if(State == STATE.MISSED_DISAPPEARING || State == STATE.IGNORED_DISAPPEARING) {
			DispApearMarker();
		}
	}

	private void DisapearMove() {
		if(this._myspriteAlpha != null) {
			float alpha = this._myspriteAlpha.alpha;
			// At 2 per second, alpha goes from 1 to 0 in 0.5 s while the scale grows from 1 to 2.
			// The item icon rises if isGetItem is set and sinks otherwise, at 3 units per second.
			alpha -= Time.deltaTime * disaplearAlphaSpeed;
			if(alpha <= 0) {
				alpha = 0f;
				DispApearMarker();
			}
			this._myspriteAlpha.alpha = alpha;
		}

		if(_scaler != null) {
			float scale = _scaler.localScale.x;
			scale += Time.deltaTime * disaplearScaleSpeed;
			_scaler.localScale = Vector3.one * scale;	
		}
		
		if (_tranEventItem) {
			if(this.isGetItem) {
				_tranEventItem.localPosition += Vector3.up * Time.deltaTime * disaplearItemIconSpeed;
			}
			else {
				_tranEventItem.localPosition += Vector3.down * Time.deltaTime * disaplearItemIconSpeed;
			}
		}
	}

	#endregion
	
	protected override void _emitPinpointParticles(OtoGame game, OtoStage stage, OtoJudge.QUALITY quality, bool finish=false)
	{
		if (game == null)
		{
			return;
		}

		// The finish particle uses level 0 instead of the level mapped from the judged quality.
		if(finish) {
			stage.UI.ActivateTapEffect(quality, this.lineNumber);
			stage.EmitNormalParticlePool(finish, game.gimicLevel, 0, stage.UIRoot, _struckPos, Vector3.one, Color);
		}
		else {
			stage.UI.ActivateTapEffect(quality, lineNumber);
			stage.EmitNormalParticlePool(finish, game.gimicLevel, OtoStage.Judge2Level(quality), stage.UIRoot, _struckPos, Vector3.one, Color);
		}
	}
}
