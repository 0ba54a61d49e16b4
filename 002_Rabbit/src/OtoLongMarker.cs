/*
 * Judges and draws a long note, where a press starts it, holding keeps it, and a release or idle
 * input ends it. Flick variants are scored by the last swipe vector. Expected gives the judge the
 * time window the current input should meet for the marker's State. DryInput turns that input into
 * the performed span and updates isReleased, isHeadMissedPerforming, prevFlick and
 * performedVector, which flickBonus later reads. UpdateAppearance runs each frame to place the
 * head, the tail, the line points and the light, and reports the holding sound volume to the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Ex = System.Math;
using Yield = System.Collections.IEnumerator;

public class OtoLongMarker : OtoSpanningNoteMarker
{
	private Vector2 performedVector;

	// -----------------------------------------------------------------
	// OtoNoteMarker

	public override void Initialize(int linenumber, OtoTimeline timeline, int from, int to, OtoNoteEvent note, OtoTempo tempo)
	{
		base.Initialize(linenumber, timeline, from, to, note, tempo);
		base._initializeLine();
		// Clears the vector flickBonus reads, so no swipe recorded before this initialization can
		// raise the bonus.
		performedVector = Vector2.zero;
		InitLine ();

	}

	public override float flickBonus
	{
		get
		{
			// Compares the squared vector length against 2 to 5. For example, (2,1) gives 5, which
			// is not over 5 but is over 4, so the bonus is 1.15. A squared length of 2 or less
			// falls back to the base bonus.
			if(this._isFlick) {
				float leng = performedVector.x * performedVector.x + performedVector.y * performedVector.y;
				float baseLeng = 1.0f;

				if(leng > 5 * baseLeng) {
					return 1.2f;
				}
				else if(leng > 4 * baseLeng) {
					return 1.15f;
				}
				else if(leng > 3 * baseLeng) {
					return 1.1f;
				}
				else if(leng > 2 * baseLeng) {
					return 1.05f;
				}

				return base.flickBonus;
			}
			return base.flickBonus;
		}
	}

	public override OtoTimeSpan Expected(OtoInput input)
	{
		int time = input.Timestamp2;
	
		OtoTimeSpan expected = OtoTimeSpan.Never;
		switch (this.State)
		{
		case STATE.INITIAL:
			// While waiting for the head, the window opens at the note start, and the second bound
			// is Int32.MinValue rather than an end time.
			expected = new OtoTimeSpan(Note.Spans.From, Int32.MinValue);
			break;

		case STATE.PERFORMING:
			switch (input.Type)
			{
			case OtoInput.TYPE.HOLDING:
				// A hold past the end expects the whole span and a hold inside it expects the end
				// point. A hold before the start leaves Never.
				if (time > Note.Spans.To)
				{
					expected = Note.Spans;
				}
				else if (Note.Spans.Covers(time))
				{
					expected = new OtoTimeSpan(Note.Spans.To);
				}
				break;

			case OtoInput.TYPE.PRESS:
				break;

			case OtoInput.TYPE.IDLE:
				expected = Note.Spans;
				break;

			default:
				expected = new OtoTimeSpan(Note.Spans.To);
				break;
			}
			break;

		case STATE.STRUCK_DISAPPEARING:			
		case STATE.MISSED_DISAPPEARING:		
		case STATE.IGNORED_DISAPPEARING:		
		case STATE.DONE:
			break;
		}

		return expected;
	}

	public override OtoTimeSpan DryInput(OtoInput input, bool isForceTap = false)
	{
		int time = input.Timestamp2;

		// Forced taps rewrite the input as a press from the start time and a hold up to the end.
		// After that they become a release with a left flick and vector (10,10), whose squared
		// length of 200 gives the top flickBonus if it is recorded.
		if(isForceTap) {
			switch (this.State) {
			case STATE.INITIAL:
				if(time >= Note.Spans.From) {
					input.Type = OtoInput.TYPE.PRESS;
				}
				break;
			case STATE.PERFORMING:
				{
					if(time <= Note.Spans.To) {
						input.Type = OtoInput.TYPE.HOLDING;
					}
					else {
						input.Type = OtoInput.TYPE.RELEASE;
						input.FlickType = OtoInput.FLICKTYPE.LEFT;
						input.inputVector = new Vector2(10, 10);
					}
				}
				break;
			}
		}

		this.isFlickPress = false;

		switch (this.State)
		{
		case STATE.INITIAL:
			if (input.Type == OtoInput.TYPE.PRESS)
			{
				this.performed = new OtoTimeSpan(time, Int32.MinValue);
			}
			else
			{
				this.performed = OtoTimeSpan.Never;
			}
			break;

		case STATE.PERFORMING:
			switch (input.Type)
			{
			case OtoInput.TYPE.HOLDING:
				if (Note.Spans.Covers(time)) {
					this.performed = OtoTimeSpan.Never;
					if(this._isFlick) {
						if(input.FlickType != OtoInput.FLICKTYPE.OFFSET) {

							int leftTime   = Note.Spans.To - time;
							int totalTime  = Note.Spans.To - Note.Spans.From;
							// Flick notes finish early once at most an eighth of the span is left.
							// For a span of 1000 to 1800 the eighth is 100, so a non-OFFSET hold
							// at 1700 or later is performed as a flick.
							if(leftTime <= (totalTime/8)) {
								this.isReleased   = true;
								this.performed		= new OtoTimeSpan(time);
								this.performed.performType  = OtoTimeSpan.PERFORM_TYPE.FLICK;
								this.performedVector = input.inputVector;
							}
						}
					}
				}
				else {
					this.performed = OtoTimeSpan.Never;
				}
				// Stored on every hold so that a later release judges the flick from the last held
				// vector, not from the release input.
				this.prevFlick = input.inputVector;
				break;
		
			case OtoInput.TYPE.PRESS:
				this.performed = OtoTimeSpan.Never;
				// When isHeadMissedPerforming is set, a new press shows the circle again, but the
				// press itself performs nothing.
				if(this.isHeadMissedPerforming) {
					this.circle.SetActive(true);
				}
				break;

			case OtoInput.TYPE.IDLE:
				
				// While isHeadMissedPerforming is set, going idle performs nothing; otherwise idle
				// ends the hold as a long release at this time.
				if(this.isHeadMissedPerforming){
					this.performed = OtoTimeSpan.Never;
				}
				else{
					this.isReleased   = true;
					this.performed = new OtoTimeSpan(time);
					this.performed.performType  = OtoTimeSpan.PERFORM_TYPE.LONG_RELEASE;
				}
				break;

			default:
				this.isReleased   = true;
				this.isHeadMissedPerforming = false;
				if(this._isFlick) {

					OtoInput.FLICKTYPE flickType = OtoInputPort.Instance.checkFlick(this.prevFlick, this.lineNumber, true);
					if(flickType != OtoInput.FLICKTYPE.OFFSET) {
						this.performedVector = input.inputVector;
						this.performed = new OtoTimeSpan(time);
						this.performed.performType  = OtoTimeSpan.PERFORM_TYPE.FLICK;
					}
					else {
						// A release whose last held vector gives no flick records a point at time
						// 1 instead of the release time.
						this.performed = new OtoTimeSpan(1);
					}
					
				}
				else {
					this.performed = new OtoTimeSpan(time);
					this.performed.performType  = OtoTimeSpan.PERFORM_TYPE.LONG_RELEASE;
				}
				break;
			}
			break;

		case STATE.STRUCK_DISAPPEARING:		
		case STATE.MISSED_DISAPPEARING:		
		case STATE.IGNORED_DISAPPEARING:		
		case STATE.DONE:
			this.performed = OtoTimeSpan.Never;
			break;

		default:
			this.performed = OtoTimeSpan.Never;
			break;
		}
		return this.performed;
	}

	public override void UpdateAppearance(int time)
	{
		base.UpdateAppearance(time);
		if (headDistance > OtoGameRunner.Instance.displayStartDistance) {
			return;
		}
		float taildis = TailDistance(time);
		
		float dis1, dis2;
		dis1 = headDistance;
		dis2 = taildis;

		// Once _isTaped is set, a negative tail distance is held at 0, and any distance above 1 is
		// capped at 1.
		if(_isTaped && taildis < 0) {
			dis2 = 0;
		}
		if(dis2 > 1) {
			dis2 = 1;
		}

		ObjectUpdate(_tail, tailSprite, dis2);
		
		UpdateLightObject(dis2);

		// While headDistance is positive and the marker is still INITIAL, the head sits at its
		// local origin. Otherwise it is pinned to the lane's TimelineSub anchor and the line
		// starts from distance 0.
		if (headDistance > 0 && State == STATE.INITIAL) {
			_head.localPosition = Vector3.zero;
		}
		else {
			dis1 = 0.0f;
			_head.position = OtoStage.Instance.Anchors.TimelineSub[lineNumber].position;
		}

		UpdateLongNoteLine (dis1, dis2);

		if(IsDisappearing) {
			DispApearMarker();
		}

		if(IsPerforming) {
			var dis = GetPerformingSeVolume(dis2);
			// Keeps the loudest volume among the markers updated this frame, and the flag stays
			// true once any performing marker sets it.
			if (dis >= _game.PerformingLongMarkerVolume)
			{
				_game.PerformingLongMarkerVolume = dis;
			}
			_game.IsPerformingLongMarker = _game.IsPerformingLongMarker || IsPerforming;
		}

		_prevTime = time;
	}

	#region private
	private void UpdateLightObject(float taildis)
	{
		if (_tailAlpha && _myspriteLight.gameObject.activeSelf != isVisible)
		{
			_myspriteLight.gameObject.SetActive(isVisible);
		}
				
		if(tailLightSprite)
			SetLightScale(tailLightSprite.transform, taildis);
	}
	private void UpdateLongNoteLine(float headdis, float taildis)
	{
		SetLinePosition (0, _head.localScale.y, _head.position);

		if (useMid) {
			for (int i=1; i<=MiddleCount; i++) {
				
				// Spreads the middle points evenly between head and tail. With perMiddleCount
				// 0.25, head 0 and tail 1, i = 1 to 3 gives 0.25, 0.5 and 0.75. _midd is moved
				// only to read each position.
				float midDis = (taildis - headdis) * i * perMiddleCount + headdis;
				_midd.position = GetPositionFromTimeLine(midDis);
				SetLinePosition (i, 1.0f, _midd.position);

			}

			// The tail takes the index after the last middle point.
			SetLinePosition (MiddleCount + 1, _tail.localScale.y, _tail.position);

		} else {
			SetLinePosition (1, _tail.localScale.y, _tail.position);
		}

		if(_spriteLine != null) {
			_spriteLine.positions = _vectorPositions;
			_spriteLine.UpdatePosition();
		}
	}
	#endregion

	public override void ChangeSprite(OtoStageConf conf)
	{
		base.ChangeSprite(conf);
		if(!this._isFlick) {
			return;
		}

		Sprite flickSprite;
		// Flick notes swap the tail sprite for the variant matching their direction, and keep the
		// current sprite when either side is null.
		if (isLeft)
		{
			flickSprite = conf.flickMarkerSprite;
		}
		else
		{
			flickSprite = conf.flickMarkerSpriteRev;
		}
					
		if(flickSprite != null && this.tailSprite != null) {
			this.tailSprite.sprite = flickSprite;
		}

	}
}
