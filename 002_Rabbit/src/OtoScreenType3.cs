/*
 * Animates a per-image power value, hides images by the beats left before the next period, and
 * plays skill cut-ins on a left or right panel. Beats, or GOOD/GREAT markers while RED, feed
 * CheckBeat, which raises target values in spector. Each frame UpdateScreenItem decays those
 * targets, eases nowPowerList toward them, passes the results to the images and releases at most
 * one queued skill per side. ChangeAttribute swaps in that color's tuning, re-ranks images and
 * clears the eased values. Fever hides every image and suspends the beat-count visibility check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OtoScreenType3 : OtoScreenBase {
	public Transform[] positionItems;

	private int maxDisapearTiming;
	private int[] nowPosition;
	private List<CharaImagePower> sortItem;		//属性ごとにキャラのソートをする時に使用
	private int preDisapearCount = 0;

	/// <summary>
	/// Hide threshold per rank slot: an image hides while the beats left are at most this value.
	/// There are six entries, so rank slots must stay below six.
	/// </summary>
	private int[] disapearTiming = {1, 1, 2, 2, 3, 3};

	// 波形関連
	private float passedtime						= 0.0f;
	private float[] nowPowerList					= null;		// 現在のパワーリスト

	// ---- Red
	[Header("Red")]
	public float powerSpeedRed                      = 1.0f;		// 次のパワーに向かう速度
	public float addPowerRateRed                    = 0.5f;		// 拍を受けた時にどれだけ上昇するか
	public float dicPowerRateRed                    = 10f;		// 減衰する速さ
	public Vector2 randomRangeRed                   = new Vector2( 1.0f, 1.0f );	// ちょい毎回動きが違うように

	// ---- Blue
	[Header("Blue")]
	public float powerSpeedBlue                     = 1.0f;
	public float addPowerRateBlue                   = 1.0f;
	public float dicPowerRateBlue                   = 10f;
	public Vector2 randomRangeBlue                  = new Vector2( -2.0f, 2.0f );

	// ---- Green
	[Header("Green")]
	public float powerSpeedGreen                    = 1.0f;
	public float addPowerRateGreen                  = 0.5f;
	public float dicPowerRateGreen                  = 10f;
	public Vector2 randomRangeGreen                 = new Vector2( 1.0f, 1.0f );

	// ---- Common
	[Header("Common")]
	public float powerSpeed                         = 1.0f;
	/// <summary>
	/// The Common values are the live ones read by MakeSpector and UpdateSpector. ChangeAttribute
	/// copies one color's set over them, so edits to these four last only until the first RED, BLUE
	/// or GREEN change.
	/// </summary>
	public float addPowerRate                       = 0.5f;
	public float dicPowerRate                       = 10f;
	public Vector2 randomRange                      = new Vector2( 1.0f, 1.0f );

	/// <summary>
	/// Per-image target in the range -1 to 1, raised by MakeSpector and pulled back to zero each
	/// frame by UpdateSpector.
	/// </summary>
	private float[] spector							= null;
	private int[] spectorIndexList					= { 0, 0, 2, 2, 1, 1 };	// 0:左 1:正面 2:右
	/// <summary>
	/// RED cycle counter running 0, 1, 2, 0 and so on; maxSpectorIndex is the largest group in
	/// spectorIndexList, which is 2.
	/// </summary>
	private int nowSpectorIndex						= 0;
	private int maxSpectorIndex						= 0;

	public OtoSkillCutin skillLeft;
	public OtoSkillCutin skillRight;
	public OtoSkillCutinIcon skillCutinIcon;
	private bool isInFever;
	/// <summary>
	/// Last non-null start callback; it is kept and also fires for queued cut-ins that are replayed
	/// with no callback of their own.
	/// </summary>
	private Action<MstSkillData> actStart;

	/// <summary>
	/// Maps a brooch id to its icon; filled through each image's InitBroochIcon and read in
	/// ExecCutin.
	/// </summary>
	private readonly Dictionary<int, Sprite> dictBroochIcon = new Dictionary<int, Sprite>();

	#region 初期化処理

	#region 継承メソッド

	protected override void Awake() {
		base.Awake();

		nowPosition								= new int[charaImages.Length];
		sortItem								= new List<CharaImagePower>();
		nowAttribute							= OtoAttribute.ATTRIB.RED;

		for(int i = 0; i < charaImages.Length; i++) {
			nowPosition[i]						= i;
			sortItem.Add( new CharaImagePower() );
		}

		for(int i = 0; i < disapearTiming.Length; i++) {
			if(maxDisapearTiming < disapearTiming[i]) {
				maxDisapearTiming				= disapearTiming[i];
			}
		}

		spector									= new float[ charaImages.Length ];

		nowPowerList							= new float[ charaImages.Length ];

		for( var i=0; i < spectorIndexList.Length; ++i ) {
			if( spectorIndexList[ i ] > maxSpectorIndex ) {
				maxSpectorIndex					= spectorIndexList[ i ];
			}
		}

		// Created here because UpdateReservedSkill reads their counts every frame.
		skillQueueLeft							= new Queue<ReservedSkill>();
		skillQueueRight							= new Queue<ReservedSkill>();
		reserveOne								= new ReservedSkill();
		isInFever								= false;
	}

#endregion

	#region 継承メソッド

	public override void InitScreen(OtoStageConf conf, IDictionary<string, UserCharaData> slotData, UserParamData supportData) {
		// With no slot data nothing is set up, including the deck index map and the sprite list.
		if(slotData == null) {
			return;
		}

		dictCharaDeckIndex		= new Dictionary<int, int>();
		charaSpritesBase		= new List<Sprite>();

		slotData.Select((kvp, index) => new { Value = kvp.Value, index = index })
				.Foreach(a => {
			var chara		= a.Value;
			// Slot 3 is kept for the support character, so entries past the third shift up by one:
			// entries 0 to 4 land on images 0, 1, 2, 4 and 5. Entries beyond the image count are
			// skipped.
			int backIndex	= (a.index < 3) ? a.index : (a.index + 1);

			if(chara != null && charaImages.Length > backIndex) {
				var charaScreen = charaImages[ backIndex ];
				charaScreen.InitCharaData(conf, chara);
				charaScreen.InitBroochIcon(Cache.user.GetCharaEquipBroochDataList( chara.charaUniqueId ), dictBroochIcon, _activeBroochSkill: true);
			}
		});

		if(supportData != null) {
			charaImages[ 3 ].InitCharaData(conf, supportData);
			charaImages[ 3 ].InitBroochIcon( conf.supportChara.BroochList, dictBroochIcon, _activeBroochSkill: conf.supportChara.isFriend );
		}

		// EndLastCardImage is handed to the scene manager with a frame count of 3 rather than run
		// now.
		AppMgrs.scene.CallbackWaitForFrame(EndLastCardImage, 3);

		if(skillLeft != null) {
			skillLeft.EmitSkillCutin( null, OtoAttribute.ATTRIB.NONE, isFever:false, finishCallback:null, broochIcon:null, multipleCount:0 );
			skillLeft.SetActivate(false);
		}

		if(skillRight != null) {
			skillRight.EmitSkillCutin( null, OtoAttribute.ATTRIB.NONE, isFever:false, finishCallback:null, broochIcon:null, multipleCount:0 );
			skillRight.SetActivate(false);
		}

		if( skillCutinIcon != null ) {
			skillCutinIcon.InitSkillCutinIcon();
		}
	}

	/// <summary>
	/// キャラクタ画像の最後の追加処理
	/// </summary>
	protected override void EndLastCardImage() {
		for(int i = 0; i < charaImages.Length; i++) {
			var charaScreen	= charaImages[i];

			// Images without a texture are skipped. Each later texture replaces the earlier one on
			// both panels, so the last textured image wins until ExecCutin sets the firing
			// character's.
			var tex			= charaScreen.viewerTexture;
			if(tex == null) {
				continue;
			}

			// スキル演出用
			if( skillLeft != null ) {
				skillLeft.ChangeTexture( tex );
			}

			if( skillRight != null ) {
				skillRight.ChangeTexture( tex );
			}
		}
	}

#endregion

#endregion

	#region ゲーム開始後の処理

	#region 継承メソッド

	public override void UpdateScreenItem() {
		base.UpdateScreenItem();
		// Order per frame: decay and ease the power values, then try to release queued skills.
		UpdateSpector();
		UpdateReservedSkill();
	}

	public override void EndGame() {
		for(int i = 0; i < charaImages.Length; i++) {
			charaImages[ i ].ApearCharaVeiw();	//非表示だったキャラ画面を表示
		}
	}

	public override void PerformBeat(int nowBeatCount, int nextPeriodBeatCount, bool isInit = false) {

		base.PerformBeat(nowBeatCount, nextPeriodBeatCount, isInit);

		if(isInit) {
			// 9 exceeds every threshold, so unless in fever every image is shown before the first
			// full-strength beat.
			CheckDisapear(9);
			CheckBeat(rate: 1.0f);
			return;
		}

		var passedCount = nextPeriodBeatCount - nowBeatCount;

		if(preDisapearCount != passedCount) {
			CheckDisapear(passedCount);
		}

		// Same window as the beat-count check: only outside the last four beats before the next
		// period.
		if( ( passedCount > 4 || passedCount < 0 ) ) {
			if( nowAttribute != OtoAttribute.ATTRIB.RED ) {
				// RED はマーカーで呼ぶのでいらない
				CheckBeat(rate: 1.0f);
			}
		}

		preDisapearCount = passedCount;
	}

	public override void PerformMarker( OtoJudge.QUALITY quality, int lineNumber ) {
		base.PerformMarker( quality, lineNumber );

		switch( quality ) {
		case OtoJudge.QUALITY.GOOD:
		case OtoJudge.QUALITY.GREAT:
			if( nowAttribute == OtoAttribute.ATTRIB.RED ) {
				// In RED the pulse comes from hit markers instead of the beat clock; other
				// qualities do nothing.
				CheckBeat( rate : 1.0f, lineNumber: lineNumber );
			}
			break;
		}
	}
#endregion

	//------------------------------------------------------
	// 拍子に合わせた画像動作の処理
	//------------------------------------------------------
	private void CheckBeat(float rate = 0.2f, int lineNumber = -1) {

		// RED pulses one group per call by rank slot: first the images in slots 0 and 1, next
		// those in slots 4 and 5, then slots 2 and 3, and the cycle repeats. Other attributes
		// boost every image at once.
		if( nowAttribute == OtoAttribute.ATTRIB.RED ) {

			for( int i = 0; i < spector.Length; ++i ) {
				int index		= spectorIndexList[ nowPosition[ i ] ];

				if( nowSpectorIndex == index ) {
					MakeSpector( rate, i );
				}
			}

			nowSpectorIndex++;
			if( nowSpectorIndex > maxSpectorIndex ) {
				nowSpectorIndex		= 0;
			}
		}else{
			for( int i = 0; i < spector.Length; ++i ) {
				MakeSpector( rate, i );
			}
		}

		// 拍
		for( int i = 0; i < charaImages.Length; i++ ) {
			charaImages[ i ].PlayBeat();
		}
	}

	private void MakeSpector( float rate, int index ) {
		// Example with the RED set: 1.0 × 0.5 × 1.0 adds 0.5, so two pulses reach the cap of 1.
		// The BLUE range of -2 to 2 can push a value either way, up to the clamp at -1 or 1.
		spector[ index ] += rate * addPowerRate * UnityEngine.Random.Range( randomRange.x, randomRange.y );

		if( spector[ index ] > 1.0f ) {
			spector[ index ] = 1.0f;
		}else if( spector[ index ] < -1.0f ) {
			spector[ index ] = -1.0f;
		}
	}

	private void UpdateSpector() {
		passedtime					+= Time.deltaTime;

		//------------------------------------------------------
		// 出力を計算
		for( int i=0; i < nowPowerList.Length; ++i ) {
			var val					= 0.0f;

			if( spector.Length > 0 ) {
				var index			= i;
				if( index >= spector.Length ) {
					index			= spector.Length - 1;
				}

				// val is read before this frame's decay, so the eased value chases the target as
				// it stood at the start of the frame.
				val					= spector[ index ];

				if( val > 1.0f ) {
					val				= 1.0f;
				}

				// 減衰させる
				if( spector[ index ] > 0.0f ) {
					// Decay moves toward zero at dicPowerRate per second and stops at zero rather
					// than crossing it; at 10 per second a full value of 1 is gone after 0.1 s.
					spector[ index ]	-= Time.deltaTime * dicPowerRate;
					if( spector[ index ] <= 0.0f ) {
						spector[ index ]	= 0.0f;
					}
				}else if( spector[ index ] < 0.0f ) {
					spector[ index ]	+= Time.deltaTime * dicPowerRate;
					if( spector[ index ] >= 0.0f ) {
						spector[ index ]	= 0.0f;
					}
				}
			}

			//------------------------------------------------------
			// 次の値に寄せる

			if( nowPowerList[ i ] < val ) {
				// val に近づける
				nowPowerList[ i ]		+= Time.deltaTime * powerSpeed;
				// Easing moves at powerSpeed per second and snaps to val when it would overshoot.
				if( nowPowerList[ i ] > val ) {
					nowPowerList[ i ]	= val;
				}
			}else if( nowPowerList[ i ] > val ) {
				// val に近づける
				nowPowerList[ i ]		-= Time.deltaTime * powerSpeed;
				if( nowPowerList[ i ] < val ) {
					nowPowerList[ i ]	= val;
				}
			}
		}

		//------------------------------------------------------
		// 反映

		for(int i = 0; i < charaImages.Length; i++) {
			var po						= nowPosition[ i ];
			int index					= po;
			// The image updated is the one whose index equals entry i of nowPosition, and it gets
			// the eased value stored at that same index.
			charaImages[ po ].UpdateAttributeDirect( nowAttribute, nowPowerList[ index ] );
		}
	}

	/// <summary>
	/// 画像の表示非表示を制御
	/// </summary>
	/// <param name="diffCount"></param>
	private void CheckDisapear(int diffCount) {
		// StartFever keeps every image hidden during fever, so the beat-count check is skipped.
		if( isInFever ) {
			// フィーバー中は判定を無視する
			return;
		}
		// 画像の表示非表示
		for(int i = 0; i < nowPosition.Length; i++) {
			int position = nowPosition[i];
			bool isOk = disapearTiming[position] >= diffCount && diffCount >= 0;

			if(isOk) {
				if(charaImages[i].IsDisapearing == false) {
					charaImages[i].HideCharaView();        //表示中のキャラ画像を非表示
				}
			} else {
				if(charaImages[i].IsDisapearing == true) {
					charaImages[i].ApearCharaVeiw();		//非表示だったキャラ画像を表示
				}
			}
		}
	}

	#region 継承メソッド

	/// <summary>
	/// 曲中の表記の属性が変わったときの処理
	/// </summary>
	/// <param name="attribute"></param>
	public override void ChangeAttribute( OtoAttribute.ATTRIB attribute ) {

		base.ChangeAttribute( attribute );

		switch( attribute ) {
		case OtoAttribute.ATTRIB.RED:
			this.powerSpeed		= this.powerSpeedRed;
			this.addPowerRate	= this.addPowerRateRed;
			this.dicPowerRate	= this.dicPowerRateRed;
			this.randomRange	= this.randomRangeRed;
			break;

		case OtoAttribute.ATTRIB.BLUE:
			this.powerSpeed		= this.powerSpeedBlue;
			this.addPowerRate	= this.addPowerRateBlue;
			this.dicPowerRate	= this.dicPowerRateBlue;
			this.randomRange	= this.randomRangeBlue;
			break;

		case OtoAttribute.ATTRIB.GREEN:
			this.powerSpeed		= this.powerSpeedGreen;
			this.addPowerRate	= this.addPowerRateGreen;
			this.dicPowerRate	= this.dicPowerRateGreen;
			this.randomRange	= this.randomRangeGreen;
			break;
		}

		for( int i = 0; i < charaImages.Length; i++ ) {
			int power = charaImages[ i ].GetPower( attribute );

			sortItem[ i ].index = i;
			sortItem[ i ].power = power;
		}

		sortItem.Sort( ( x, y ) => { return y.power - x.power; } );

		for(int i = 0; i < sortItem.Count; i++) {
			int index = sortItem[ i ].index;

			// Only hidden images move to their new rank slot. During fever they stay hidden, and
			// StartFever(false) reveals them later. Every image's direct effect is reset either
			// way.
			if(charaImages[ index ].IsDisapearing) {
				nowPosition[ index ] = i;
				charaImages[ index ].SetPosition( positionItems[ i ].position );

				if( isInFever == false ) {
					charaImages[ index ].ApearCharaVeiw();
				}
			}

			charaImages[ index ].ResetDirect();
		}

		//パワーリストをリセット
		for( int i = 0; i < nowPowerList.Length; ++i ) {
			nowPowerList[ i ] = 0;
		}
	}

	public override void ExecSkillEffect(MstSkillData skill, int broochId, Action<MstSkillData> callbackActStart, int multipleCount = 1) {
		ExecSkillEffect(skill, broochId, callbackActStart, null, multipleCount);
	}

	/// <summary>
	/// スキル演出実行
	/// </summary>
	private void ExecSkillEffect(MstSkillData skill, int broochId, Action<MstSkillData> callbackActStart, bool? isLeft, int multipleCount) {

		if( skill == null ) {
			// ExecCutin returns at once for a null skill, so nothing is shown.
			ExecCutin( 0, skill, -1, null, multipleCount );
			return;
		}
		int deckIndex			= skill.deckIndex;

		// A negative deck index gets no cut-in; its start callback runs immediately.
		if( deckIndex < 0 ) {
			if( callbackActStart != null ) {
				callbackActStart( skill );
			}
			return;
		}

		if( callbackActStart != null ) {
			this.actStart		= callbackActStart;
		}

		base.ExecSkillEffect(skill, broochId, callbackActStart);

		ExecCutin( deckIndex, skill, broochId, isLeft, multipleCount );

		if( skillCutinIcon != null ) {
			skillCutinIcon.EmitSkillCutinIcon( skill );
		}
	}

	private void ExecCutin(int index, MstSkillData reservedSkill, int broochId, bool? _isLeft, int multipleCount) {

		if( reservedSkill == null ) {
			return;
		}

		// The deck index doubles as the image index, so it must be below the image count.
		var charaScreen			= charaImages[ index ];

		if(charaScreen == null) {
			return;
		}

		var isLeft				=
			_isLeft != null
		?	(bool)_isLeft
		:	charaScreen.transform.localPosition.x < 0;

		var cutin				= isLeft ? this.skillLeft : this.skillRight;

		// カットインが演出中ではないか
		if( !cutin.nowPlaying ) {
			cutin.SetActivate( true );

			// カットイン演出と同時にスキル演出を開始する場合に使用するアクションを実行。
			if( actStart != null ) {
				actStart( reservedSkill );
			}

			// ブローチ用のアイコンを取得。
			Sprite broochIconSprite		= null;

			if( broochId > 0 ) {
				// An id with no icon in the map leaves the sprite null, which EmitSkillCutin
				// treats as a non-brooch skill.
				dictBroochIcon.TryGetValue( broochId, out broochIconSprite );

				// ブローチ用のキャラ画面を点滅させる。
				var charaViews          = this.charaImages;

				foreach( var charaView in charaViews ) {
					if( charaView != null ) {
						charaView.FlashBroochIcon( broochId );
					}
				}
			}else{
				charaScreen.FlashCharaView();
			}

			cutin.EmitSkillCutin( reservedSkill, charaScreen.myAttribute, isFever: this.isInFever, finishCallback: (_cutin)=>{
				_cutin.SetActivate( false );
			}, broochIcon: broochIconSprite, multipleCount: multipleCount );

			if( charaScreen.viewer.objRenderer != null ) {
				cutin.ChangeTexture( charaScreen.viewerTexture );
			}else if( charaScreen.viewer.spRenderer != null ) {
				cutin.ChangeSprite( charaScreen.viewer.spRenderer.sprite );
			}
		}else{
			//演出中なら予約する
			reserveOne				= new ReservedSkill();
			reserveOne.skill		= reservedSkill;
			reserveOne.cutin		= cutin;
			reserveOne.broochId		= broochId;
			reserveOne.multipleCount= multipleCount;

			if( isLeft ) {
				skillQueueLeft.Enqueue( reserveOne );
			}else{
				skillQueueRight.Enqueue( reserveOne );
			}
		}
	}

	//予約済み技演出
	private Queue<ReservedSkill>		skillQueueLeft = null;
	private Queue<ReservedSkill>		skillQueueRight = null;
	private ReservedSkill				reserveOne;

	private void UpdateReservedSkill() {
		// Each side releases at most one skill per frame, and only once the head entry's panel is
		// idle. The replay passes its side explicitly, so it lands on the same panel. It also
		// reruns the base skill effect and the icon at that moment.
		if( skillQueueLeft.Count > 0 ) {
			//キューから１個とり出す
			var sk				= skillQueueLeft.Peek();

			//待機
			if( sk.cutin.nowPlaying == false ) {
				var skill		= skillQueueLeft.Dequeue();

				this.ExecSkillEffect( skill.skill, broochId:skill.broochId, callbackActStart: null, isLeft: true, multipleCount: skill.multipleCount );
			}
		}

		if( skillQueueRight.Count > 0 ) {
			//キューから１個とり出す
			var sk				= skillQueueRight.Peek();

			//待機
			if( sk.cutin.nowPlaying == false ) {
				var skill		= skillQueueRight.Dequeue();

				this.ExecSkillEffect( skill.skill, broochId:skill.broochId, callbackActStart: null, isLeft: false, multipleCount: skill.multipleCount );
			}
		}
	}

	public override void StartFever(bool inFever) {
		base.StartFever( inFever );

		for(int i = 0; i < charaImages.Length; i++) {
			if(inFever) {
				charaImages[ i ].HideCharaView();       //フィーバー中はすべて非表示
			} else {
				charaImages[ i ].ApearCharaVeiw();
			}
		}

		// The flag is set after the images change. From then on CheckDisapear is ignored and
		// ChangeAttribute leaves hidden images hidden until fever ends.
		isInFever = inFever;
	}

	#endregion

	#endregion
}
