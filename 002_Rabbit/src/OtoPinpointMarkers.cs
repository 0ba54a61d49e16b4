/*
 * Concrete pinpoint note markers built on OtoPinpointNoteMarker, each overriding only the hooks it
 * needs. OtoFlickMarker does the main work. DryInput records the flick's vector and time while the
 * marker is INITIAL, flickBonus turns the length of that vector into a score multiplier, and
 * _emitPinpointParticles later uses the same vector and time to launch a flick bullet.
 * OtoDummyMarker skips base setup and disappears on any strike or miss. OtoLineMarker is moved and
 * scaled from a distance value instead of note timing.
 */
using UnityEngine;

public abstract class OtoAttributeMarker : OtoPinpointNoteMarker
{
}

public class OtoBonusMarker : OtoPinpointNoteMarker
{
	/// <summary>
	/// Empty override, so the base Awake setup does not run for bonus markers, including
	/// OtoGhostMarker, which inherits it.
	/// </summary>
	protected override void Awake()
	{
	}
}

public class OtoCounterMarker : OtoPinpointNoteMarker
{
}


public class OtoCriticalMarker : OtoPinpointNoteMarker
{
	public override void OnTailStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false, bool isFinalMarker=false)
	{
		// Passes false for isSkillSupport whatever the caller gave, and does not forward
		// isFinalMarker.
		base.OnTailStruck(time, quality, false);
		bool isHit = (quality == OtoJudge.QUALITY.GREAT);
		if(isHit) {}
	}

	public override void OnMissed(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
	{
		base.OnMissed(time, quality, false);
	}
}


public class OtoDummyMarker : OtoPinpointNoteMarker
{
	public override bool isDummy { get { return true; } }

	/// <summary>
	/// Empty override keeps the base Awake from running for dummy markers.
	/// </summary>
	protected override void Awake()
	{
	}

	/// <summary>
	/// Sets only Note and State and does not call the base Initialize, so the line number,
	/// timeline, span and tempo are not stored on a dummy.
	/// </summary>
	public override void Initialize(int linenumber, OtoTimeline timeline, int from, int to, OtoNoteEvent note,OtoTempo tempo)
	{
		Note = note;
		State = OtoMarker2.STATE.INITIAL;
	}

	public override void SetDoubleTarget(OtoNoteMarker target, bool isMain=false)
	{
	}

	/// <summary>
	/// A dummy is never judged; striking or missing it only advances its disappearance.
	/// </summary>
	public override void OnTailStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false, bool isFinalMarker=false)
	{
		DispApearMarker();
	}

	public override void OnMissed(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
	{
		DispApearMarker();
	}

	public override void UpdateAppearance(int time)
	{
		// Does not call the base, so a dummy is only animated while it is disappearing.
		if (IsDisappearing == true) { DispApearMarker(); }
	}
}

// This class implements regular flick markers.

public class OtoFlickMarker : OtoPinpointNoteMarker
{
	/// <summary>
	/// Direction this marker expects; ALL accepts any flick direction other than OFFSET.
	/// </summary>
	public OtoInput.FLICKTYPE Flicktype;
	/// <summary>
	/// Vector of the accepted flick, cleared in Initialize and reused by flickBonus and the flick
	/// bullet.
	/// </summary>
	private UnityEngine.Vector2 performedVector;
	/// <summary>
	/// Timestamp of the accepted flick, handed to GetFlickBullet.
	/// </summary>
	private int hitTime;

	public override bool isSyncroTaped
	{
		get { return base.isSyncroTaped; }
		// Setting the synchro-tap flag also sets isFlickPress to the same value.
		set { isFlickPress = value; base.isSyncroTaped = value; }
	}

	public override float flickBonus {
		get {
			// Despite its name this is the squared length of the flick vector, so the thresholds
			// are squared too: 7500, 4950, 3300 and 1650. For example, a vector of (60, 40) gives
			// 5200, which passes 4950 and returns 1.15.
			float speed = performedVector.x * performedVector.x + performedVector.y * performedVector.y;
			float standardFlickTime = 1500f;
			if(speed > 5.0f * standardFlickTime) return 1.2f;
			if(speed > 3.3f * standardFlickTime) return 1.15f;
			if(speed > 2.2f * standardFlickTime) return 1.1f;
			if(speed > 1.1f * standardFlickTime) return 1.05f;
			return 1.0f;
		}
	}
		
	public override void Initialize(int linenumber, OtoTimeline timeline, int from, int to, OtoNoteEvent note,OtoTempo tempo)
	{
		base.Initialize(linenumber, timeline, from, to, note,tempo);
		// Clears flick state so a reused marker starts with no recorded flick.
		isFlickPress = false;
        this.performedVector = UnityEngine.Vector2.zero;
	}
   
	public override void ChangeSprite(OtoStageConf conf)
	{
		base.ChangeSprite(conf);
		
		// Left-facing markers take flickMarkerSprite and others take the reversed sprite; a null
		// sprite in the config leaves the current one in place.
		UnityEngine.Sprite picked = null;
		if (isLeft) {
			picked = conf.flickMarkerSprite;
		}
		else {
			picked = conf.flickMarkerSpriteRev;
		}
		
		if (picked != null && _mysprite != null) {
			_mysprite.sprite = picked;
		}
	}
	
	public override OtoTimeSpan DryInput(OtoInput input,bool isForceTap=false)
	{
		int time = input.Timestamp2;

		// A forced tap at or after the note's start is turned into a flick press in this marker's
		// direction (left for an ALL marker) so it passes the flick checks below.
		if ( isForceTap && ( time >= Note.Spans.From ) ) {
			input.Type = OtoInput.TYPE.PRESS;
			input.FlickType = ( Flicktype == OtoInput.FLICKTYPE.ALL ) ? OtoInput.FLICKTYPE.LEFT : Flicktype;
		}

		switch (State) {
				
			// This marker hasn't waited for flick yet.
            case OtoMarker2.STATE.INITIAL:
                // ALL markers accept any non-OFFSET flick; other markers need the exact direction.
                if (Flicktype == OtoInput.FLICKTYPE.ALL && input.FlickType != OtoInput.FLICKTYPE.OFFSET) {
                    performed = new OtoTimeSpan(time);
                    performedVector = input.inputVector;
                    performed.performType = OtoTimeSpan.PERFORM_TYPE.FLICK;
                    hitTime = time;
                } else if (input.FlickType == Flicktype) {
                    performed = new OtoTimeSpan(time);
                    performedVector = input.inputVector;
                    performed.performType = OtoTimeSpan.PERFORM_TYPE.FLICK;
                    hitTime = time;
                } else if (input.FlickType != OtoInput.FLICKTYPE.OFFSET) {
                    performed = new OtoTimeSpan(time); // actually it's false
                    performed.performType = OtoTimeSpan.PERFORM_TYPE.FLICK;
                } else {
                    performed = OtoTimeSpan.Never;
                }
                break;
				
			// These cases mean this marker has judged, not reacted to flicks.
			case OtoMarker2.STATE.STRUCK_DISAPPEARING:
			case OtoMarker2.STATE.MISSED_DISAPPEARING:
			case OtoMarker2.STATE.IGNORED_DISAPPEARING:
			case OtoMarker2.STATE.DONE:
				// Once judged, the marker clears its flick-press flag and ignores further input.
				isFlickPress = false;
				performed = OtoTimeSpan.Never;
				break;
				
			// This case usually doesn't occur, don't care.
			case OtoMarker2.STATE.PERFORMING:
			default:
				performed = OtoTimeSpan.Never;
				break;
		}
		return performed;
	}

	protected override void _emitPinpointParticles(OtoGame game, OtoStage stage, OtoJudge.QUALITY quality, bool finish)
	{
		if(quality == OtoJudge.QUALITY.GREAT || quality == OtoJudge.QUALITY.GOOD) {
			int effectType = 0;
			if(quality == OtoJudge.QUALITY.GREAT) effectType = 1;	// GREAT:1 , GOOD:0
			// Slow devices skip the visual effect and the bullet and only play the flash sound.
			if(!game.Conf.IsSlowDevice) {
				stage.UI.ActivateFlickEffect(game, quality, effectType, this.lineNumber);
				// The bullet is placed at the marker sprite and initialised with the recorded
				// flick vector.
				OtoFlickBullet bullet = GetFlickBullet(OtoStage.Instance, quality, hitTime);
				bullet.transform.position = this._mysprite.transform.position;
				bullet.InitBullet(OtoFlickBullet.MARKER_TYPE.FLICK, this.performedVector);
			} else {
				OtoGameRunner.Instance.Game.PlayFlickFlashSound(quality);
			}
		} else if(quality == OtoJudge.QUALITY.DAMAGED) {
			stage.UI.ActivateFlickEffect(game, quality, 0, this.lineNumber);
		}

		// Normal particles are emitted for every quality; a finish emission uses level 0 and a
		// clear colour.
		int mgLevel = finish ? 0 : OtoStage.Judge2Level(quality);
		OtoStage.Instance.EmitNormalParticlePool(finish, game.GetGimicLevel(), mgLevel, OtoStage.Instance.UIRoot, this._struckPos, UnityEngine.Vector3.one, finish ? UnityEngine.Color.clear : this.Color);
	}

	public override void SetDoubleTarget(OtoNoteMarker target, bool isMain=false)
	{
		base.SetDoubleTarget(target, isMain);
	}
}

// This class implements ghost markers.
public class OtoGhostMarker : OtoBonusMarker
{
}

public class OtoLineMarker : OtoPinpointNoteMarker
{
	private bool isLocalLeft;
	private float scaleRate = 1.5f;
	private float outerAddPosX = 12;

	public string outerSpriteName = "line-out";
	public string innerSpriteName = "line-in";

	public void InitializeLineMarker( int lineNumber, OtoTimeline timeline )
	{
		Timeline = timeline;

		if ( ( lineNumber == 0 ) || ( lineNumber == 3 ) ) {
			_lineRate = 0.91f;
		} else {
			_lineRate = 1f;
		}

		isLocalLeft = lineNumber <= 1;
		if ( ( lineNumber == 0 ) || ( lineNumber == 3 ) ) {
			Vector3 pos = this._mysprite.transform.localPosition;
			pos.x = pos.x + this.outerAddPosX;
			this._mysprite.transform.localPosition = pos;
		}

	}

	public void UpdateLineMarker( float distance )
	{
		// rate equals distance, so the two exit tests at the end are the same test.
		float rate = distance * 1f;
		Vector3 newPosition = Position( UseDistance( rate ) );
		Vector3 currentPos = this.transform.localPosition;

		// Keeps the current depth so that only x and y follow the path.
		newPosition.z = currentPos.z;
		this.transform.localPosition = newPosition;

		float scale = ( 1f - ( UseDistance( distance ) * _distanceRate ) ) * this._lineRate;
		if ( scale > 1f ) {
			scale = 1f;
		}
		if ( scale < 0f ) {
			// A negative scale becomes 0.001 rather than 0, so the scale stays non-zero.
			scale = 0.001f;
		}
		Vector3 scaleValue = ( Vector3.one ) * this.scaleRate * scale;
		if ( this.isLocalLeft == false ) {
			scaleValue.x = scaleValue.x * -1f;
		}

		this._scaler.localScale = scaleValue;

		// Once distance reaches 1 the marker object is deactivated; nothing here turns it back on.
		if ( ( distance >= 1.0f ) || ( rate >= 1.0f ) ) {
			this.gameObject.SetActive( false );
		}
	}
}
