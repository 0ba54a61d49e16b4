/*
 * Base for lane markers. It turns a song time into a normalized distance along the marker's path,
 * maps that distance onto a timeline curve scaled by stage settings, and places, lights and links
 * the marker each frame. Initialize must run before any update, because it sets the timeline, the
 * visible span and the inverse duration that OnlineDistance multiplies by. UpdateAppearance then
 * reads the subclass's HeadDistance, positions the marker through UseDistance and Position, draws
 * the synchro line between a main marker and its partner, and releases any reward banner that
 * PopupRewardBanner queued. preTime and the cached timeline vertex index carry state from one call
 * to the next.
 */
using System;
using UnityEngine;

public abstract class OtoMarker2 : OtoBehavior {
	public enum SPRITE_STATE {
		NORMAL,
		FEVER,
	}

	/// <summary>
	/// IsPerformed is true for the three disappearing states and DONE; IsDisappearing is true for
	/// the three disappearing states alone.
	/// </summary>
	public enum STATE {
		INITIAL,
		PERFORMING,	// sliderやholdの強制ダメージカウントタイミング
		STRUCK_DISAPPEARING,	// 判定枠を叩いて消失中
		MISSED_DISAPPEARING,	// 最後まで叩けず消失中
		IGNORED_DISAPPEARING,	// 放置して消失中
		DONE,
		WAITING = INITIAL,	// 叩かれるのを待っている（INITIAL の別名）
	}

	public STATE State;
	/// <summary>
	/// Time of the latest UpdateAppearance call. isUpdated compares against it so a synchro partner
	/// can tell whether this marker has already been moved for the current time.
	/// </summary>
	protected int preTime;
	public Transform _scaler;
	protected float _lineRate;
	
	public float headDistance;
	public SpriteRenderer _mysprite;
	public SpriteRenderer _myspriteLight;
	public SpriteRenderer _eventItemSprite;
	public float OuterRadius = 50;
	public float InnerRadius = 20;
	/// <summary>
	/// All four channels at zero means unset, and the Color property then falls back to white.
	/// </summary>
	public Color ParticleColor = Color.clear;
	protected float _distanceRate = 1.0f;

	/// <summary>
	/// Multiplier that turns the head distance into preDistance in UpdateAppearance.
	/// </summary>
	public float _maxScale = 1.24f;
	/// <summary>
	/// Matches the 0.04 lead that OnlineDistance adds, so UseDistance gives exactly zero when the
	/// song time reaches the target time.
	/// </summary>
	protected float adjustDistance = 0.04f;

	protected bool isPerfectTaped;
	
	
	
	

	/// <summary>
	/// SetLightScale blends from lightScaleMax at distance 0 to lightScaleMin at distance 1.
	/// </summary>
	protected Vector2 lightScaleMin = new Vector2( -1.3f, -5.3f );
	protected Vector2 lightScaleMax = new Vector2( 3.85f, 4.6f );
	/// <summary>
	/// The light's y scale is never allowed below the negative of this value.
	/// </summary>
	private float minLightSiz = 0.2f;

	protected Vector2[] lightPositionList = new Vector2[]{
		new Vector2( -0.17f, 0.48f ),
		new Vector2( -0.2f, 0.46f ),
		new Vector2( -0.25f, 0.44f ),
		new Vector2( -0.3f, 0.40f ),
	};
	
	protected float[] lihgtAngleList = new float[]
	{
		10.0f,
		15.0f,
		25.0f,
		30.0f
	};

	protected int depthBase = 1;
	public int maxDepth = 10;
	protected OtoTempo gameTempo;

	public float _trailWidth = 0.2f;
	
	/// <summary>
	/// Set by Initialize so that the first UpdateAppearance places the marker even while it is
	/// still beyond the display start distance.
	/// </summary>
	protected bool isFirstUpdate;
// ここから半アノテンプレート解除エリア
	// 宣言をローカル変数にして、毎回キャストアクセスしてたのをメンバになおしたよ
	private OtoAttribute.ATTRIB _attribute;
// ここまで

	public void SetSpriteFromGameMode( SPRITE_STATE mode, int time ) {
		// A head distance under 0.9 counts as over-drawing and is passed on as the play flag.
		bool isOverDrawing = HeadDistance( time ) < 0.9f;
		SetSpriteFromGameMode( mode, Attribute, isOverDrawing, time );
	}

	public virtual void SetSpriteFromGameMode( SPRITE_STATE mode, OtoAttribute.ATTRIB attribute, bool playFlg, int time ) {
		// The base only records the mode; OnlineDistance-independent sprite changes happen in
		// overrides.
		prevSpriteState = mode;	
	}

	/// <summary>
	/// Length of the marker's travel in the same time units as span times; OnlineDistance divides
	/// by it through _invOnlineDuration.
	/// </summary>
	public abstract int OnlineDuration { get; }

	/// <summary>
	/// Local position captured in Awake and added to every result of Position.
	/// </summary>
	protected Vector3 _initialOffset;
	/// <summary>
	/// 通常状態に戻る回転。HAND_ECHO状態から戻るときに必要
	/// </summary>
	protected Quaternion _neutralRotation;
	protected Animation _animation;
	/// <summary>
	/// Cached 1 / OnlineDuration, computed in Initialize.
	/// </summary>
	protected double _invOnlineDuration;
	/// <summary>
	/// Search hint passed to Timeline.CoordAt; Initialize starts it at the last vertex and each
	/// Position call stores the index the lookup returns.
	/// </summary>
	protected int _lastTimelineVertIndex;
	public abstract float HeadDistance( int time );
	public abstract float TailDistance( int time );
	
	/// <summary>
	/// Partner transform, set together with DoubleTargetMarker in SetDoubleTarget and cleared in
	/// Initialize.
	/// </summary>
	protected Transform DoubleTarget = null;
	public SpriteLineMaker lineToSynchroMarker;
	public GameObject syncroObjectRoot;
	public Transform syncroPotition;

	//main syncro only
	public Transform syncroPositionTarget;
	/// <summary>
	/// Makes sure syncroPositionTarget is moved under the marker's parent only on the first
	/// Initialize.
	/// </summary>
	private bool wasReparentSyncroTarget = false;
	
	//side syncro only
	protected bool mainSyncro = false;
	
	public bool isReleased = false;
	private bool _isSyncroTaped = false;
	public OtoJudge.QUALITY syncroQuality;
	public bool syncroIsFinished = false;
	public OtoTimeSpan syncroPerformed;
	
	public TrailRenderer _trail;

	public bool isVisible;

// ここから半アノテンプレート解除エリア
	private Vector3 remPos, scaleVec, doubleTaretEndPos;
	private Vector2 lightSiz;
// ここまで

	public Color innerLineMarkerColor = new Color( 0.7f, 0.7f, 0.7f );
	
	protected float vertexX = 0.5f;
	protected float vertexY = 100.0f;
	protected float accel1, accel2;	//バグ防止の為、初期化は0、Awake後は書き換えている
	protected float lineAccel = 1.4f;
	
	protected bool reservePinpointParticle;
	protected bool isFinishParticle;

	protected bool popUpReward = false;
	/// <summary>
	/// OUT_OF_RANGE means no banner is waiting.
	/// </summary>
	protected OtoJudge.QUALITY reservedQuality = OtoJudge.QUALITY.OUT_OF_RANGE;
	protected bool wasSkillSupported = false;
	protected int popLineNumber = 0;
	/// <summary>
	/// PopupRewardBanner sets this to 1, so a reserved banner appears on the second
	/// PopUpReservedBanner call after it.
	/// </summary>
	private int reserveRewardCount = 0;
	
	public OtoTimeline Timeline { get; protected set; }

	public OtoTimeSpan VisibleSpan { get; set; }
	protected bool isUpdated( int time ) {
		// True once UpdateAppearance has run for this time or a later one, because preTime is
		// written at the end of each update.
		return time <= preTime;
	}
	
	public OtoAttribute.ATTRIB eventItemAttribute{get; private set;}
	
	public SPRITE_STATE prevSpriteState = SPRITE_STATE.NORMAL;	// 前回のスプライトモード([Feverモード]-->[Feverモード])の判定用

	/// <summary>
	/// ノーツにつくアトリビュートフラグ
	/// スキルの使用判定に使用する
	/// </summary>
	public virtual OtoAttribute.ATTRIB Attribute {
		get { return _attribute; }
		set { _attribute = value; }
	}
	
	public int maxLine { get; protected set; }

	/// <summary>
	/// 自身のレーン上の位置
	/// </summary>
	public int lineNumber { get; protected set; }

	public bool isLeft {
		get { return ( OtoStage.Instance != null ) ? ( lineNumber + 1 <= (int)( OtoStage.Instance.Conf.TimeLineSub.Length * 0.5f ) ) : false; } 
	}
	
	public virtual bool isDummy {
		get {
			return false;
		}
	}

	public bool IsInitial   { get { return State == STATE.INITIAL  ; } }
	public bool IsPerforming{ get { return State == STATE.PERFORMING  ; } }
	public bool IsPerformed { get { return State != STATE.INITIAL && State != STATE.PERFORMING ; } }
	public bool IsDisappearing { get { return State == STATE.STRUCK_DISAPPEARING || State == STATE.MISSED_DISAPPEARING || State == STATE.IGNORED_DISAPPEARING  ; } }
	public bool IsDone      { get { return State == STATE.DONE     ; } }

	public OtoNoteMarker DoubleTargetMarker { get; protected set; }
	public virtual bool isSyncroMarker {
		get {
			// Needs both a partner and the needSyncroTap option.
			return DoubleTargetMarker != null && MusicOptionData.needSyncroTap == true;
		}
	}
	
	public bool isSyncroTargetTaped {
		get {
			if( DoubleTargetMarker == null ) {
				// With no partner there is nothing to wait for, so the partner counts as tapped.
				return true;
			}
			return DoubleTargetMarker.isSyncroTaped;
		}
	}
	
	public virtual bool isSyncroTaped {
		get {
			return _isSyncroTaped;
		}
		set {
			_isSyncroTaped = value;
		}
	}

	public float preDistance{ get; protected set; }

	public Color Color {
		get {
			Color ret = Color.white;
			// Any non-zero channel makes the colour count as set; its alpha is then forced to 1.
			if( !_isClear( ParticleColor ) ) {
				ret = ParticleColor;
				ret.a = 1;
			}
			return ret;
		}
	}
	protected bool _isClear( Color col ) {
		// Exact float comparison, so only a colour whose four channels are all 0 is treated as
		// clear.
		return ( col.r == 0 && col.g == 0 && col.b == 0 && col.a == 0 );
	}

// 注意！ここから半アノテンプレート解除エリア
	public virtual bool isLongNote {
		get {
			return false;
		}
	}
	
	public virtual bool isSlideNote {
		get {
			return false;
		}
	}

	public virtual float flickBonus {
		get {
			return 1.0f;
		}
	}

	/// <summary>
	/// オンライン時間上での相対位置を求める。
	/// </summary>
	/// <param name="targetTime"></param>
	/// <param name="time"></param>
	/// <returns></returns>
	public float OnlineDistance( int targetTime, int time ) {
		// The marker starts 0.04 of its duration ahead of the target. Example: OnlineDuration
		// 1000, targetTime 1500, time 1000 gives (500 + 40) / 1000 = 0.54; at time 1500 it is
		// 0.04, and after the target it goes negative.
		return (float)( ( ( targetTime - time ) + OnlineDuration * 0.04f ) * _invOnlineDuration );
	}
	
	public Vector3 Position(float distance) {
		return Position(distance, Timeline);
	}
	
	public Vector3 Position(float distance, OtoTimeline _timeline) {
		var timeline = _timeline;
		if (timeline == null) {
			// Without a timeline the marker is placed 10 units up instead of on a curve.
			return Vector3.up * 10;
		}
		var stage = OtoGameRunner.Instance;
		int index;
		// Reuses the previous vertex index as a starting hint for the curve lookup.
		Vector3 coord = (Vector3)timeline.CoordAt(distance, _lastTimelineVertIndex, out index);
		float moveY = stage.addYRate;
		// Past changeTiming the height grows with the square of the overshoot: distance 0.8 with
		// changeTiming 0.5 adds 0.09 * maxHeightRate * accHeightRate to the y factor.
		if( distance > stage.changeTiming ) {
			float changeRate = distance - stage.changeTiming;
			moveY += changeRate * changeRate * stage.maxHeightRate * stage.accHeightRate;
		}
		coord.y = coord.y * moveY;
		coord.x = coord.x * stage.accWidthRate;
		float moveZ = stage.moveZRate * distance;
		// Depth is linear in distance, so markers at distance 0 sit at z = 0 relative to the
		// curve.
		coord.z = stage.depthZ * moveZ;
		// The Awake offset is added after all scaling, so it is not stretched by the stage rates.
		remPos = coord + _initialOffset;
		_lastTimelineVertIndex = index;
		return remPos;
	}

	public float UseDistance( float distance ) {
		// Removes the 0.04 lead from OnlineDistance and halves any negative result: 0.54 becomes
		// 0.50, 0.02 becomes -0.02 and then -0.01, so markers past the target move back at half
		// speed.
		distance = distance - adjustDistance;
		if( distance < 0 ) {
			distance *= 0.5f;
		}
		return distance;
	}

	// オンライン時間上での現在の頭の位置を返す。
	public Vector3 HeadPosition(int time) {		
		// HeadDistance comes from the subclass; UseDistance then turns it into the value that
		// Position expects.
		float distance = UseDistance( HeadDistance( time ) );
		return Position (distance);
	}
	public Vector3 HeadPosition(float distance) {		
		return Position ( UseDistance( distance ) );
	}
	// オンライン時間上での現在の尻尾の位置を返す。
	public Vector3 TailPosition(int time) {
		float distance = UseDistance( TailDistance( time ) );
		return Position (distance);
	}
	
	public Vector3 TailPosition(float distance) {
		return Position ( UseDistance( distance ) );
	}
	
	static public void Reparent(Transform self, Transform parent) {
		// Assigning a parent keeps world values, so local position and scale are saved and
		// restored to keep the marker's placement relative to the new parent.
		Vector3 preLoc = self.localPosition;
		Vector3 preScl = self.localScale;
		self.parent = parent;
		self.localPosition = preLoc;
		self.localScale = preScl;
		self.rotation = new Quaternion( 0, 0, 0, 0 );
	}

	public virtual void Initialize
		(int linenumber, OtoTimeline timeline, int from, int to, OtoTempo tempo) {
		// A null timeline leaves the marker untouched, including its state.
		if (timeline == null) {
			return;
		}
		State = STATE.INITIAL;
		gameTempo = tempo;
		
		this.lineNumber = linenumber;
		// Reads the sub-timeline count from the running game, so OtoGameRunner.Instance.Game must
		// exist.
		maxLine = OtoGameRunner.Instance.Game.timelineSub.Count;
		this.Timeline = timeline;
		VisibleSpan = new OtoTimeSpan(from, to);
		_lineRate = 1.0f;
		DoubleTarget = null;
		DoubleTargetMarker = null;
		// The synchro line is reset to this marker's side and hidden until SetDoubleTarget turns
		// it on.
		if( lineToSynchroMarker ) {
			lineToSynchroMarker.InitLineMarker( isLeft );
			lineToSynchroMarker.SetActivate( false );
		}
		
		//synchro upper use only
		if( syncroPositionTarget == null ) {
			// Created once and kept across reuses of the marker.
			syncroPositionTarget = new GameObject( "SyncroPosition" ).transform;
		}
		if( !wasReparentSyncroTarget ) {
			syncroPositionTarget.parent = transform.parent;
			wasReparentSyncroTarget = true;
		}

		
		if (Timeline != null) {
			// Starts the CoordAt hint at the far end of the timeline, where a new marker appears.
			_lastTimelineVertIndex = Timeline.VertexCount - 1;
		}
		// Must come after VisibleSpan is set, since OnlineDuration reads it; a zero duration
		// yields infinity here.
		_invOnlineDuration = 1 / (double)OnlineDuration;

		// Moves the marker under the timeline object while keeping its local position and scale.
		Reparent(transform, timeline._gameObject.transform);

		// Clears per-note flags so a reused marker starts fresh: no synchro tap, no pending
		// banner, no perfect-tap pinning.
		if (_mysprite) _mysprite.enabled = isVisible;
		if (_myspriteLight) _myspriteLight.enabled = isVisible;
		if (_eventItemSprite) _eventItemSprite.sprite = null;
		isSyncroTaped = false;
		syncroQuality = OtoJudge.QUALITY.OUT_OF_RANGE;
		reserveRewardCount = 0;
		isPerfectTaped = false;
		isFirstUpdate = true;
		popUpReward = false;
	}

	public virtual void SetVisible(bool visible) {
		isVisible = visible;
		if (_mysprite) _mysprite.enabled = isVisible;
		if (_myspriteLight) _myspriteLight.enabled = isVisible;
	}

	public void SetEventItemSprite(Sprite sprite, OtoAttribute.ATTRIB nowAttribute) {
		if (_eventItemSprite) _eventItemSprite.sprite = sprite;
		eventItemAttribute = nowAttribute;
	}
	
	public virtual void SetDoubleTarget(OtoNoteMarker target, bool isMain = true ) {
		// target must not be null, since its transform is read straight away.
		DoubleTarget = target.transform;
		DoubleTargetMarker = target;
		if( lineToSynchroMarker != null ) {
			lineToSynchroMarker.SetMidObject( isMain );
		}
		
		mainSyncro = isMain;
		// Only the main marker switches on the lines, both its own and the partner's.
		if( isMain ) {
			lineToSynchroMarker.SetActivate( true );
			DoubleTargetMarker.lineToSynchroMarker.SetActivate( true );
		}
		if( syncroObjectRoot != null ){
			syncroObjectRoot.SetActive( true );
		}
	}
	
	/// <summary>
	/// 判定範囲が短すぎて判定できないので、シンクロマーカーだけ叩けるようにする
	/// </summary>
	public void OnlyHit() {
		if( lineToSynchroMarker != null ) {
			lineToSynchroMarker.HitTarget();
		}
	}

	public virtual void InitLineColor() {
		bool isInner = lineNumber == 0 || lineNumber == 3;
		if( _mysprite != null ){
			_mysprite.color = ( isInner )? Color.white : innerLineMarkerColor;
		}
	}

	public virtual void InitScale( float size ) {
		if (_mysprite != null) {
			scaleVec = Vector3.one * size;
			// The sprite is scaled evenly in x and y while z stays at 1.
			scaleVec.z = 1;
			_mysprite.transform.localScale = scaleVec;
		}
	}

	public virtual void UpdateAppearance(int time) {
		headDistance = HeadDistance(time);
		// Once the first update is done, a marker beyond the display start distance is parked far
		// above the view, but preTime is still recorded so isUpdated stays correct.
		if (!isFirstUpdate && headDistance > OtoGameRunner.Instance.displayStartDistance) {
			preTime = time;
			transform.localPosition = Vector3.up*100000.0f;
			return;
		}
		isFirstUpdate = false;

		if (isPerfectTaped) {
			// A perfect tap pins the marker to its parent's origin instead of following the curve.
			this.transform.localPosition = Vector3.zero;
		} else {
			this.transform.localPosition = HeadPosition(headDistance);
		}
		// With _maxScale 1.24, a head distance of 0.5 gives preDistance 0.62.
		preDistance = headDistance * _maxScale;
		if (_myspriteLight) {
			SetLightScale(_myspriteLight.transform, headDistance);
		}
		//同時押し発生させるならばCenterインナーマーカーの座標更新
		if (mainSyncro && DoubleTargetMarker != null ) {
			doubleTaretEndPos = DoubleTargetMarker._mysprite.transform.position;
			// If the partner has not moved yet for this time, its sprite position is stale, so its
			// head position is computed at this marker's distance through syncroPositionTarget
			// placed under the partner's parent.
			if( !DoubleTargetMarker.isUpdated( time ) ) {
				//先にアップデートされていない場合のみSyncroPositionTargetに座標を書き込む
				syncroPositionTarget.parent = DoubleTargetMarker.transform.parent;
				syncroPositionTarget.localPosition = DoubleTargetMarker.HeadPosition( headDistance );
				doubleTaretEndPos = syncroPositionTarget.position;
			}
			// Both markers get the same endpoints, swapped, so each line runs from its own sprite
			// to the other.
			UpdateDoubleTarget( headDistance, Vector3.one, _mysprite.transform.position, doubleTaretEndPos );
			DoubleTargetMarker.UpdateDoubleTarget( headDistance, Vector3.one, doubleTaretEndPos, _mysprite.transform.position );
		}
		// preTime is written last, so a partner checking isUpdated sees this marker as updated
		// only after it has been positioned.
		PopUpReservedBanner();
		preTime = time;
	}
	
	protected void PopUpReservedBanner() {
		if( popUpReward ) {
			// The first call after a reservation only counts down; the next call shows the banner.
			if( reserveRewardCount > 0 ) {
				reserveRewardCount--;
			} else {
				// An out-of-range stored line falls back to this marker's own line.
				if( popLineNumber < 0 || popLineNumber >= OtoStage.Instance.Anchors.TimelineSub.Length ) {
					OtoStage.Instance.ActivateRewardBanner( reservedQuality, lineNumber, OtoStage.Instance.Anchors.TimelineSub[ lineNumber ].position, wasSkillSupported, false );
				} else {
					OtoStage.Instance.ActivateRewardBanner( reservedQuality, popLineNumber, OtoStage.Instance.Anchors.TimelineSub[ popLineNumber ].position, wasSkillSupported, false );
				}
				// After showing, the countdown is primed again and the quality reset to
				// OUT_OF_RANGE.
				reserveRewardCount = 1;
				popUpReward = false;
				reservedQuality = OtoJudge.QUALITY.OUT_OF_RANGE;
			}
		}
	}
	
	protected void UpdateDoubleTarget( float distance, Vector3 siz, Vector3 startPos, Vector3 endPos ) {
		if( DoubleTarget && lineToSynchroMarker != null ) {
			// The line is told whether the marker is performing or disappearing before any
			// drawing; a disappearing marker skips the rest.
			lineToSynchroMarker.UpdateLineMarker( IsDisappearing || IsPerforming );
			if( IsDisappearing ) {
				return;
			}
			// Negative distances keep the previous line geometry.
			if( distance >= 0 ) {
				lineToSynchroMarker.SetVector( startPos, endPos );
				// The width follows the x of siz; UpdateAppearance passes Vector3.one, giving
				// width 1.
				float realWidth = 1.0f * siz.x;
				lineToSynchroMarker.width = realWidth;
				lineToSynchroMarker.UpdateDraw();
				lineToSynchroMarker.UpdateAlpha();
			}
		}
	}
	
	protected void OnDisapearMareker() {
		if( lineToSynchroMarker ) {
			lineToSynchroMarker.alphaTo = 0;
		}
	}
	
	protected void SetLightScale( Transform target , float distance ) {						
		// Negative distances are clamped to 0, so a marker past its target keeps the full
		// lightScaleMax size.
		if( distance < 0 ) {
			distance = 0;
		}
		
		float rateRemain = ( 1.0f - distance  );
		 // Example at distance 0.5: x = 0.5 * 3.85 + 0.5 * -1.3 = 1.275 and y = 0.5 * 4.6 + 0.5 *
		 // -5.3 = -0.35, which the next step raises to -0.2.
		 lightSiz = rateRemain * lightScaleMax + distance * lightScaleMin;
		
		if( lightSiz.y < -minLightSiz ) {
			lightSiz.y = - minLightSiz;
		}
		// A Vector2 assigned to localScale becomes a Vector3 with z set to 0.
		target.localScale = lightSiz;
	}
	
	public void EmitSyncroTapEffect() {
		if( lineToSynchroMarker != null ) {
		}
	}

	public virtual void DispApearMarker() {
		State = STATE.DONE;
	}
	
	protected Vector3 HeadScale( Vector3 baseScale, float distance ) {
		if( isLeft ) {
			return Vector3.one;
		}
		return Vector3.one;
	}

	protected override void Awake() {
		base.Awake();
		// Captured before Initialize reparents the marker, so the prefab's local position becomes
		// the offset.
		this._initialOffset = transform.localPosition;
		
		this._animation = GetComponent<Animation>();
		if (this._scaler == null) {
			this._scaler = this.transform;
		}
		
		//振動幅計算
		if( OtoGameRunner.Instance.Game != null && OtoGameRunner.Instance.Game.timelineSub != null ) {
			// Three sub-timelines use a flatter acceleration and a higher vertex; any other count
			// uses 1.4 and 100.
			if( OtoGameRunner.Instance.Game.timelineSub.Count == 3 ) {
				lineAccel = 1.0f;
				vertexY = 150.0f;
			} else {
				lineAccel = 1.4f;
				vertexY = 100.0f;
			}
			// With vertexX 0.5 both values are -vertexY / 0.25: -400 for vertexY 100 and -600 for
			// vertexY 150. If the game or its sub-timelines are missing, both stay 0.
			accel1 = -vertexY / ((1-vertexX) * (1.0f - vertexX));
			accel2 = -vertexY / (vertexX* vertexX);
		}
	}
	
	public virtual void PopupRewardBanner( OtoJudge.QUALITY quality, bool isSkillSupport = false, int linenum = int.MinValue ) {
		// The int.MinValue default, like any negative line, selects this marker's own line.
		if( linenum < 0 ) {
			linenum = lineNumber;
		}
		// IGNORED results show no banner at all.
		if( quality == OtoJudge.QUALITY.IGNORED ) {
			return;
		}
		if( quality != OtoJudge.QUALITY.MISS ) {
			// A new quality while a banner is already reserved shows immediately; the reserved one
			// still appears later.
			if( popUpReward ) {
				OtoStage.Instance.ActivateRewardBanner( quality, linenum, OtoStage.Instance.Anchors.TimelineSub[ linenum ].position, isSkillSupport, false );
			} else {
				// Otherwise the banner is reserved and shown by PopUpReservedBanner two calls
				// later.
				reservedQuality = quality;
				popLineNumber = linenum;
				popUpReward = true;
				reserveRewardCount = 1;
				wasSkillSupported = isSkillSupport;
			}
		} else {
			// MISS banners are never delayed.
			OtoStage.Instance.ActivateRewardBanner( OtoJudge.QUALITY.MISS, linenum, OtoStage.Instance.Anchors.TimelineSub[ linenum ].position, isSkillSupport, false );
		}
	}
	
	
	
	/// <summary>
	///	押し出す瞬間の為のパーティクル生成
	/// </summary>
	/// <param name='game'>
	/// Game.
	/// </param>
	/// <param name='stage'>
	/// Stage.
	/// </param>
	/// <param name='quality'>
	/// Quality.
	/// </param>
	/// <param name='finish'>
	/// Finish.
	/// </param>
	protected virtual void _emitPinpointParticles( OtoGame game, OtoStage stage, OtoJudge.QUALITY quality, bool finish = false ) {
		
	}
}
