/*
 * Drives the in-game rhythm stage HUD. Initialize builds or trims each widget from
 * OtoStage.Instance and its conf: score and combo counters, gauges, assist icons, item counters,
 * tap effects and the fever movie. The game then pushes state into it through the Update, Perform,
 * Activate and Emit methods, and most of them null-check their target first, so a layout without a
 * widget just skips its updates. Beat timing is shared state: UpdateBeatAnimators accumulates
 * time, PerformBeat turns it into intervalBeat and invIntervalBeat, and PerformMarker hands that
 * to the tap effect. The fever movie is prepared and paused at start, then resumed or swapped when
 * fever begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class OtoStageUI : OtoBehavior
{
	// ========================================================================

	public UISlider LiveNormaGauge;
	public Transform LiveNormaGaugePointer;
	public GameObject TensionGaugeRoot;
	public OtoGaugeAnimator TensionGauge;
	/// <summary>
	/// Last value passed to UpdateTensionGauge; the gauge rate is only rewritten when a new value
	/// differs from this, unless the update is forced.
	/// </summary>
	protected float _tensionGaugeValue = 0.0f;
	public Color beatSynckColorNormal;
	public Color beatSynckColorBoss;
	public Transform ScoreRoot;
	public GameObject ScoreCounterRoot;
	public OtoCounter4 ScoreCounter;
	public OtoManualParticleBase SkillEffectScore;
	/// <summary>
	/// Animators found on the TimelineSub anchors by _initJudmentPowAnimator; stays null until
	/// Initialize has run, so the judgement-size and per-line methods must not be called before it.
	/// </summary>
	protected Animator[] skillJudementPpwAnimators;

	[NonSerialized]
	public GameObject OverlayComboCounterRoot;
	[NonSerialized]
	public OtoComboCounter OverlayComboCounter;
	[NonSerialized]
	public bool EnableOverlayComboCounter = true;
	public UIButton PauseButton;
	protected OtoUIButton _pauseButton;
	[NonSerialized]
	public bool PauseButtonIsPressed = false;
	public List<UISprite> TapSprites;

	/// <summary>
	/// ゲーム進捗ゲージ表示
	/// </summary>
	public OtoGameProceedDisplay proceedDisplay;

	/// <summary>
	/// リズムレベル表示
	/// </summary>
	public UILabel rythmLabel;

	/// <summary>
	/// ムービーPlayer
	/// </summary>
	public GameObject feverMovieObj;
	public CriManaMovieController feverManaPlayer;
	public Animator feverAnimator;
	/// <summary>
	/// True from the start of fever movie playback until fever ends; ResumeFeverMovie only unpauses
	/// the movie while this is set.
	/// </summary>
	private bool isPlayingMovie;

	/// <summary>
	/// デバッグ用スベクトル表示
	/// </summary>
	public OtoDispAudioSpector dispSpector;

	/// <summary>
	/// Inside this class the name Screen refers to this field, not to UnityEngine.Screen.
	/// </summary>
	public OtoScreenBase Screen;
	public GameObject ScreenRoot;
	public Transform CardsRoot;
	public OtoAssistAnimInGameStart assitItemGameStartEffect;

	public UIGrid assistItemRoot;

	public Transform UIRoot2D;
	public OtoLineLighter lineLighter;
	public OtoTapEffectFlick flickEffectItem;
	public OtoTapEffectNormal tapEffectItem;
	public OtoTapEffectHold holdEffectItem;

	// ステータス関連UI
	public UISlider timingSlider;
	public UILabel speedLabel;

	// ゲームアイテム産出UI
	public SpriteRenderer iconRedItem;
	public UILabel lblRedItemNum;
	public SpriteRenderer iconBlueItem;
	public UILabel lblBlueItemNum;
	public SpriteRenderer iconGreenItem;
	public UILabel lblGreenItemNum;

	public UIGrid eventItemRootGrid;
	public SpriteRenderer[] iconEventItemList;
	public UILabel[] lblEventItemList;
	public GameObject[] objEventItemList;

	// イベント用ゲージ
	public SpriteRenderer eventGradeBar;

	public float intervalBeat = 0.0f; // 前拍のビート感覚
	/// <summary>
	/// Time accumulated by UpdateBeatAnimators since the last PerformBeat, which copies it into
	/// intervalBeat and resets it to zero.
	/// </summary>
	private float nowTime  = 0.0f;
	private int nowBeatCount = 0;
	/// <summary>
	/// Set by PlayFeverStartAnimator and read by the tap and hold effect methods to decide whether
	/// effects are shown or drawn in rainbow mode.
	/// </summary>
	private bool isInFever = false;
    /// <summary>
    /// サブキャラ関連
    /// </summary>
    public Dictionary<int, OtoAssistItemIcon> assistIconList { get; private set; }
	public float invIntervalBeat { get; private set; }	//!< 拍感覚↑のinvaseed 用
	public OtoColorAttribute[] colorAttributes;

	public AudioSource SeAudioSource;

	public OtoTuningTapButton tuningTapButton;
	public Animator tuningAnimator;


	public UISlider checkTimingSlider;
	public UILabel checkTimingParam;

	/** Event featureting */

	/// <summary>
	/// フィーバー時に非表示にするオブジェクトリスト.
	/// 本当はそういうコンポーネントないしは、BaseFeverScreenのようなコンポーネントを用意すべきだが
	/// 処理を重くしてまであれを作るのがもったいないので敢えて無理矢理入れ込む
	/// </summary>
	public GameObject[] unActiveObjectsInFever;

	/// <summary>
	/// ゲームスタート開始時に出現するUIリスト
	/// </summary>
	public OtoAnimatedAlphaPlural apearAlphaOnGameStart;

	/// <summary>
	/// ゲームスタート開始時に消えるUIリスト
	/// </summary>
	public OtoAnimatedAlphaPlural hideAlphaOnGameStart;

	/// <summary>
	/// ゲームスタート開始時に出現するUIリスト AnimatorVersion
	/// </summary>
	public Animator apearAnimatorOnGameStart;

	public GameObject lastParticleRoot;

	public ParticleSystem[] lastParticleEmittions;

	public OtoGradeGauge otoGredeGauge;

	public GameObject eventGradeGaugeRoot;

	// ゲーム中に現在の判定サイズ(標準,++,--)と連動させるアニメーター
	public string intergerNorJudgement = "nowJudgement";

	// ゲーム中に候補線を出現させる
	public string targetIsOpen = "isOpen";

	// ゲーム中に候補線をフェードさせる
	public string targetIsFade = "isFade";

	// S級カンストを判定するラベル(見た目だけ)
	public string keyScoreText = "isActiveCount";

	// 速度低下スキルなどが発動した時にシグナルを点滅させる
	public string keyTriggerFlash = "isFlash";

	/// <summary>
	/// Last size sent to the judgement animators; starts at 0, so a first EmitJudmentPow(0) sends
	/// nothing.
	/// </summary>
	private int nowJudgeMentSize = 0;
	
	[SerializeField]
	private UITexture _judgeNarrowAndScoreUpSprite;
	
	[SerializeField]
	private UITexture _judgeWidAndScoreDownSprite;
	
	public UILabel lblJudgeNarrowAndScoreUp;
	
	public UILabel lblJudgeWideAndScoreDown;
	
	/// <summary>
	/// 判定差スキルのエフェクトが適用している時の数
	/// </summary>
	private int scoreUpEffectCount = 0;
	
	/// <summary>
	/// The single running judge-and-score sequence; the up and down effects both kill it before
	/// starting, so only one of the two sprites animates at a time.
	/// </summary>
	private Sequence _scoreUpDownSequence = null;
	
	public Color skillNarrowAndScoreUpedColor = Color.yellow;
	
	public Color skillWideAndScoreDownedColor = Color.blue;

	/// <summary>
	/// Set while the end-of-game effect coroutine runs, so repeated EmitLastEffect calls in that
	/// window are ignored.
	/// </summary>
	public bool isLastEmitted { get; private set; }

	/// <summary>
	/// Divisor from timing slider position to marker timing: a slider value of 0.75 gives 0.75 /
	/// 2.0 = 0.375.
	/// </summary>
	float timingRate = 2.0f;

	/// <summary>
	/// Item count label format; a count of 5 is shown as x5.
	/// </summary>
	string eventItemFormat = "x{0}";

	/// <summary>
	/// Scale of the fever movie object captured in Initialize, restored when a non-first fever
	/// shows the movie.
	/// </summary>
	Vector3 movieScale;

	public void Initialize()
	{
		var stage = OtoStage.Instance;
		var conf  = stage.Conf;

		// A fallback AudioSource is created on a new, unparented GameObject when none was
		// assigned.
		if(SeAudioSource == null){
			var se = new GameObject("Se Audio");
			SeAudioSource = se.AddComponent<AudioSource>();
		}

		_initializeGauges(stage, conf);
		_initializeTensionGauge(stage, conf);
		_initializeScoreCounter(stage, conf);
		_initializeOverlayComboCounter(stage, conf);
		_initializeButtons(stage, conf);
		_initializeFeverItems();
		_initializeScreen(conf);
		_initializeTapEffects(conf);
		// Must run before EmitJudmentPow, EmitOneLinePerfectEffect or FadeOneLinePerfect, which
		// index the array it fills.
		_initJudmentPowAnimator(stage);
		_initializeFeverMovie(conf);
		_initItemLabel(conf);
		_initializeGradeGauge(conf);

		// ゲーム終了演出用の最後のパーティクルの初期化と破棄
		isLastEmitted = false;
		if(lastParticleRoot != null)
		{
			lastParticleRoot.SetActive(false);
		}

		// ムービーのスケールを取得-再生終了後にリサイズする為に元のスケールを取得、もしくは終了時に1にする
		if(feverMovieObj != null)
		{
			// Captured after _initializeFeverMovie, so any first-fever zero scale set later can be
			// undone with this value.
			movieScale = feverMovieObj.transform.localScale;
		}

		UtilComponent.SetLabel(lblJudgeNarrowAndScoreUp, MST_MESSAGE.OtoGame.JUDGE_NARROW_SCORE_UP);	// 激狭判定なのにスコアが上がる
		
		UtilComponent.SetLabel(lblJudgeWideAndScoreDown, MST_MESSAGE.OtoGame.JUDGE_WIDE_SCORE_DOWN);		// 激甘判定なのにスコアが下がる
	}

	public void EmitGameCountDownEffect()
	{
		if(hideAlphaOnGameStart != null)
		{
			// During the countdown the start-hidden group is faded in to full alpha;
			// EmitGameStartEffect fades the same group back to 0.
			hideAlphaOnGameStart.AlphaTo(1.0f);
		}
	}

	public void EmitGameStartEffect()
	{
		if(apearAlphaOnGameStart != null)
		{
			apearAlphaOnGameStart.AlphaTo(1.0f);
		}

		if(hideAlphaOnGameStart != null)
		{
			// ゲーム開始演出開始時の非表示化
			hideAlphaOnGameStart.AlphaTo(0.0f);
		}

		if(apearAnimatorOnGameStart)
		{
			// Opens the start animator through its ModalFlg integer using the app's displayOpen
			// value.
			apearAnimatorOnGameStart.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);
		}
	}

	public void EndGame()
	{
		if(Screen != null)
		{
			Screen.EndGame();
		}
		// Disables the timing slider's collider so it no longer takes input after the game ends.
		ActivateSlider(false);
	}

	public void Destroy()
	{
		// Tears down in a fixed order; the helpers mostly drop references, and only the score and
		// overlay combo counters destroy their cloned GameObjects.
		_destroyButtons();
		_destroyOverlayComboCounter();
		_destroyScoreCounter();
		_destroyGauges();
		_destroyTapEffects();
	}

	public void ChangeAttribute(OtoAttribute.ATTRIB attribute)
	{
		// Null entries in colorAttributes are skipped, but the array itself must be assigned or
		// the loop throws.
		foreach(var colorItem in colorAttributes)
		{
			if(colorItem != null)
				colorItem.ChangeAttributeColor(attribute);
		}

		if(Screen!=null)
		{
			Screen.ChangeAttribute( attribute );
		}
		if(tapEffectItem != null)
		{
			tapEffectItem.ChangeAttribute(attribute);
		}
	}

	public void EmitLastEffect(OtoAttribute.ATTRIB nowAttrib = OtoAttribute.ATTRIB.NONE)
	{
		// The flag is cleared again by the coroutine, so the effect can play again once the
		// previous run has finished.
		if(isLastEmitted) return;
		isLastEmitted = true;
		StartCoroutine(IElastEmittion());
	}

	IEnumerator IElastEmittion()
	{
		if(tapEffectItem == null)
		{
			isLastEmitted = false;
			yield break;
		}
		yield return new WaitForSeconds(0.9f);
		// This local reads the movie player's live status and is separate from the isPlayingMovie
		// field.
		bool isPlayingMovie = false;
		if(feverManaPlayer!=null && feverManaPlayer.player.status == CriMana.Player.Status.Playing)
		{
			isPlayingMovie = true;
		}
		if(!isPlayingMovie)
		{
			for(int i=0; i<4; i++)
			{
				tapEffectItem.HitEffect(OtoJudge.QUALITY.GREAT, i);
			}
		}
		if(lastParticleRoot != null && lastParticleEmittions != null)
		{
			yield return new WaitForSeconds(0.6f);
			lastParticleRoot.gameObject.SetActive(true);
			foreach (var emittion in lastParticleEmittions)
			{
				emittion.Play();
			}
		}
		else
		{
			yield return new WaitForSeconds(0.2f);
			flickEffectItem.HitEffect(OtoJudge.QUALITY.GREAT, 4, 1);
		}

		yield return new WaitForSeconds(1.2f);
		isLastEmitted = false;
	}
	
	protected void _initializeGauges(OtoStage stage, OtoStageConf conf)
	{
		// 以下のコンポーネントの有無によって対象のゲージの有無を判定
		//  - ゲージ
		//  - ゲージが追従するポインタ
		bool destroyTrainingGauge = !conf.EnableScoreboard || !stage.IsTraining;
		bool destroyLiveGauge   = !conf.EnableScoreboard || !stage.IsLive;
		_destroyGauges(destroyTrainingGauge, destroyLiveGauge);
	}

	protected void _destroyGauges()
	{
		bool destroyTrainingGauge = true;
		bool destroyLiveGauge   = true;
		_destroyGauges(destroyTrainingGauge, destroyLiveGauge);
	}

	protected void _destroyGauges(
		bool destroyTrainingGauge, bool destroyLiveGauge)
	{
		// Only the live flag changes anything here: it drops the references to the live norma
		// gauge and pointer, leaving their scene objects in place.
		if(destroyLiveGauge)
		{
			LiveNormaGauge        = null;
			LiveNormaGaugePointer = null;
		}
	}

	public void SetLiveGaugeNormaPoint(float normaPercent)
	{
		if(LiveNormaGauge)
		{
			// Converts a percentage to the slider's 0 to 1 range, so 80 becomes 0.8.
			LiveNormaGauge.value = normaPercent * 0.01f;
		}
	}
	protected void _initializeTensionGauge(OtoStage stage, OtoStageConf conf)
	{
		if(TensionGaugeRoot)
		{
			TensionGauge.rate = 0.0f;
		}
		else
		{
			// Without a root object the gauge references are cleared and the root is passed to
			// OtoStage.DestroyGameObject, whose result replaces the field.
			_destroyTensionGauge();
		}

		// The forced call sets the rate to 0 if a gauge is still present.
		UpdateTensionGauge(0.0f, 0.0f, 0.0f, true);
	}

	protected void _destroyTensionGauge()
	{
		TensionGauge     = null;
		TensionGaugeRoot = OtoStage.DestroyGameObject(TensionGaugeRoot);
	}
	
	public void UpdateTensionGauge(float value, float maxValue, float ratio, bool forceUpdate = false)
	{
		// The change test is on value, not ratio: two calls with the same value but different
		// ratios leave the second ratio unapplied unless forceUpdate is set.
		bool IsUpdated = (_tensionGaugeValue != value);
		_tensionGaugeValue = value;

		if(TensionGauge)
		{
			if(forceUpdate || IsUpdated)
			{
				TensionGauge.rate = ratio;
			}
		}
	}

	protected void _initializeGradeGauge(OtoStageConf conf)
	{
		// Without an event gauge prefab the standard grade gauge is shown and initialized, except
		// in tuning mode; with one, the prefab is cloned under the event root and the field then
		// points at the clone.
		if((conf.eventGauge) == null)
		{
			SetActive(otoGredeGauge, true);
			SetActive(eventGradeGaugeRoot, false);
			if(!conf.isTuningMode)
				otoGredeGauge._initGradeGauge(conf);
		}
		else
		{
			SetActive(eventGradeGaugeRoot, true);
			SetActive(otoGredeGauge, false);
			eventGradeGaugeRoot = OtoStage.CloneUI(conf.eventGauge, eventGradeGaugeRoot.transform, false);
		}
	}

	protected void _initializeScoreCounter(OtoStage stage, OtoStageConf conf)
	{

		AppDebug.Log("EnableScreenCover:"+conf.EnableScoreboard+(conf.ScoreCounter ? conf.ScoreCounter.name : "null")+": tuning="+stage.IsTuningMode);
		// A score counter is only cloned when the scoreboard is enabled, a counter prefab is set
		// and the stage is not in tuning mode; otherwise ScoreCounter stays as assigned and every
		// score method checks it before use.
		if(conf.EnableScoreboard
		&& conf.ScoreCounter
		&& !stage.IsTuningMode
		)
		{
			var parent = stage.UI.ScoreRoot;
			ScoreCounterRoot = OtoStage.CloneUI(
				conf.ScoreCounter, parent, false);
			ScoreCounter     = OtoStage.GetUIComponent<OtoCounter4>(ScoreCounterRoot);
			ScoreCounter.Initialize();
			// Starts at 0 and refreshes the digits at once so the first frame shows zero.
			ScoreCounter.Value = 0;
			ScoreCounter.UpdateDigitsImmediately();
			ScoreCounterRoot.SetActive(true);
		}
	}

	protected void _destroyScoreCounter()
	{
		if(ScoreCounter)
		{
			OtoStage.DestroyGameObject(ScoreCounter.gameObject);
			ScoreCounter = null;
		}
	}
	
	public void UpdateScoreCounter(int val, bool isForce = false)
	{
		if(ScoreCounter)
		{
			// A plain update only assigns a changed value; isForce reassigns it and also calls
			// UpdateDigitsImmediately, as initialization does.
			if(ScoreCounter.Value != val)
			{
				ScoreCounter.Value = val;
			}
		}

		if(ScoreCounter){
			if(isForce){
				ScoreCounter.Value = val;
				ScoreCounter.UpdateDigitsImmediately();
			}			
		}
	}

	public void FlashScoreSubLight(bool isInFever)
	{
		if(ScoreCounter && !isInFever)
		{
			ScoreCounter.SetSubAlpha(1.0f, 1.5f);
		}
	}

	public void ChangeScoreLayer(bool isFront)
	{
		if(ScoreCounter)
		{
			// Moves the counter's images between the UI Additive and BackGrounds layers; the
			// result effect uses this to bring the score forward and then back.
			string layerName = isFront ? "UI Additive" : "BackGrounds";
			ScoreCounter.ChangeImageLayer(layerName);
		}
	}

	public void SetFefverScoreSubLight(bool isInFever)
	{
		if(ScoreCounter == null) return;
		// Fever shows the sub layer at full alpha with rainbow colouring; leaving fever hides it
		// and turns rainbow off.
		float subAlha = isInFever ? 1 : 0;
		ScoreCounter.SetSubAlpha(subAlha);
		ScoreCounter.isRainbowColor = isInFever;
	}


	/// <summary>
	/// スキル発動時のエフェクト
	/// ※イベントからのスキル発動なら渡されない.
	/// </summary>
	public void SetSkillLabel(MstSkillData skill, Action<MstSkillData> callbackActStart)
	{
		if(Screen != null)
		{
			// The -1 and 1 arguments are passed through to ExecSkillEffect unchanged.
			Screen.ExecSkillEffect(skill, -1, callbackActStart, 1);
		}
	}

	public void _initJudmentPowAnimator(OtoStage stage)
	{
		List<Animator> animators = new List<Animator>();
		// Anchors without an Animator are skipped, so array positions match TimelineSub indices
		// only when every anchor has one.
		for(int i = 0; i < stage.Anchors.TimelineSub.Length; ++i){
			Animator animator = stage.Anchors.TimelineSub[i].GetComponent<Animator>();
			if(animator != null){
				animators.Add(animator);				
			}
		}
		skillJudementPpwAnimators = animators.ToArray();
	}

	public void EmitResultComboSkillEffect(int baseScore,OtoStageConf conf,Dictionary<MstSkillData, int> resutBonusScore)
	{
		StartCoroutine(IEEmitResultComboSkillEffect(baseScore, resutBonusScore, conf.fullComboSkillEffectAnimator,conf.perfectComboSkillEffectAnimator));
	}

	IEnumerator IEEmitResultComboSkillEffect(int baseScore,Dictionary<MstSkillData, int> resultBonusScore,OtoResultSkillEffect fullPrefab, OtoResultSkillEffect perfectPreab)
	{
		int nowValue = baseScore;

		// Time budget for the result effect: each bonus subtracts its scoreTextApearTime and the
		// remainder is waited at the end. With two effects of 1.0 s the waits are 1.0, 1.0 and
		// then 1.0; with three of 1.5 s the budget clamps to 0 and the total is 4.5 s.
		float endTime = 3.0f;
		foreach(var kvBonus in resultBonusScore)
		{
			bool isFullCombo = kvBonus.Key.activateType == MstSkillData.ACTIVATE_TYPE.FULL_COMBO;
			// Full-combo skills use the full-combo prefab and every other activate type uses the
			// perfect-combo prefab; a missing prefab skips that bonus entirely, including its
			// score.
			var effectPrefab = isFullCombo ? fullPrefab : perfectPreab;

			if (effectPrefab == null) {
				continue;
			}
				
			InstantiateObjects(effectPrefab.gameObject, ScoreRoot);
			endTime -= effectPrefab.scoreTextApearTime;

			if(endTime <= 0.0f) {
				endTime = 0.0f;
			}

			yield return new WaitForSeconds(effectPrefab.scoreTextApearTime);

			// Bonuses accumulate on top of baseScore, and each step updates the counter without
			// forcing its digits.
			nowValue += kvBonus.Value;
			UpdateScoreCounter(nowValue);
			//手前のレイヤーに モード変更
			ChangeScoreLayer (true);
			FlashScoreSubLight (false);
		}
		yield return new WaitForSeconds(endTime);
		//奥のレイヤーに モード変更
		ChangeScoreLayer (false);
	}

	public void EmitJudmentPow(int now)
	{
		if(nowJudgeMentSize == now)
		{
			return;
		}
		nowJudgeMentSize = now;

		foreach(Animator aImator in skillJudementPpwAnimators)
		{
			aImator.SetInteger(intergerNorJudgement, now);
		}
	}

	public void EmitJudgeAndScoreUpEffect(bool isActive)
	{
		// Stopping the previous sequence first means a false call only halts the current effect
		// and starts nothing new.
		_scoreUpDownSequence.Kill();
		
		if(isActive)
		{
			// The sequence shows the sprite, fades it in over 0.5 s, holds 1.16 s, fades out over
			// 1.33 s and hides it again, about 2.99 s in all.
			_scoreUpDownSequence = DOTween.Sequence()
				.OnStart(() =>
				         {
							_judgeNarrowAndScoreUpSprite.gameObject.SetActive(true);
						 })
				.Append(
					DOTween.ToAlpha(
						() => _judgeNarrowAndScoreUpSprite.color,
						color => _judgeNarrowAndScoreUpSprite.color = color,
						1.0f,
						0.5f)
				)
				.AppendInterval(1.16f)
				.Append(
					DOTween.ToAlpha(
						() => _judgeNarrowAndScoreUpSprite.color,
						color => _judgeNarrowAndScoreUpSprite.color = color,
						0.0f,
						1.33f)
				)
				.OnComplete(() =>
				{
					_judgeNarrowAndScoreUpSprite.gameObject.SetActive(false);
				})
				.Play()
			;
		}
		
		// The counter colour is reapplied from scoreUpEffectCount whether or not a new effect
		// started.
		SetScoreCounterJudeSkilledColor(ScoreCounter);
	}
	
	public void EmitJudgeAndScoreDownEffect(bool isActive)
	{
		_scoreUpDownSequence.Kill();
		
		if(isActive)
		{
			_scoreUpDownSequence = DOTween.Sequence()
				.OnStart(() =>
				{
					_judgeWidAndScoreDownSprite.gameObject.SetActive(true);
				})
				.Append(
					DOTween.ToAlpha(
						() => _judgeWidAndScoreDownSprite.color,
						color => _judgeWidAndScoreDownSprite.color = color,
						1.0f,
						0.5f)
				)
				.AppendInterval(1.16f)
				.Append(
					DOTween.ToAlpha(
						() => _judgeWidAndScoreDownSprite.color,
						color => _judgeWidAndScoreDownSprite.color = color,
						0.0f,
						1.33f)
				)
				.OnComplete(() =>
				{
					_judgeWidAndScoreDownSprite.gameObject.SetActive(false);
				})
				.Play()
			;
		}
		SetScoreCounterJudeSkilledColor(ScoreCounter);
	}
	
	/// <summary>
	/// A positive count gives the wide-judgement colour, a negative one the narrow-judgement
	/// colour, and zero clears the forced colour; a null counter is ignored.
	/// </summary>
	public void SetScoreCounterJudeSkilledColor(OtoCounter4 counter)
	{
		if(counter == null){return;}
		if(scoreUpEffectCount > 0)
		{
			counter.SetForceColor(skillWideAndScoreDownedColor);
		}
		else if(scoreUpEffectCount < 0)
		{
			counter.SetForceColor(skillNarrowAndScoreUpedColor);
		}
		else
		{
			counter.EndForceColor();
		}
	}
		

	// 判定差エフェクトスキルが解除される際に呼ぶ
	// 判定サイズが変更になるためエフェクトのエミッターであるアニメーターに渡す.
	public void EmitJudgeChangeSkillEffect()
	{
		if(SkillEffectScore != null)
		{
			// Both skill effect methods emit the same burst from SkillEffectScore.
			SkillEffectScore.EmitBurst(null);
		}
	}

	public void EmitScoreUpSkillEffect()
	{
		if(SkillEffectScore != null)
		{
			SkillEffectScore.EmitBurst(null);
		}
	}
	
	/// <summary>
	/// 判定ゲージ拡縮エフェクトの様子 2015/01/14
	/// つまり判定の様子が変わっていく.
	/// ※ 今激狭判定は1を適用させているので、0を送らないように注意.
	/// </summary>
	public void EmitOneLinePerfectEffect(int line,bool isOpen)
	{
		// Out-of-range lines, including negative ones, are ignored, so callers may pass any line
		// number.
		if(skillJudementPpwAnimators.Length > line && line >= 0)
		{
			skillJudementPpwAnimators[line].SetBool(targetIsOpen, isOpen);
		}
	}

	/// <summary>
	/// AnimationEventにより、判定の様子が変わっていく.
	/// </summary>
	public void FadeOneLinePerfect(int line, bool isFade)
	{
		if(skillJudementPpwAnimators.Length > line && line >= 0)
		{
			skillJudementPpwAnimators[line].SetBool(targetIsFade, isFade);
		}
	}
	
	/// <summary>
	/// スキル発動エフェクト
	/// </summary>
	public void PlayPowerUpEffect(EffectData effect, bool isInFever)
	{
		// Power-up effects are suppressed entirely while in fever.
		if(isInFever) {
			return;
		}

		if(Screen != null)
		{
			Screen.PlayPowerUpEffect(effect);
		}
	}

	protected void _initializeOverlayComboCounter(OtoStage stage, OtoStageConf conf)
	{
		if(EnableOverlayComboCounter)
		{
			var parent = stage.Anchors.ComboCounter;
			// The overlay counter is cloned from the conf prefab under the ComboCounter anchor,
			// initialized, then passed to _WaitWithSetActive with false and a 0.0 delay.
			OverlayComboCounterRoot = OtoStage.CloneUI(conf.OverlayComboCounter, parent, false);
			OverlayComboCounter     = OverlayComboCounterRoot.GetComponent<OtoComboCounter>();

			OverlayComboCounter.InitComboCounter();
			StartCoroutine(_WaitWithSetActive(OverlayComboCounterRoot, false, 0.0f));
		}
	}

	public void InitAnimatorSpeed(OtoTempo tempo)
	{
	}

	protected void _destroyOverlayComboCounter()
	{
		if(OverlayComboCounterRoot)
		{
			OtoStage.DestroyGameObject(OverlayComboCounterRoot);
			OverlayComboCounterRoot = null;
			OverlayComboCounter     = null;
		}
	}
	
	public void UpdateOverlayComboCounter(int val)
	{
		if(OverlayComboCounter)
		{
			OverlayComboCounter.UpdateCounter(val);
		}
	}


	protected void _initializeButtons(OtoStage stage, OtoStageConf conf)
	{
		PauseButtonIsPressed = false;

		if(PauseButton)
		{
			// Attaches an OtoUIButton to the pause button's GameObject; _destroyButtons only drops
			// the references and does not remove it.
			_pauseButton = PauseButton.gameObject.AddComponent<OtoUIButton>();
		}

	}

	protected void _destroyButtons()
	{
		PauseButton  = null;
		_pauseButton = null;
	}

	protected void _initializeScreen(OtoStageConf conf)
	{
		// スクリーン初期化
		if(Screen != null)
		{
			// Without a user deck the screen is initialized with no slots and no support
			// character.
			if(conf.userDeck == null)
			{
				Screen.InitScreen(conf, null, null);
			}
			else
			{
				Screen.InitScreen(conf, conf.userDeck.slotList, conf.supportChara);
			}
		}

		// Always created, even with no icons, so GetAssistIcon works after Initialize and returns
		// null for unknown skill ids.
		assistIconList = new Dictionary<int, OtoAssistItemIcon>();
		if(assistItemRoot != null && conf.assistItemIcons != null)
		{
			foreach(var kv in conf.assistItemIcons)
			{
				var item = InstantiateObjects(kv.Value.gameObject, assistItemRoot.transform);
				var icon = item.GetComponent<OtoAssistItemIcon>();
				assistIconList.Add(kv.Key, icon);
			}
			// Repositions the grid once all icons are added so they are laid out together.
			assistItemRoot.Reposition();
		}
	}

	public void AssistItemGameStartEffect(OtoStageConf conf, Action endAction)
	{
		// Invokes endAction at once; no start effect is played here.
		if(endAction != null)
		{
			endAction();
		}
	}


	public void UpdateScreen()
	{
		if(Screen != null)
		{
			Screen.UpdateScreenItem();
		}
	}

	public OtoAssistItemIcon GetAssistIcon(MstSkillData skillData)
	{
		if(assistIconList.ContainsKey(skillData.skillId))
		{
			return assistIconList[skillData.skillId];
		}
		return null;
	}
	
	private void ActivateObjects(bool isActive, GameObject[] targets)
	{
		foreach(var target in targets)
		{
			target.SetActive(isActive);
		}
	}

	protected void _initializeFeverItems()
	{
		if(feverAnimator == null && feverMovieObj != null)
		{
			// If no fever animator was assigned, the one on the movie object is used when present.
			feverAnimator = feverMovieObj.GetComponent<Animator>();
		}
		isInFever = false;
	}

	public void _initializeFeverMovie(OtoStageConf conf)
	{
		string prepMovieName = string.Empty;

		// ムービー使用設定がFalseならそもそも初期化不要
		if(!conf.isPlayMovie)
		{
			// With movies off nothing is prepared, and the other movie methods either check
			// isPlayMovie or return early on a missing player.
			return;
		}

		prepMovieName = APP_DEFINE.FILE.TEMP_PATH + conf.normalFeverMovieName;

		StartCoroutine(PrepMovie(prepMovieName));
	}

	IEnumerator PrepMovie(string movieName)
	{
		// Loads the normal fever movie, waits until the player is Ready, then plays and
		// immediately pauses it. PlayFeverMovie can then simply unpause it when the same file is
		// wanted.
		ReadyFeverMovie(movieName, true);
		yield return null;
		if(feverManaPlayer == null)
		{
			yield break;
		}
		while(feverManaPlayer.player.status != CriMana.Player.Status.Ready)
		{
			yield return null;
		}
		feverManaPlayer.Play();
		feverManaPlayer.Pause(true);
	}
	
	public void PlayFeverStartAnimator(bool isFever, bool isBestFever, bool isFirst = false)
	{
		isInFever = isFever;

		if(OtoStage.Instance.Conf.isPlayMovie)
		{
			// タップエフェクト設定
			if(tapEffectItem != null)
			{
				tapEffectItem.PlayFeverMode(isFever);
			}
			// ホールドエフェクト設定
			if(holdEffectItem != null)
			{
				holdEffectItem.PlayFeverMode(isFever);
			}

			// On the first fever call Screen.StartFever is skipped.
			if(!isFirst && Screen != null)
			{
				Screen.StartFever(isFever);
			}
		}

		if(isFever)
		{
			// 背景フィーバーモード開始
			var animator = OtoStage.Instance.CharLayout.BackGround.GetComponent<Animator>();
			if(animator != null)
			{
				// 背景を光らせる場所がアニメーション外だったのでトグルは背景アニメーションに持たせる。
				animator.SetBool("isFever", true);
			}

			// フィーバームービー開始アニメーション設定

			OtoStageConf Conf = OtoStage.Instance.Conf;

			if(Conf.isPlayMovie)
			{
				string preparedMovieName = string.Empty;

				// Best fever swaps in a different file, which PlayFeverMovie must load fresh
				// because it differs from the prepared normal movie.
				if(isBestFever)
				{
					preparedMovieName = APP_DEFINE.FILE.TEMP_PATH + Conf.bestFeverMovieName;
				}
				else
				{
					preparedMovieName = APP_DEFINE.FILE.TEMP_PATH + Conf.normalFeverMovieName;
				}

				if(feverAnimator != null)
				{
					feverAnimator.SetBool("isHide", isFirst);
				}

				// On the first call the movie object is shrunk to zero and the animator is told to
				// hide it; later calls restore the scale captured in Initialize.
				feverMovieObj.transform.localScale = isFirst ? Vector3.zero : movieScale;
				isPlayingMovie = true;
				StartCoroutine(PlayFeverMovie(preparedMovieName , true));
			}
		}
		else
		{
			// Ending fever only clears the flag and the background toggle; pausing the movie is
			// left to StopFeverMovie or IEStopFeverMovie.
			isPlayingMovie = false;
			// 背景フィーバーモード終了
			var animator = OtoStage.Instance.CharLayout.BackGround.GetComponent<Animator>();
			if(animator != null)
			{
				// 背景を光らせる場所がアニメーション外だったのでトグルは背景アニメーションに持たせる。
				animator.SetBool("isFever", false);
			}
		}
	}

	public void StopFeverMovie()
	{
		if(OtoStage.Instance.Conf.isPlayMovie)
		{
			if(feverAnimator != null)
			{
				feverAnimator.SetBool("isPlaying", false);
			}
		}
	}
	
	public IEnumerator IEStopFeverMovie()
	{
		if(feverManaPlayer == null)
		{
			yield break;
		}

		// ムービーが再生状態になるまで待つ
		while(feverManaPlayer.player.status != CriMana.Player.Status.Playing)
		{
			yield return null;
		}
		
		feverManaPlayer.Pause(true);

		yield return null;
		StopFeverMovie();
	}
	
	
	private void ReadyFeverMovie(string moviePath, bool isLoop)
	{
		if(string.IsNullOrEmpty(moviePath))
		{
			return;
		}
		
		if(feverManaPlayer == null)
		{
			return;
		}

		// Replaces the player's file, sets looping and starts preparing; recording moviePath lets
		// PlayFeverMovie tell whether the requested file is already loaded.
		feverManaPlayer.player.SetFile(null, moviePath, CriMana.Player.SetMode.New);
		feverManaPlayer.player.Loop(isLoop);
		feverManaPlayer.player.Prepare();
		feverManaPlayer.moviePath = moviePath;
	}

	private IEnumerator PlayFeverMovie(string moviePath, bool isLoop)
	{
		if(feverManaPlayer == null)
		{
			yield break;
		}

		// 動画をセットする時間を1フレーム待つ
		yield return null;

		// A different file is loaded and played once Ready; the file already loaded at start is
		// just unpaused.
		if(feverManaPlayer.moviePath != moviePath)
		{
			ReadyFeverMovie(moviePath, isLoop);
			while(feverManaPlayer.player.status != CriMana.Player.Status.Ready)
			{
				yield return null;
			}
			feverManaPlayer.Play();
		}
		else
		{
			feverManaPlayer.Pause(false);
		}
		
		if(feverAnimator != null)
		{
			feverAnimator.SetBool("isPlaying", true);
		}
		
		// ムービーが再生状態になるまで待つ
		while(feverManaPlayer.player.status != CriMana.Player.Status.Playing)
		{
			yield return null;
		}
	}
	
	public void PauseFeverMovie()
	{
		if(feverManaPlayer == null){ return; }

		if(feverManaPlayer.player.status == CriMana.Player.Status.Playing)
		{
			feverManaPlayer.Pause(true);
		}
	}
	
	public void ResumeFeverMovie()
	{
		if(feverManaPlayer == null){ return; }

		// Unpauses only while a fever movie is meant to be playing, so a movie paused after fever
		// ended stays paused when the game resumes.
		if(isPlayingMovie && feverManaPlayer.player.IsPaused())
		{
			feverManaPlayer.Pause(false);
		}
	}


	public void InitializeProceedSlider(int maxTime, int feverStart, int feverEnd)
	{
		if(proceedDisplay != null)
		{
			proceedDisplay.Initialize(maxTime, feverStart, feverEnd);
		}
	}

	public void UpdateProceedSlider(int time)
	{
		if(proceedDisplay != null)
		{
			proceedDisplay.UpdateApearance(time);
		}
	}

	public void PlayMarkerHitEffect(OtoJudge.QUALITY quality, bool isFever, bool performingLong, int line)
	{
	}

	
	// ビートのたび呼ばれる
	// ここに記述したアニメーションはビートとは差異が発生する
	public void UpdateBeatAnimators(int time)
	{
		// 1クリアの演出は別途行ってるので...
		if(nowBeatCount > 1)
		{
			nowTime += Time.deltaTime;
		}
		else
		{
			nowTime = 1.0f;
		}
	}
	
	public void PerformBeat(int nowBeatCount,int nexePeriodBeatCount = 0)
	{
		this.nowBeatCount = nowBeatCount;

		// The interval is whatever time was accumulated since the previous beat. For example,
		// thirty UpdateBeatAnimators calls at 1/60 s give 0.5 s here and 2.0 for the inverse; a
		// zero interval keeps the old inverse.
		intervalBeat = nowTime;
		if(intervalBeat > 0.0f)
		{
			invIntervalBeat = 1.0f / intervalBeat;
		}
		nowTime = 0.0f;
		
		if(dispSpector != null)
		{
			dispSpector.SetBeatUp();
		}

		if(Screen != null)
		{
			Screen.PerformBeat(nowBeatCount, nexePeriodBeatCount);
		}
	}

	public void PerformMarker(OtoJudge.QUALITY quality, int lineNumber, bool isRainbow, bool isPlayingMovie)
	{
		if(Screen != null)
		{
			Screen.PerformMarker(quality, lineNumber);
		}

		// The tap effect is reserved with the current beat rate unless the caller reports a movie
		// playing.
		if(tapEffectItem != null && !isPlayingMovie){
			tapEffectItem.ReservePerformBeat(invIntervalBeat, lineNumber, isRainbow);
		}
	}

	protected void _initializeTapEffects(OtoStageConf conf)
	{
		// フリックエフェクトは、拍ごとの数値でも変動させるために、autoで指定した場数で
		// 変動させる為に一度だけAutoUpdateを有効にさせて初期化しておく
		OtoLeveledParticleDeleater[] prefabs = null;
		int autoParamPerLevel = 12;

		if(flickEffectItem != null)
		{
			// The flick effect gets two particle levels and auto-update with 12 per level; tap and
			// hold effects get no prefabs and 0, which turns their auto-update off.
			prefabs = new OtoLeveledParticleDeleater[2];
			prefabs[0] = conf.FlickHitParticleExprosion;
			prefabs[1] = conf.FlickHitParticleExprositionLv2;
			flickEffectItem.InitTapEffect(prefabs, autoParamPerLevel);
		}

		// タップや長押しはオートアップデートを切っていおく
		if(tapEffectItem != null){ tapEffectItem.InitTapEffect(null, 0); }

		if(holdEffectItem != null) { holdEffectItem.InitTapEffect  (null, 0); }
	}

	public void UpdateTapEffects()
	{
		if(flickEffectItem != null){  flickEffectItem.UpdateEffect(); }
		if(tapEffectItem   != null){  tapEffectItem  .UpdateEffect();  }
		if(holdEffectItem  != null){  holdEffectItem .UpdateEffect();  }
	}

	public void ActivateFlickEffect(OtoGame game, OtoJudge.QUALITY quality, int param, int lineNumber)
	{
		if(flickEffectItem == null){return;}

		// 今回のみ、ゲームコアで作ったタイミングを流す
		game.PlayFlickFlashSound(quality);

		if(game.IsInFever()){ return; }

		flickEffectItem.HitEffect(quality, lineNumber, param);
	}
	
	public void ActivateTapEffect(OtoJudge.QUALITY quality, int lineNumber)
	{
		if(tapEffectItem == null){return;}

		// Tap hits are hidden only in fever when movie playback is enabled; without movies they
		// still show during fever.
		if(!isInFever)
		{
			tapEffectItem.HitEffect(quality, lineNumber);
		}
		// リズムムービー再生の際使用
		else if(!OtoGameRunner.Instance.Game.Conf.isPlayMovie)
		{
			tapEffectItem.HitEffect(quality, lineNumber);
		}
	}

	public void ActivateHoldEffect(OtoJudge.QUALITY quality, int lineNumber, bool isSlide = false)
	{
		if(holdEffectItem == null){return;}

		// Hold effects go rainbow only in fever when movie playback is disabled.
		bool isRainbow = isInFever && !OtoGameRunner.Instance.Game.Conf.isPlayMovie;
		holdEffectItem.isRainbow = isRainbow;

		holdEffectItem.HitEffect(quality, lineNumber);
	}

	public void EndHoldEffect(int lineNumber, bool isSlide = false)
	{
		if(holdEffectItem == null){return;}

		// Slide holds end every hold effect at once; other holds end only their own line.
		if(isSlide)
		{
			// パンニング線
			holdEffectItem.EndAllEffect();
		}
		else
		{
			// フィクス線または正解ができる線。
			holdEffectItem.EndEffect(lineNumber);
		}
	}

	protected void _destroyTapEffects()
	{
		if(flickEffectItem != null){
			flickEffectItem.ResetItem();
		}

		if(tapEffectItem != null){
			tapEffectItem.ResetItem();
		}
		
	}
	
	protected void _initItemLabel(OtoStageConf conf)
	{
		// Red, blue and green counters are shown only when the colour item probability is above 0,
		// and their labels start at x0.
		bool isVisibleColorItem = conf.colorItemProbability > 0;
		if(iconRedItem)
		{
			iconRedItem.sprite = conf.eventGetItemSpriteRed;
			iconRedItem.gameObject.SetActive(isVisibleColorItem);
		}
		if(iconBlueItem)
		{
			iconBlueItem.sprite = conf.eventGetItemSpriteBlue;
			iconBlueItem.gameObject.SetActive(isVisibleColorItem);
		}
		if(iconGreenItem)
		{
			iconGreenItem.sprite = conf.eventGetItemSpriteGreen;
			iconGreenItem.gameObject.SetActive(isVisibleColorItem);
		}

		if(lblBlueItemNum)
		{
			UpdateBlueItemLabel(0);
			lblBlueItemNum.gameObject.SetActive(isVisibleColorItem);
		}
		if(lblGreenItemNum)
		{
			UpdateGreenItemLabel(0);
			lblGreenItemNum.gameObject.SetActive(isVisibleColorItem);
		}
		if(lblRedItemNum)
		{
			UpdateRedItemLabel(0);
			lblRedItemNum.gameObject.SetActive(isVisibleColorItem);
		}

		if (eventItemRootGrid != null ) {

			// The event item grid is shown only when there is drop data; each slot is then shown
			// only if a sprite exists at that index. For example, 3 slots and 2 sprites show slots
			// 0 and 1 and hide slot 2.
			isVisibleColorItem = conf.dropDataList != null && conf.dropDataList.Length > 0;
			eventItemRootGrid.gameObject.SetActive (isVisibleColorItem);

			if (isVisibleColorItem) {
				for (int i = 0; i < iconEventItemList.Length; i++) {

					isVisibleColorItem = i < conf.eventGetItemSprites.Length;
					// lblEventItemList must be at least as long as iconEventItemList, and
					// dropDataList must have an entry for every sprite index, since the same index
					// reads each of them.
					lblEventItemList [i].gameObject.SetActive (isVisibleColorItem);
					iconEventItemList [i].gameObject.SetActive (isVisibleColorItem);
					if ( objEventItemList != null && objEventItemList.Length > i ) {
						objEventItemList[i].SetActive (isVisibleColorItem);
					}
					if (isVisibleColorItem) {
						UpdateEventItemLabel (0, i);

						if (i < conf.eventGetItemSprites.Length) {
							iconEventItemList [i].gameObject.name = "item_" + conf.dropDataList [i].dropItemId;
							iconEventItemList [i].sprite = conf.eventGetItemSprites [i];
						}
					}
				}
				eventItemRootGrid.Reposition ();
			}
		}
	}

	public void UpdateRedItemLabel(int num)
	{
		if(lblRedItemNum != null) lblRedItemNum.text = string.Format(eventItemFormat, num);
	}
	public void UpdateBlueItemLabel(int num)
	{
		if(lblBlueItemNum != null) lblBlueItemNum.text  = string.Format(eventItemFormat, num);
	}
	public void UpdateGreenItemLabel(int num)
	{
		if(lblGreenItemNum != null) lblGreenItemNum.text = string.Format(eventItemFormat, num);
	}
	public void UpdateEventItemLabel(int num, int idx)
	{
		// Indexes past the end of the label list are ignored.
		if(idx < lblEventItemList.Length) lblEventItemList[idx].text = string.Format(eventItemFormat, num);
	}

	public void ActivateSlider(bool isActive)
	{
		if(checkTimingSlider != null)
		{
			var col = checkTimingSlider.GetComponent<BoxCollider>();
			if(col != null)
			{
				AppDebug.Log("endtimingSlider"+col);
				// Enabling or disabling the BoxCollider is what lets the timing slider take input
				// or not.
				col.enabled = isActive;
			}
		}
	}

	public void ChangeTiming()
	{
		if(timingSlider != null)
		{
			// With the slider's 0 to 1 value this gives marker timings from 0 to 0.5; the label
			// shows the value through OtoTools.ToHalfAdjust with 3.
			MusicOptionData.markerTiming = timingSlider.value / timingRate ;
			if(speedLabel)
			{
				speedLabel.text = OtoTools.ToHalfAdjust(MusicOptionData.markerTiming,3).ToString();
			}
		}
	}

	public void OnChangeTuningMode(bool isTuningMode)
	{
		if(tuningAnimator != null)
		{
			// The animator's isTapTest flag is the inverse of tuning mode.
			tuningAnimator.SetBool("isTapTest", !isTuningMode);
		}
	}

	public void OnPushRetuningButton()
	{
		// Reads isTuningMode again after the toggle, so the animator follows whatever state
		// SetTuningTapTest leaves.
		OtoGameRunner.Instance.Game.SetTuningTapTest(!OtoGameRunner.Instance.Game.isTuningMode);
		OnChangeTuningMode(OtoGameRunner.Instance.Game.isTuningMode);
	}
}
