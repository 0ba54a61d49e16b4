/*
 * Wraps one skill master row and turns its activation, finish and effect codes into a list of
 * EffectData entries, then tracks the state that decides when the skill fires. The constructor
 * reads the raw columns and hands them to InitMusicSkill. InitMusicSkill first builds effectList
 * through SetEffectType, which makes one AddEffectData call per resulting effect, and only then
 * runs SetFinishType, because that method walks the finished list. During play, time, attribute
 * and fever triggers are polled through CheckSkillStart, and count triggers are fed through
 * AddComboCount and CheckTapCountMove. Both routes end in CheckSkillMove, which rolls out of 10000
 * against activeRatio.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MstSkillData {

	/// <summary>
	/// Codes from active_kind, converted with Enum.ToObject, which does not reject unknown numbers;
	/// values 9 to 22 have no name, and BROOCH_COMBO_COUNT sits at 23.
	/// </summary>
	public enum ACTIVATE_TYPE {
		NONE,					//なし
		GAME_START,				//ゲーム開始時
		PERFECT_COUNT,			//パーフェクトの回数
		COMBO_COUNT,			//コンボの回数
		PASS_TIME,				//ゲーム開始後の時間(秒)
		ATTRIBUTE_EVENT,		//ランダムにタップ属性変化時
		FEVER_EVENT,			//フィーバー開始時
		FULL_COMBO,				//1公演中にフルコンボで該当カウントを達成するたびに発動
		PERFECT_COMBO,			//1公演中にすべてパーフェクトで該当カウントを達成するたびに発動
		BROOCH_COMBO_COUNT = 23 // ブローチ専用
	}

	/// <summary>
	/// Master effect_kind codes grouped by tens; SetEffectType expands each into one or more
	/// EFFECT_TYPE entries, and kinds it has no case for (NONE, EFFECT_SCORE_UP, EFFECT_ANOTHER)
	/// leave effectList empty.
	/// </summary>
	public enum EFFECT_KIND {
		NONE,					//なし
		EFFECT_ALL_STATUS_UP = 10,	//3属性のステータスアップ
		EFFECT_RED_STATUS_UP,	//赤ステータスアップ
		EFFECT_BLUE_STATUS_UP,	//青ステータスアップ
		EFFECT_GREEN_STATUS_UP,	//緑ステータスアップ
		EFFECT_RED_GREEN_STATUS_UP,//赤緑ステータスアップ
		EFFECT_BLUE_GREEN_STATUS_UP,//青緑ステータスアップ
		EFFECT_RED_BLUE_STATUS_UP,//赤青ステータスアップ

		EFFECT_SCORE_UP = 30,			//スコアアップ（ピンズ）
		EFFECT_SCORE_UP_SOLID = 31,		//スコア上昇値
		EFFECT_SCORE_UP_RATIO,			//スコアUP率

		EFFECT_JUDGE_WIDE = 40,	//判定時間が広くなる
		EFFECT_JUDGE_UP,		//良くなるのがGOOD※から-200％
		EFFECT_JUDGE_WIDE_AND_SCORE_DOWN,//判定が広くなるとスコア減少
		EFFECT_COMBO_CONTINUE,	//コンボの継続
		EFFECT_JUDGE_NARROW_AND_SCORE_UP,//判定が厳しくなるとスコア増加

		EFFECT_VOLTAGE_UP = 50,	//電流値大幅アップ

		EFFECT_RANDOM_PERFECT_LINE = 60,//ランダムに系統がPerfect(仕様変更:タップした瞬間に判定)
		EFFECT_CHANGE_DEFAULT_FLICK_MARKER,
		EFFECT_CHANGE_DEFAULT_LONG_MARKER,
		EFFECT_CHANGE_DEFAULT_SLIDE_MARKER,
		EFFECT_PERFECT_MODE,		//すべての系統をPerfect化する

		EFFECT_ANOTHER = 100,		//特殊なエフェクト
	}

	/// <summary>
	/// Per-entry effect kinds stored on each EffectData; several EFFECT_KIND values map to more
	/// than one of these.
	/// </summary>
	public enum EFFECT_TYPE {
		NONE					=  0, //なし
		STATUS_UP_RED			=  1, //赤ステータスアップ
		STATUS_UP_BLUE			=  2, //青ステータスアップ
		STATUS_UP_GREEN			=  3, //緑ステータスアップ

		SCORE_UP_SOLID			=  4, //スコア上昇値
		SCORE_UP_RATIO			=  5, //スコアUP率

		JUDGE_UP				=  6, //良くなるのがGOOD※から-200％
		JUDGE_WIDE				=  7, //判定が広くなる%
		JUDGE_NARROW			=  8, //判定が厳しくなる
		COMBO_CONTINUE			=  9, //コンボの継続
		VOLTAGE_UP				= 10, //電流値大幅アップ
		ONE_LINE_PERFECT		= 11, //ランダムに系統がPerfect(仕様変更:タップした瞬間に判定)
		ALL_LINE_PERFECT		= 12, //すべての系統をPerfectで判定

		FLICK_TO_NORMAL			= 100, //フリックをすべてノーマルに
		LONG_TO_NORMAL			= 101, //ロングアタックをすべてノーマルに
		SLIDE_TO_NORMAL			= 102, //スライドをすべてノーマルに
		LONG_SLIDE_TO_NORMAL	= 103, //ロングスライドをすべてノーマルに
		ALL_TO_NORMAL			= 104, //ロング・フリック・スライドで判定
	}

	/// <summary>
	/// FINISH_TYPE has no name for 3, so a finish_kind of 3 becomes an unnamed value.
	/// </summary>
	public enum FINISH_TYPE {
		NONE,					//発動なし
		EXEC_COUNT,				//もう１回
		SECONDS,				//◯秒間
		ATTRIBUTE_EVENT = 4,	//属性変化イベント時
		FEVER_EVENT,			//フィーバー
	};

	public enum PERIOD_TYPE {
		ALWAYS,  //常時発動
		FEVER,   //FEVER中のみ発動
		ATTRIBUTE_RED  = 5,  //ユーザの楽曲の属性が赤の時のみ
		ATTRIBUTE_BLUE = 6,  //ユーザの楽曲の属性が青の時のみ
		ATTRIBUTE_GREEN= 7,  // 〃 緑の時のみ
	};

	public const int JUDGE_BADMISS_TO_GOOD	  = 10;
	public const int JUDGE_BADMISS_TO_PERFECT = 11;
	public const int JUDGE_BAD_TO_GOOD		  = 12;
	public const int JUDGE_BAD_TO_PERFECT	  = 13;
	public const int JUDGE_MISS_TO_GOOD		  = 14;
	public const int JUDGE_MISS_TO_PERFECT	  = 15;

	//-----
	public bool	isAppealSkill;

	public int	deckIndex;

	/// <summary>
	/// Set by InitMusicSkill from the master codes; effectKind also forms the duplicate key built
	/// in SetFinishType.
	/// </summary>
	public	FINISH_TYPE	finishKind;
	public	EFFECT_KIND	effectKind;

	/// <summary>
	/// Seconds gathered by CheckSkillStart for PASS_TIME; set to 0 on each trigger, by StartSkill
	/// and by InitMusicSkill.
	/// </summary>
	protected float startTimeNow;

	/// <summary>
	/// Count for count-based triggers: raised by AddComboCount and cleared by ResetComboCount, by
	/// StartSkill, and when CheckTapCountMove reaches its threshold.
	/// </summary>
	protected int nowTapCount;

	/// <summary>
	/// targetAttribute is the attribute that fires ATTRIBUTE_EVENT, taken in SetFinishType from
	/// activateValue; preStageAttribute holds the last attribute CheckSkillStart saw, so that only
	/// changes count.
	/// </summary>
	protected OtoAttribute.ATTRIB targetAttribute;
	protected OtoAttribute.ATTRIB preStageAttribute;

	/// <summary>
	/// Last fever state seen by CheckSkillStart; it starts false, so the first call with isFever
	/// true counts as a change.
	/// </summary>
	private bool wasFever;


	// constructor
	public MstSkillData(AppData appData){
		// With null appData no columns are read and InitMusicSkill is skipped; it is public and
		// can be called directly, and name, liveComment and comment fall back to mainEffect in
		// that case.
		this.appData = appData;
		this.isScreenIcon = true;
		if (this.appData != null){
			InitMusicSkill(
				this._activeKind,
				this._activeParam,
				this._activeRatio,
				this._finishKind,
				this._finishParam,
				this._effectKind,
				this._effectParam);
		}
	}

	//-----
	public AppData appData {
		get;
		protected set;
	}

	//-----
	public int	id {
		get { return (int)appData["id"]; }
	}

	virtual public int skillId {
		get { return (int)appData["skill_id"]; }
	}

	public int	lv {
		get { return (int)appData["lv"]; }
	}

	public int	exp {
		get { return (int)appData["exp"]; }
	}

	public string	name {
		get { 
			// Without a master row the name is the first effect's type name, for example
			// STATUS_UP_RED.
			if( appData == null ) return mainEffect.effectType.ToString();
			return (string)appData["name"]; 
		}
	}

	public string	liveComment {
		get { 
			// Fallback text is the name, a colon and the first effect's value, for example
			// STATUS_UP_RED:500.
			if (appData == null) return name + ":" + mainEffect.effectValue;
			return (string)appData["live_comment"];
		}
	}

	public string	comment {
		get { 
			if (appData == null) return name + ":" + mainEffect.effectValue;
			return (string)appData["comment"];
		}
	}

	public int	skillType {
		get { return (int)appData["skill_type"]; }
	}

	public int	sort_type {
		get { return (int)appData["sort_type"]; }
	}

	public int	nextSkillId {
		get { return (int)appData["next_skill_id"]; }
	}

	/// <summary>
	/// Raw master columns that feed the constructor's InitMusicSkill call; each access reads
	/// appData again, and _activeRatio is virtual so a subclass can supply its own rate.
	/// </summary>
	protected int	_activeKind {
		get { return (int)appData["active_kind"]; }
	}

	protected int	_activeParam {
		get { return (int)appData["active_param"]; }
	}

	protected virtual int _activeRatio {
		get { return (int)appData["active_ratio"]; }
	}

	protected int	_finishKind {
		get { return (int)appData["finish_kind"]; }
	}

	protected int	_finishParam {
		get { return (int)appData["finish_param"]; }
	}

	protected int	_effectKind {
		get { return (int)appData["effect_kind"]; }
	}

	protected int	_effectParam {
		get { return (int)appData["effect_param"]; }
	}

	//-----

	public ACTIVATE_TYPE	activateType {
		get;
		protected set;
	}
	/// <summary>
	/// These return the master column, not the values stored on EffectData, which SetFinishType and
	/// SetEffectType may have changed (judge effects store 1, for instance).
	/// </summary>
	public int	finishParam {
		get { return _finishParam; }
	}

	public int	effectParam {
		get { return _effectParam; }
	}

	//発動までに必要なカウントかパラメータ
	public float	activateValue {
		get;
		protected set;
	}

	public PERIOD_TYPE activatePeriodTarget {
		get;
		protected set;
	}

	//発動率
	public int	activeRatio {
		get;
		protected set;
	}
	//ピンズの効果がアピールスキルUpなら発動率向上
	public void CheckAddPinsAppealSkillUpRetio() {
		if (Cache.mst.mstPins[Cache.user.param.pinsId].effectKind == 30) {
			activeRatio += Cache.mst.mstPins[Cache.user.param.pinsId].AddParam(activeRatio);
		}
	}

	//アイコン表示
	public bool isScreenIcon {
		get;
		protected set;
	}

	//発動中
	public bool	isActive {
		get;
		protected set;
	}

	//スキルの効果
	//複合スキルの先頭
	public EffectData mainEffect{
		// Null when effectList is empty; every entry's mainEffectData points at this first entry.
		get {
			if (effectList.Count > 0){
				return effectList[0];
			}
			return null;
		}
	}
	//効果計算用
	public List<EffectData> effectList{
		get;
		protected set;
	}
	//ゲームパラメータ変更
	public bool	isGameParamEffect{
		get;
		protected set;
	}

	/// <summary>
	/// 音楽スキル情報の初期化.
	/// </summary>
	/// <param name="activeKind">発動条件の種類.</param>
	/// <param name="activeParam">発動条件のパラメータ.</param>
	/// <param name="activeRatio">発動条件が成立した際に発動する確率.</param>
	/// <param name="finishKind">発動させる効果の種類.</param>
	/// <param name="finishParam">発動させる効果のパラメータ.</param>
	/// <param name="effectKind">発動時の条件.</param>
	/// <param name="effectParam">発動時のパラメータ.</param>
	public void InitMusicSkill(int activeKind, int activeParam, int activeRatio, int finishKind, int finishParam, int effectKind, int effectParam) {
		// Enum.ToObject keeps unknown numbers as unnamed values, so they fall through every switch
		// instead of throwing.
		isActive = false;

		activateType = (ACTIVATE_TYPE)Enum.ToObject(typeof(ACTIVATE_TYPE), activeKind);
		this.effectKind = (EFFECT_KIND)Enum.ToObject(typeof(EFFECT_KIND), effectKind);
		this.finishKind = (MstSkillData.FINISH_TYPE)Enum.ToObject(typeof(MstSkillData.FINISH_TYPE), finishKind);
		activateValue = activeParam;
		this.activeRatio = activeRatio;

		// The order matters: SetFinishType iterates effectList and reads activateType and
		// effectKind, all of which are set just above.
		SetEffectType(this.effectKind, effectParam);
		SetFinishType(this.finishKind, finishParam);

		startTimeNow = 0.0f;
	}
	// エフェクトの指定
	// エフェクト数分EffectDataを作って複合スキルを結果できる
	private void SetEffectType(MstSkillData.EFFECT_KIND effectKind, int effectParam) {
		// A new list on each call, so running InitMusicSkill again replaces the effects instead of
		// appending to them.
		effectList = new List<EffectData>();
		isGameParamEffect = false;

		switch (effectKind) {
		// For example, effectParam 500 yields three entries of 500 (red, blue, green), and red
		// becomes mainEffect.
		case MstSkillData.EFFECT_KIND.EFFECT_ALL_STATUS_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_RED, effectParam);
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE, effectParam);
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_RED_STATUS_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_RED, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_BLUE_STATUS_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_GREEN_STATUS_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_RED_BLUE_STATUS_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_RED, effectParam);
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_BLUE_GREEN_STATUS_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE, effectParam);
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_RED_GREEN_STATUS_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_RED, effectParam);
			AddEffectData(MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN, effectParam);
			break;
		// Judge-window entries store a fixed 1 instead of effectParam.
		case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE:
			AddEffectData(MstSkillData.EFFECT_TYPE.JUDGE_WIDE, 1);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.JUDGE_UP, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_NARROW_AND_SCORE_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.JUDGE_NARROW, 1);
			AddEffectData(MstSkillData.EFFECT_TYPE.SCORE_UP_RATIO, effectParam);
			break;
		// The score change is the negated parameter; 20 becomes a SCORE_UP_RATIO of -20.
		case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE_AND_SCORE_DOWN:
			AddEffectData(MstSkillData.EFFECT_TYPE.JUDGE_WIDE, 1);
			AddEffectData(MstSkillData.EFFECT_TYPE.SCORE_UP_RATIO, -effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_COMBO_CONTINUE:
			AddEffectData(MstSkillData.EFFECT_TYPE.COMBO_CONTINUE, effectParam);
			break;
		// Perfect-line and marker-change entries carry value 0.
		case MstSkillData.EFFECT_KIND.EFFECT_RANDOM_PERFECT_LINE:
			AddEffectData(MstSkillData.EFFECT_TYPE.ONE_LINE_PERFECT, 0);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_VOLTAGE_UP:
			AddEffectData(MstSkillData.EFFECT_TYPE.VOLTAGE_UP, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_PERFECT_MODE:
			AddEffectData(MstSkillData.EFFECT_TYPE.ALL_LINE_PERFECT, 0);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_CHANGE_DEFAULT_FLICK_MARKER:
			AddEffectData(EFFECT_TYPE.FLICK_TO_NORMAL, 0);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_CHANGE_DEFAULT_LONG_MARKER:
			AddEffectData(EFFECT_TYPE.LONG_TO_NORMAL, 0);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_CHANGE_DEFAULT_SLIDE_MARKER:
			AddEffectData(EFFECT_TYPE.SLIDE_TO_NORMAL, 0);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP_RATIO:
			AddEffectData(MstSkillData.EFFECT_TYPE.SCORE_UP_RATIO, effectParam);
			break;
		case MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP_SOLID:
			AddEffectData(MstSkillData.EFFECT_TYPE.SCORE_UP_SOLID, effectParam);
			break;
		}
	}

	// 終了条件をセット
	// 終了条件はスキルで1色だけ
	private void SetFinishType(MstSkillData.FINISH_TYPE finishKind, int finishParam) {
		// Declared outside the loop and never reset, so once a judge or combo entry is reached, it
		// and every later entry get isCantDuplication true.
		bool paramSkillFind = false;
		for (int i = 0; i < effectList.Count; ++i) {
			EffectData effectData = effectList[i];

			// Event-driven activation types override the master finish: attribute and fever events
			// end on their event, and combo triggers end after one execution.
			switch (activateType) {
			case ACTIVATE_TYPE.ATTRIBUTE_EVENT:
				effectData.finishType = MstSkillData.FINISH_TYPE.ATTRIBUTE_EVENT;
				// A value of 1, 2 or 3 gives red, blue or green, and any other value gives NONE.
				// This also sets the skill-level target that CheckSkillStart compares against.
				switch ((int)activateValue) {
				case 1:
					targetAttribute = OtoAttribute.ATTRIB.RED;
					break;
				case 2:
					targetAttribute = OtoAttribute.ATTRIB.BLUE;
					break;
				case 3:
					targetAttribute = OtoAttribute.ATTRIB.GREEN;
					break;
				default:
					targetAttribute = OtoAttribute.ATTRIB.NONE;
					break;
				}	
				effectData.targetAttribute = targetAttribute;
				break;
			case ACTIVATE_TYPE.FEVER_EVENT:
				effectData.finishType = MstSkillData.FINISH_TYPE.FEVER_EVENT;
				break;
			case ACTIVATE_TYPE.FULL_COMBO:
			case ACTIVATE_TYPE.PERFECT_COMBO:
				effectData.finishType = MstSkillData.FINISH_TYPE.EXEC_COUNT;
				effectData.finishValue = 1;
				break;
			default:
				// Such an entry switches the whole skill to activation NONE, which CheckSkillStart
				// never fires.
				if (effectData.isChangeEventSkill) {
					// 条件無しの決定時スキル
					activateType = MstSkillData.ACTIVATE_TYPE.NONE;
					effectData.finishType = MstSkillData.FINISH_TYPE.NONE;
				}
				else {
					// A finishParam of 0 means no finish condition, whatever finishKind says.
					if (finishParam == 0) {
						effectData.finishType = MstSkillData.FINISH_TYPE.NONE;
					}
					else {
						effectData.finishType = finishKind;
						effectData.finishValue = finishParam;

						bool colorStatus = false;
						switch (effectData.effectType) {
							case EFFECT_TYPE.STATUS_UP_RED:
							case EFFECT_TYPE.STATUS_UP_BLUE:
							case EFFECT_TYPE.STATUS_UP_GREEN:
								colorStatus = true;
								break;
							case EFFECT_TYPE.JUDGE_UP:
							case EFFECT_TYPE.JUDGE_WIDE:
							case EFFECT_TYPE.JUDGE_NARROW:
							case EFFECT_TYPE.COMBO_CONTINUE:
								paramSkillFind = true;
								break;
						}
						effectData.isCantDuplication = paramSkillFind;

						// Colour stat boosts do not end by execution count: EXEC_COUNT becomes
						// NONE for them.
						if (colorStatus && effectData.finishType == MstSkillData.FINISH_TYPE.EXEC_COUNT) {
							effectData.finishType = MstSkillData.FINISH_TYPE.NONE;
						}
					}
				}
				break;
			}

			// ステ以外重複不可
			switch(effectKind) {
			case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_NARROW_AND_SCORE_UP:
			case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE_AND_SCORE_DOWN:
				{
					effectData.SetDuplicateValue((int)MstSkillData.EFFECT_KIND.EFFECT_JUDGE_NARROW_AND_SCORE_UP + skillType * 1000);
				}
				break;
			default:
				{
					effectData.SetDuplicateValue((int)effectKind + skillType * 1000);
				}
				break;
			}

			// Writes the entry back, so the result holds whether EffectData is a class or a
			// struct.
			effectList[i] = effectData;
		}



	}

	private void AddEffectData(MstSkillData.EFFECT_TYPE type, int value) {
		EffectData effectData = new EffectData(this);

		effectData.effectType = type;
		effectData.effectValue = value;
		effectData.SetJudgeEffectValue();

		// Starts false; SetFinishType may set it later from paramSkillFind.
		effectData.isCantDuplication = false;	// 初期値はfalse

		switch (type) {
		case MstSkillData.EFFECT_TYPE.SCORE_UP_SOLID:			//スコア上昇値
		case MstSkillData.EFFECT_TYPE.SCORE_UP_RATIO:			//スコアUP率
			effectData.isScoreUpEffect = true;
			break;
		case MstSkillData.EFFECT_TYPE.JUDGE_UP:			//良くなるのがGOOD※から-200％
			effectData.isQualityEffect = true;
			break;
		case MstSkillData.EFFECT_TYPE.COMBO_CONTINUE:		//コンボの継続
			effectData.isContinueComboEffect = true;
			break;
		case MstSkillData.EFFECT_TYPE.JUDGE_WIDE:			//判定が広くなる
		case MstSkillData.EFFECT_TYPE.JUDGE_NARROW:			//判定が厳しくなる
			// Judge, status, voltage and perfect-line effects mark both the entry and the whole
			// skill as game-parameter effects.
			effectData.isGameParamEffect = true;
			isGameParamEffect = true;
			break;
		case MstSkillData.EFFECT_TYPE.STATUS_UP_RED:			//赤ステータスアップ
		case MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE: 			//青ステータスアップ
		case MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN:			//緑ステータスアップ
		case MstSkillData.EFFECT_TYPE.VOLTAGE_UP:				//電流値アップ
			effectData.isGameParamEffect = true;
			isGameParamEffect = true;
			break;
		case MstSkillData.EFFECT_TYPE.ONE_LINE_PERFECT:			//ランダムに系統がPerfectで判定
		case MstSkillData.EFFECT_TYPE.ALL_LINE_PERFECT:			//すべての系統をPerfectで判定
			effectData.isGameParamEffect = true;
			isGameParamEffect = true;
			break;
		}
		// Called after every flag above is set.
		effectData.SetSerchKey();

		// The first entry added is its own main entry; later entries point to it.
		if (effectList.Count > 0){
			effectData.mainEffectData = effectList[0];
		} else {
			effectData.mainEffectData = effectData;
		}

		effectList.Add(effectData);
	}

	//指定条件の判定
	public bool CheckSkillStart(OtoAttribute.ATTRIB attribute, bool isFever) {
		// PASS_TIME adds Time.deltaTime on each call, so it tracks real time only when called once
		// per frame. Count-based types are not handled here and return false.
		switch (activateType) {
		case ACTIVATE_TYPE.PASS_TIME:
			startTimeNow += Time.deltaTime;
			// For example, with activateValue 10 the timer restarts after about 10 seconds and
			// rolls once, whether or not the roll succeeds.
			if (startTimeNow >= activateValue) {
				startTimeNow = 0;
				return CheckSkillMove();
			}
			break;
		case ACTIVATE_TYPE.ATTRIBUTE_EVENT:
			// An unchanged attribute returns early, and any new one is stored, so a trigger needs
			// a change into the target attribute.
			if( preStageAttribute == attribute ) {
				return false;
			}

			preStageAttribute = attribute;
			if( attribute == targetAttribute ) {
				return CheckSkillMove();
			}
			break;
		case ACTIVATE_TYPE.FEVER_EVENT:
			// FEVER状態が変化したときだけ判定
			if (isFever != wasFever) {
				wasFever = isFever;
				if (isFever) {
					return CheckSkillMove();
				}
			}
			break;
		}

		return false;
	}

	public void StartSkill() {
		startTimeNow = 0;
		nowTapCount = 0;
	}

	//発動率
	public bool CheckSkillMove() {
		// Range is 0 to 9999 and the test is <=, so a ratio of 0 still hits 1 time in 10000, and
		// 9999 or more always hits.
		int ratio = UnityEngine.Random.Range(0, 10000);
		int setRatio = activeRatio;
		if (ratio <= setRatio) {
			return true;
		}

		return false;
	}

	public bool CheckTapCountMove() {
		// For example, with activateValue 50 the counter returns to 0 before the roll, so after a
		// failed roll another 50 is needed.
		if (nowTapCount >= activateValue) {
			//発動のだれか１人が発動したら全部初期化
			ResetComboCount();
			return CheckSkillMove();
		}
		return false;
	}

	public void AddComboCount(int addcount) {
		nowTapCount += addcount;
	}

	public void ResetComboCount() {
		nowTapCount = 0;
	}

	public void AddMissCount() {
	}
}
