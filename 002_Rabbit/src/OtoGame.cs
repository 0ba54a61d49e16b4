/*
 * Runs one rhythm-game stage: it builds the lanes and markers, turns each judged tap into score,
 * combo, tension and fever state, and fills a result at the end. The expected call order is
 * InitializeStage, then the MakeTimeLine coroutine, then StartStage, then Run, then
 * UpdateGameState and UpdateAppearance each frame, then ConcludeStage and DestroyStage. The marker
 * manager reports each judgement back through CheckQuality, which calls Reward and _plainReward
 * and then updates the tension gauge. The shared context c holds the counters that the judgement
 * path writes and that ConcludeStage copies into the result. The display fields are filled during
 * judgement and are flushed once per frame by UpdateAppearance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class OtoGame
    {
        #region property

        public OtoStage Stage { get; protected set; }

        public OtoStageConf Conf { get; protected set; }

        public OtoGameParameters Params { get; protected set; }

        // ゲームに関係するBeatクロック。
        // 基本的にこれのBeatを見る。
        public OtoBeatClock beatClock { get; protected set; }

        /// <summary>
        /// Lane 0 is the main timeline. This returns null until MakeTimeLine has added at least one
        /// lane, so callers that pass it on before then pass null.
        /// </summary>
        public OtoTimeline timeline
        {
            get
            {
                if (timelineSub == null || 0 >= timelineSub.Count)
                {
                    return null;
                }
                return timelineSub[0];
            }
        }

        public OtoSkillManager _skillManager { get; protected set; }

        public OtoGameContext Context
        {
            get { return c; }
        }

        public bool isMarkerJudged { get; private set; }

        public bool IsInFever()
        {
            return _isInFever;
        }

        public bool IsBestFever()
        {
            // Best fever needs fever plus the top tension level. For example, fever with
            // gimicLevel 4 gives false, and fever with gimicLevel 5 gives true.
            return _isInFever && gimicLevel >= MaxTensionLevel;
        }

        #endregion


        #region

        // for Reward
        private float tensionIncreaseRate = 1f;
        /// <summary>
        /// These multipliers feed Reward. Every method shown here that assigns addScoreRate,
        /// addFeverRate or addSoul sets it back to its neutral value.
        /// </summary>
        protected float addScoreRate = 1f;
        // UI配置の都合上 5段階に設定
        protected float[] addTensionRateList = { 1f, 1.1f, 1.2f, 1.3f, 1.5f };
        protected float addFeverRate = 1f;
        /// <summary>
        /// Set by SetPowerUp and applied to every reward in Reward. It stays 1 unless SetPowerUp is
        /// called.
        /// </summary>
        protected float addExtraScore = 1f;

        public OtoAttribute StageAttrib;
        public int StageSoul;
        /// <summary>
        /// Holds 1 / StageSoul, so makeSoulFactor can multiply instead of divide. With StageSoul
        /// 200 it is 0.005.
        /// </summary>
        public float StageSoulReciprocal;

        private AudioSource seAudioSource;
        private AudioSource skillSeAudioSource;

        protected OtoEventList _eventList;
        public OtoNoteEvent _finishNote
        {
            get
            {
                return _eventList.FinalNote;
            }
        }

        protected OtoMarkerManager _markerManager = null;
        public List<OtoTimeline> timelineSub;

        protected OtoGameSe _gameSe;

        /// <summary>
        /// The per-play context. It is null outside a running play, and many methods return early
        /// or do nothing in that case.
        /// </summary>
        protected OtoGameContext c = null;
        public OtoTensionGauge _tensionGauge;
        /// <summary>
        /// Highest tension ratio reached in this play. CheckQuality compares against it to decide
        /// whether a gain should be applied a second time.
        /// </summary>
        private float _maxTensionInGame = 0;

        /// <summary>
        /// Fever state from the previous frame. UpdateAppearance compares it to the current state
        /// so the fever animation plays only on a change.
        /// </summary>
        protected bool _wasInFever = false;
        protected bool _wasFeverEnd = false;

        public OtoGameBaseStage StageState = null;

        public const int NUM_BROMIDE_SLOTS = 6;

        private Camera _camera;

        public const string SeNamePerfect = "PerfectSe";
        public const string SeNameGood = "GoodSe";
        public const string SeNameBad = "BadSe";
        public const string SeNameMiss = "MissSe";
        public static string[] SeNameLong;
        public const string SeNameLongStart = "LongStart";
        public const string SeSlideJoint = "JointSe";
        public const string SeFlickFire = "FlickSe";
        public const string SeSkillFire = "SkillSe";

        private float longMarkerSeNowTime;
        private int longMarkerNowCount;
        private float longMarkerSeInterval = 0.25f;

        public bool IsPerformingLongMarker;
        public float PerformingLongMarkerVolume;
        public OtoMarker2 LastPerformedMarker;
        public OtoNoteEvent LastPerformedNote;
        /// <summary>
        /// Cleared at the start of every UpdateGameState.
        /// </summary>
        public bool _gotFinishNotePerformed;

        /// <summary>
        /// Bonus score added to the next non-zero reward and then cleared. Rewards of zero leave it
        /// waiting.
        /// </summary>
        protected int reserveScore;
        /// <summary>
        /// Reward totals and brooch bonus gathered from judgements within one frame.
        /// UpdateAppearance shows them and resets them to zero.
        /// </summary>
        private int dispIncrementScore;
        private int dispAddBroochScore;
        private bool isPerfectTap;
        /// <summary>
        /// Set by the all-line-perfect skill. While it is true, UpdateGameState asks the marker
        /// manager to treat taps as perfect.
        /// </summary>
        private bool isForcePerfect;
        /// <summary>
        /// Once true, Reward stops adding entries to cheatCheckValue, so the list the result checks
        /// matches the rewards given before the conclusion.
        /// </summary>
        private bool isConcludeEnd;
        private bool isUpdateGauge;

        protected int addSoul;

        /// <summary>
        /// Each reward during play is stored XORed with cheatCheckKey. ConcludeStage passes both to
        /// the result check.
        /// </summary>
        private List<int> cheatCheckValue;
        private int cheatCheckKey;
        private bool isSampleMode;
        private bool isTapSeCalled;

        /// <summary>
        /// Upper bounds of the tension ratio for levels 0 to 4 in GetGimicLevel. A ratio of 0.7 or
        /// more is level 5.
        /// </summary>
        private const float TensionLv1 = 0.1f;
        private const float TensionLv2 = 0.23f;
        private const float TensionLv3 = 0.36f;
        private const float TensionLv4 = 0.5f;
        private const float TensionLvMax = 0.7f;
        public const int MaxTensionLevel = 5;
        public int gimicLevel;
        private const int needFeverGimicLevel = 2;

        /// <summary>
        /// Half-width of the window, in clock time units, within which a tuning-mode press is
        /// matched to the last expected note time.
        /// </summary>
        private const int tuningCheckTargetDelay = 48000;
        /// <summary>
        /// Starts at int.MinValue. time minus this wraps around to a large negative number, so
        /// presses fall outside the tuning window until a judge supplies an expected time.
        /// </summary>
        private int tuningLastExpectedTime = int.MinValue;

        /// <summary>
        /// Clock time at which the next bar number is shown. It starts at 0, so the first
        /// UpdateAppearance shows bar 1.
        /// </summary>
        private int nextRytmTime;
        private int nowRythm;

        /// <summary>
        /// The camera-to-target-marker depth used by ScreenToWorldPoint. float.MinValue marks it as
        /// not yet measured, and it is measured once on the first UpdateGameState.
        /// </summary>
        private float screenPosZ = float.MinValue;
        /// <summary>
        /// World positions of up to eight touches, indexed by touch index. Unused slots stay at
        /// zero.
        /// </summary>
        private readonly Vector2[] tapPositions = new Vector2[8];
        private readonly Vector2 cachedVector2Zero = Vector2.zero;

        #endregion

        #region for Public Method

        public bool isMaxTention()
        {
            return (gimicLevel >= OtoGame.MaxTensionLevel);
        }

        /// <summary>
        /// 上位ステージのPowerUp倍率指定
        /// </summary>
        /// <param name="rate">UIと同じ倍率の指定</param>
        public void SetPowerUp(float rate)
        {
            // The rate is added to a base of 1 and never allowed below 1. For example, rate 0.2
            // gives 1.2, and rate -0.5 gives 0.5, which becomes 1.
            addExtraScore = 1f + rate;
            if (addExtraScore < 1f)
            {
                addExtraScore = 1f;
            }
        }

        public bool isTuningMode { get; private set; }

        public void SetTuningTapTest(bool _isTuningMode)
        {
            isTuningMode = _isTuningMode;

            // Markers are hidden only when both the stage config and the flag ask for tuning mode.
            // Any other combination shows them again.
            if (Conf.isTuningMode && isTuningMode)
            {
                _markerManager.SetVisibleMarker(false);
            }
            else
            {
                _markerManager.SetVisibleMarker(true);
            }
        }

        public void InitializeStage(int audiofrequency)
        {
            // Clearing the context here makes the CheckQuality call below return before any
            // counter or UI is touched.
            c = null;

            this.Stage = OtoStage.Instance;
            // Option values are copied into Stage.Conf before it is cached as Conf, so Conf
            // carries the player's volume and colour settings.
            Stage.Conf.SeVolume = Cache.kvsOption.tapVolume;
            Stage.Conf.TapVolume = Cache.kvsOption.tapVolume;
            Stage.Conf.SkillSeVolume = Cache.kvsOption.skillSeVolume;
            Stage.Conf.isChangeInnerMarkerColor = Cache.kvsOption.isChangeInnerColor;

            this.Conf = Stage.Conf;

            // TuningModeのカメラは専用カメラ
            if (Conf.isTuningMode)
            {
                _camera = OtoGameRunner.Instance._UITuningCamera;
            }
            else
            {
                _camera = OtoGameRunner.Instance._UICamera;
            }
            // Falls back to Camera.main when the runner has no camera for this mode.
            if (_camera == null)
            {
                _camera = Camera.main;
            }
            OtoGameRunner.Instance.SetMainCameraActivate(!Conf.isTuningMode);


            this.Params = Conf.GameParams;
            // Sets the base factor that _plainReward multiplies each player soul by. A soul of
            // 10000 gives 250 before any other factor.
            this.Params.BaseScoreFactor = 0.025f;

            _markerManager = null;
            _skillManager = null;
            this.reserveAttack = 0;
            this.reserveDamage = 0;
            this.reserveHeal = 0;
            this.addScoreRate = 1f;
            this.addSoul = 0;
            this.addFeverRate = 1f;

            cheatCheckValue = new List<int>();
            // UnityEngine.Random.Range with ints excludes the upper bound, so the key is 1000 to
            // 9998. A new key is drawn for each stage.
            cheatCheckKey = UnityEngine.Random.Range(1000, 9999);
            isSampleMode = Conf.isSampleMode;

            isMarkerJudged = false;
            isForcePerfect = false;
            gimicLevel = 0;
            isTapSeCalled = false;

            OtoJudge judge = new OtoJudge();
            judge.quality = OtoJudge.QUALITY.IGNORED;

            // StageState is built only if none exists, since the CheckQuality call below reads
            // StageState.Player. Run replaces it later through _initializeGauges.
            if (StageState == null)
            {
                StageState = new OtoGameNormalStage(this, _createPlayer(), Conf.stageSoul, Conf.StageAttribute);
            }

            // Runs the judgement path once with an IGNORED judge. Reward returns 0 because c is
            // null, no UI is played for IGNORED, and the method leaves at its null-context check.
            this.CheckQuality(judge, 0, 0);

            Stage.DisplayAddScore(false, 0, 0, true);
            if (Stage.UI.Screen != null)
            {
                Stage.UI.Screen.PerformBeat(0, 0, true);
            }
            Stage.UI.SetSkillLabel(null, null);

            OtoTools.SetParent(null, null, false);
            Stage.UI.PlayFeverStartAnimator(true, true, true);
            Stage.UI.PlayFeverStartAnimator(false, true, true);
            AppMgrs.scene.StartCoroutine(Stage.UI.IEStopFeverMovie());
            Stage.UI.StopFeverMovie();

            // This overwrites any earlier SetTuningTapTest value with the stage type. StartStage
            // then passes it back to SetTuningTapTest.
            isTuningMode = Conf.StageType == OtoStageConf.STAGE_TYPE.TUNING || Conf.StageType == OtoStageConf.STAGE_TYPE.TUNING_REALTIME;

            _gameSe = new OtoGameSeCRI(Conf);

            //  スキップ、終了判定の状態をリセットなおす。
            isConcludeEnd = false;

            //  ここで一旦不要なリソースを開放しておく
            Resources.UnloadUnusedAssets();
            // Frees assets that are no longer referenced and forces a collection before play, so
            // this is a heavy call and belongs only in loading.
            GC.Collect();
        }

        public void InitializeForSkip(OtoGameParameters gameParam, OtoEventList eventList, OtoStageConf config)
        {
            // Sets up just enough state for rewards to be computed without a visible stage. The
            // context starts with full combo set to true.
            this.Params = gameParam;

            c = new OtoGameContext();
            c.IsFullCombo = true;

            this._skillManager = new OtoSkillManager();
            // A null skill list gives the skill manager no skills.
            this._skillManager.Initialize(this, null);

            this.cheatCheckValue = new List<int>();
            this.cheatCheckKey = UnityEngine.Random.Range(1000, 9999);

            _eventList = eventList;

            if (c.dictItemIdCount == null)
            {
                c.dictItemIdCount = new Dictionary<int, int>();
            }

            if (config.dropDataList != null)
            {
                for (int i = 0; i < config.dropDataList.Length; i++)
                {
                    // Dictionary.Add throws ArgumentException if two drop entries share a
                    // dropItemId. Each id starts with a count of 0.
                    c.dictItemIdCount.Add(config.dropDataList[i].dropItemId, 0);
                }
            }

            //  スキップ、終了判定の状態をリセットなおす。
            isConcludeEnd = false;
        }

        /// <summary>
        /// Coroutine that builds one OtoTimeline per configured lane, waiting one frame after each
        /// lane. Lanes that have no anchor in the stage are skipped, so timelineSub can be shorter
        /// than Conf.TimeLineSub.
        /// </summary>
        public IEnumerator MakeTimeLine()
        {
            timelineSub = new List<OtoTimeline>();
            for (int i = 0; i < Conf.TimeLineSub.Length; i++)
            {
                float width = 0.4f;
                // The first and last lanes are narrower. With five lanes the widths are 0.33, 0.4,
                // 0.4, 0.4 and 0.33, and a single lane gets 0.33.
                if (i == 0 || i == Conf.TimeLineSub.Length - 1)
                {
                    width = 0.33f;
                }

                if (OtoStage.Instance.Anchors.TimelineSub.Length > i)
                {
                    OtoTimeline _otoTimeline = new OtoTimeline();
                    _createTimeline(_otoTimeline, Conf.TimeLineSub[i], width, OtoStage.Instance.Anchors.TimelineSub[i]);

                    timelineSub.Add(_otoTimeline);
                    yield return null;
                }
            }

            yield return null;
            // Target markers are made only after every lane exists, because they receive the whole
            // lane array.
            Stage.InitializeTargetMarker(timelineSub.ToArray());
        }

        public List<MstSkillData> SetPassiveSkills()
        {
            // Always returns an empty list after putting the passive multipliers back to neutral.
            List<MstSkillData> passiveSkills = new List<MstSkillData>();

            // 常時発動スキルの初期化
            addScoreRate = 1f;
            addSoul = 0;
            addFeverRate = 1f;

            return passiveSkills;
        }

        /// <summary>
        /// インゲームの終了処理
        /// </summary>
        public void DestroyStage()
        {
            // Assumes a marker manager exists, so this must follow StartStage. The stage and sound
            // objects are released, and the references are cleared so a later use fails at once.
            _markerManager.Destroy();
            _markerManager = null;

            _skillManager = null;
            Stage.Destroy();
            Stage = null;
            Conf = null;
            Params = null;
            c = null;

            _gameSe.DeleteSe();
            _gameSe = null;
            AndroidBinding.DeleteAndroidSe();
        }

        /// <summary>
        /// ゲーム開始(oto_mainEntry)
        /// </summary>
        /// <param name="newBeatClock"></param>
        /// <param name="eventList"></param>
        /// <param name="numExpectedOnlineNotes"></param>
        public void StartStage(OtoBeatClock newBeatClock, OtoEventList eventList, int numExpectedOnlineNotes, bool isFirst = false)
        {
            // Needs timelineSub from MakeTimeLine. The non-first branch walks it and rewinds each
            // lane.
            beatClock = newBeatClock;
            Stage.UI.InitAnimatorSpeed(eventList.Tempo(0));
            Stage.InitAnimatorSpeed(eventList.Tempo(0));

            // The first start builds a new marker manager, destroying any earlier one. A restart
            // reuses the existing manager and lanes, rewinding them and loading the new event list
            // in place.
            if (isFirst)
            {
                if (_markerManager != null)
                {
                    _markerManager.Destroy();
                }
                this.MakeMarkerManager(eventList, numExpectedOnlineNotes);
            }
            else
            {
                for (int i = 0; i < timelineSub.Count; i++)
                {
                    timelineSub[i].RestartData();
                }
                _eventList = eventList;
                _eventList.ProcessPrePeriodEvent(_markerManager);
                _markerManager.ResetMarkerManager();
            }

            SetTuningTapTest(isTuningMode);

            // A fresh skill manager is made on every start, so skill state from an earlier attempt
            // does not carry over.
            this._skillManager = new OtoSkillManager();

            // Training and tuning runs get no skills.
            if (Conf.isTrainingMode || Conf.isTuningMode)
            {
                this._skillManager.Initialize(this, null);
            }
            else
            {
                this._skillManager.Initialize(this, Conf.SkillList);
            }

            // A hidden placeholder marker, so LastPerformedMarker is never null when CheckQuality
            // passes it to StageState.
            this.LastPerformedMarker = new GameObject("dummy").AddComponent<OtoDummyMarker>();
            LastPerformedMarker.gameObject.SetActive(false);
            this.dispIncrementScore = 0;

            seAudioSource = OtoGameRunner.Instance.seAudioSource;
            skillSeAudioSource = OtoGameRunner.Instance.skillSeAudioSource;
        }

        /// <summary>
        /// ゲーム再開（譜面再設定）
        /// リトライ用
        /// </summary>
        /// <param name="eventList"></param>
        /// <param name="context"></param>
        public void RestartGame(OtoEventList eventList, OtoGameContext context = null)
        {
            this._eventList = eventList;
        }

        public void MakeMarkerManager(OtoEventList eventList, int numExpectedOnlineNotes)
        {
            OtoMarkerManager m = new OtoMarkerManager();

            m = new OtoMarkerManager();
            // Uses the main lane and the note prefabs from Conf, and takes the first tempo from
            // the event list.
            m.InitMarkerManager(this, this.timeline, eventList.InitialTempo, this.Conf.NormalMarker.GetComponent<OtoPinpointNoteMarker>(), this.Conf.LongMarker.GetComponent<OtoLongMarker>(), this.Conf.TimingLineMarker, 1);

            // Pool sizes come from the expected online note count. For 300 that gives 5 timing
            // markers, 300 normal, 150 long, 150 long-flick, 150 slide and 300 flick markers.
            // Integer division rounds down, so 7 gives 3.
            m.CreateMarker(this.Conf.TimingMarker, 5, this.Conf.NormalMarker, numExpectedOnlineNotes, this.Conf.LongMarker, numExpectedOnlineNotes / 2, this.Conf.LongFlickMarker, numExpectedOnlineNotes / 2, this.Conf.SlideMarker, numExpectedOnlineNotes / 2, this.Conf.FlickMarker, numExpectedOnlineNotes);

            this._eventList = eventList;

            this._markerManager = m;

            // Pre-period events are processed only after the manager is stored, so they reach this
            // manager.
            _eventList.ProcessPrePeriodEvent(_markerManager);

            Stage.InitAnimatorSpeed(eventList.Tempo(0));
            Stage.UI.InitAnimatorSpeed(eventList.Tempo(0));
        }

        public void Run(OtoGameContext context)
        {
            // A null context starts a new play with zeroed counters. A context passed in is
            // resumed as it is.
            bool isFirstRun = (context == null);
            if (isFirstRun)
            {
                context = new OtoGameContext();
                c = context;
                c.Score = 0;
                c.flatScore = 0;
                c.addScore = 0;

                c.ComboCount = 0;
                c.MaxComboCount = 0;
                c.NumAppealSkillEmitt = 0;
                c.NumGreatPerformance = 0;
                c.NumGoodPerformance = 0;
                c.totalGoodCount = 0;
                c.NumBadPerformance = 0;
                c.NumMissed = 0;
                c.NumIgnored = 0;
                c.IsFullCombo = true;
                c.encoreReachScore = 0;
                c.totalGoodCount = 0;

                if (c.dictItemIdCount == null)
                {
                    c.dictItemIdCount = new Dictionary<int, int>();
                }

                if (Conf.dropDataList != null)
                {
                    for (int i = 0; i < Conf.dropDataList.Length; i++)
                    {
                        // Same as InitializeForSkip: a duplicate dropItemId makes Dictionary.Add
                        // throw.
                        c.dictItemIdCount.Add(Conf.dropDataList[i].dropItemId, 0);
                    }
                }

                c.IsFinished = false;
                c.IsOver = false;
                c.IsLost = false;
                c.IsWon = false;
            }
            else
            {
                c = context;
            }

            // ライフゲージの初期化
            _tensionGauge = _createTensionGauge();

            OtoChar _otoCharPlayer = _createPlayer();

            StageAttrib = Conf.StageAttribute;
            StageSoul = Conf.stageSoul;
            StageSoulReciprocal = 1f / StageSoul;
            if (StageSoulReciprocal == 0)
            {
                Debug.LogError("StageSoulReciprocal is 0 !!!!!");
            }

            // Rebuilds StageState for the stage kind and then sets the stage soul and the lane
            // colour.
            _initializeGauges(_otoCharPlayer);
            _initializeStageParamater();

            // Lanes are made inactive by _createTimeline and are shown only now.
            for (int i = 0; i < timelineSub.Count; i++)
            {

                timelineSub[i]._gameObject.SetActive(true);
            }
            Stage.TargetMarker.gameObject.SetActive(true);

            for (int i = 0; i < Stage.TargetMarkerSub.Count; i++)
            {
                Stage.TargetMarkerSub[i].gameObject.SetActive(true);
            }

            if (isFirstRun)
            {
                Stage.ActivateGameStartEffect();
            }

            // Passive skills are checked before the first events are processed.
            this._skillManager.CheckPassiveSkill();

            // Processes events at time 0, then adds a dummy event on lane 0. This line indexes
            // timelineSub[0], so at least one lane must exist.
            _eventList.ProcessEvent(0, timeline, timelineSub, this._markerManager, false);
            _markerManager.AddMarker(new OtoDummyEvent(-1), 0, timelineSub[0], 0);

            // From here on, every judgement the marker manager makes is passed to CheckQuality.
            this._markerManager.SetJudgedAction(this.CheckQuality);

            // スキル：判定範囲拡大の為に最初に先解析しておく
            if (_skillManager.HasJudgeWide)
            {
                _markerManager.IgnoreJudgeWideNotes = _eventList.CreateMapForJudgeWide(Conf.ExpandedMusicalScore);
            }

            // 最初(時間=0)に解析しておく
            Stage.BeatTempoGimic(0, 0);
        }

        public void StartCountdown(int countZeroTime, int countdownFrom = 3, int countdownTo = 0)
        {
        }

        public void ContinueStage()
        {
            // Continues after a loss with a new player and gauges. Score and combo in c are kept,
            // and only the win and loss flags are cleared.
            OtoChar _otoCharPlayer = _createPlayer();

            c.IsLost = false;
            c.IsWon = false;
            _initializeGauges(_otoCharPlayer);
        }

        public void AcceptDefeat()
        {
            // UpdateGameState sees this flag change and sets IsFinished on its next call.
            c.IsOver = true;
        }

        /// <summary>
        /// Amounts set aside to apply later. CheckQuality passes reserveHeal to StageState once and
        /// then clears it.
        /// </summary>
        protected int reserveAttack;
        protected int reserveHeal;
        protected int reserveDamage;

        /// <summary>
        /// ステージ終了時の処理
        /// </summary>
        /// <param name="result"></param>
        public void ConcludeStage(OtoStageResult result)
        {
            AppDebug.Log("ConcludeStage");

            bool isMasterCombo = false;
            // A given-up stage never counts as full combo. A full combo with no GOOD judgements is
            // a master combo.
            if (!result.StageGivenUp)
            {
                result.IsFullCombo = c.IsFullCombo;
                if (c.IsFullCombo && c.NumGoodPerformance == 0)
                {
                    isMasterCombo = true;
                }
            }
            else
            {
                result.IsFullCombo = false;
            }

            // The skill bonuses are kept in resultSkillBonus so EmitResultComboSkillEffect can
            // show them later.
            resultSkillBonus = this._skillManager.FactorResultSkill(c.Score, result.IsFullCombo, isMasterCombo);

            int bonusComboScore = 0;
            int bonusPerfectScore = 0;
            // Bonuses are added up by activation type. Types other than full combo and perfect
            // combo are left out of the bonus score.
            foreach (var skillData in resultSkillBonus)
            {
                switch (skillData.Key.activateType)
                {
                    case MstSkillData.ACTIVATE_TYPE.FULL_COMBO:
                        bonusComboScore += skillData.Value;
                        break;
                    case MstSkillData.ACTIVATE_TYPE.PERFECT_COMBO:
                        bonusPerfectScore += skillData.Value;
                        break;
                }
            }

            c.bonusScore = bonusComboScore + bonusPerfectScore;

            // Full combo adds FullComboBonus. Full combo with zero GOOD adds MasterComboBonus as
            // well. For example, 0 GOOD and full combo gives both bonuses.
            if (result.IsFullCombo)
            {
                c.bonusScore += Params.FullComboBonus;
                if (c.NumGoodPerformance == 0)
                {
                    c.bonusScore += Params.MasterComboBonus;
                }
            }

            // The results are stored as ObscuredInt, the anti-cheat library's obscured integer
            // type.
            result.ScoreBase = (ObscuredInt)c.flatScore;
            result.BonusScoreByEventSkill = 0;
            result.AddScore = (ObscuredInt)c.addScore;
            result.ResultAddScore = (ObscuredInt)c.bonusScore;
            result.FullComboBonus = (ObscuredInt)bonusComboScore;
            result.PerfectComboBonus = (ObscuredInt)bonusPerfectScore;

            // When the equipped pin's effect is a score increase, the pin bonus is derived from
            // result.Score, which is read after the score fields are set.
            if (Cache.mst.mstPins[Cache.user.param.pinsId].effectKind ==
                (int)MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP)
            {
                result.PinsBonus =
                    (ObscuredInt)Cache.mst.mstPins[Cache.user.param.pinsId].AddParam((int)result.Score);
            }


            AppDebug.Log("C:Score=" + c.Score + ", add=" + c.addScore + ", bonus=" + c.bonusScore + ", flat=" + c.flatScore);
            AppDebug.Log("R:Score=" + result.Score + ", add=" + result.AddScoreSum + ", bonus=" + result.BonusScoreByEventSkill + ", flat=" + result.ScoreBase);

            // Checks the result against the XORed rewards recorded in Reward with the same key.
            result.CheckCheatData(cheatCheckKey, cheatCheckValue);

            result.NumMaxCombo = c.MaxComboCount;
            result.NumAppealSkillEmitt = c.NumAppealSkillEmitt;
            result.NumGreatPerformance = c.NumGreatPerformance;
            result.NumGoodPerformance = c.NumGoodPerformance;
            // GOOD judgements from this play are added to any running total already in the
            // context.
            result.totalGoodCount = c.NumGoodPerformance + c.totalGoodCount;
            result.NumBadPerformance = c.NumBadPerformance;
            result.NumMissed = c.NumMissed;
            result.NumEssentialNotes = _eventList.NumEssentialNotes;

            result.combo = c.ComboCount;
            result.itemCountRed = c.itemCountRed;
            result.itemCountBlue = c.itemCountBlue;
            result.itemCountGreen = c.itemCountGreen;
            result.dictItemIdCount = c.dictItemIdCount;

            if (Stage != null)
            {
                Stage.UI.EndGame();
                Stage.EndTensionGimic();
            }

            // From now on Reward stops recording cheat-check values.
            isConcludeEnd = true;
        }

        private Dictionary<MstSkillData, int> resultSkillBonus;

        /// <summary>
        /// Reads resultSkillBonus, so this must run after ConcludeStage. Nothing is shown unless
        /// the result is a full combo.
        /// </summary>
        public void EmitResultComboSkillEffect(OtoStageResult result)
        {
            AppDebug.Log("EmitComboSkillEffect:" + result.IsFullCombo);
            if (result.IsFullCombo)
            {
                Stage.UI.EmitResultComboSkillEffect(c.Score, Conf, this.resultSkillBonus);
            }
        }

        public void SetTuningResult()
        {
        }

        /// <summary>
        /// 純粋な加算ポイント
        /// </summary>
        /// <param name="player"></param>
        /// <param name="judge"></param>
        /// <returns></returns>
        protected int _plainReward(OtoChar player, OtoJudge judge, OtoAttribute.ATTRIB markerAttrib, bool isInFever, bool isPlaySound = true)
        {
            float totalFactor = 1f;
            // The soul is read before the null-context check, so player must not be null even when
            // c is null.
            int soul = player.GetSoul(markerAttrib);
            bool isAppeal = false;

            if (c == null) return 0;

            int beforeCombo = c.ComboCount;

            OtoJudge.QUALITY quality = judge.quality;

            #region

            // GREAT and GOOD extend the combo, while BAD and MISS reset it. FLICK_PRESS,
            // OUT_OF_RANGE and IGNORED return 0 without touching the combo, and of those three
            // only IGNORED is counted.
            switch (quality)
            {
                case OtoJudge.QUALITY.GREAT:
                    c.ComboCount++;
                    c.NumGreatPerformance++;
                    Params.NowAddScoreCombo++;
                    isAppeal = true;
                    break;
                case OtoJudge.QUALITY.GOOD:
                    c.ComboCount++;
                    c.NumGoodPerformance++;
                    Params.NowAddScoreCombo++;
                    isAppeal = true;
                    break;
                case OtoJudge.QUALITY.BAD:
                    c.ComboCount = 0;
                    c.NumBadPerformance++;
                    Params.NowAddScoreCombo = 0;
                    isAppeal = false;
                    break;
                case OtoJudge.QUALITY.MISS:
                    c.ComboCount = 0;
                    c.NumMissed++;
                    Params.NowAddScoreCombo = 0;
                    isAppeal = false;
                    break;
                case OtoJudge.QUALITY.FLICK_PRESS:
                case OtoJudge.QUALITY.OUT_OF_RANGE:
                    soul = 0;
                    isAppeal = true;
                    return 0;
                case OtoJudge.QUALITY.IGNORED:
                    soul = 0;
                    isAppeal = true;

                    c.NumIgnored++;
                    return 0;
                default:
                    return 0;
            }

            #endregion
            // コンボ継続数の変化量を通知
            _skillManager.AddSkillComboCount(c.ComboCount - beforeCombo);

            bool isLongClip = (judge.performedType == OtoTimeSpan.PERFORM_TYPE.SLIDE);

            totalFactor = Params.GetFactor(judge.quality, isInFever, isLongClip);

            // Once false, full combo stays false for the rest of the play.
            c.IsFullCombo = c.IsFullCombo ? isAppeal : false;

            // Flick and perfect slide both get an extra 1.2 factor.
            if (judge.performedType == OtoTimeSpan.PERFORM_TYPE.FLICK)
            {
                totalFactor *= 1.2f;
            }
            else if (judge.performedType == OtoTimeSpan.PERFORM_TYPE.PERFECT_SLIDE)
            {
                totalFactor *= 1.2f;
            }

            // Truncates toward zero. For example, a soul of 10000 with factor 0.025 and
            // totalFactor 1.2 gives 300.
            var gainScore = (int)(soul * Params.BaseScoreFactor * totalFactor);

            return gainScore;
        }
        #endregion



        #region IOtoGame
        /// <param name="player"></param>
        /// <param name="judge"></param>
        /// <param name="attribute"></param>
        /// <param name="inFever"></param>
        /// <param name="addBroochScore">ブローチのスコアアップ分</param>
        /// <returns></returns>
        public int Reward(OtoChar player, OtoJudge judge, OtoAttribute.ATTRIB attribute, bool inFever, out int addBroochScore)
        {
            OtoJudge.QUALITY quality = judge.quality;
            addBroochScore = 0;

            int plainReward = _plainReward(player, judge, attribute, inFever);
            if (plainReward == 0) return 0;

            if (quality == OtoJudge.QUALITY.GREAT)
            {
                _skillManager.AddSkillPerfectCount(1);
            }

            // Flick の倍率
            float flickRate = 1f;
            if (quality == OtoJudge.QUALITY.GREAT)
            {
                // Only GREAT uses the judge's flick bonus. In fever a bonus above 1 is raised a
                // little, for example 1.2 becomes about 1.25.
                flickRate = judge.flickBonus;

                if (_isInFever && 1f < flickRate)
                {
                    // Fever中はただでさえ倍率高いからそこまで高めなくてもよい
                    flickRate *= 1.0417f;
                }
            }

            // テンションの状態 でスコア倍率を変える
            float tensionRate = 1f;
            if (gimicLevel < addTensionRateList.Length)
            {
                tensionRate = addTensionRateList[gimicLevel];
            }
            else
            {
                tensionRate = addTensionRateList[addTensionRateList.Length - 1];
            }

            // Example: plain 250, addExtraScore 1.2, flickRate 1 and gimicLevel 3 with rate 1.3
            // give 250 × 1.2 × 1.3 = 390.
            int gainScore = (int)(plainReward * addExtraScore * flickRate * tensionRate);

            // Reward には、_plainReward のあとに、Skill による影響を与えることができる。

            int addScore = 0;
            // The skill manager returns extra score and, separately through the out value, the
            // brooch part used for display.
            addScore = this._skillManager.CheckScoreUpSkill(gainScore, out addBroochScore);

            int resultScore = gainScore + reserveScore + addScore;
            reserveScore = 0;

            // flatScore holds only plain rewards and addScore holds everything above them. Only
            // Score is capped at ScoreMax, so the parts can add up to more than Score.
            c.flatScore += plainReward;
            c.Score += resultScore;
            c.addScore += resultScore - plainReward;
            if (c.Score >= Params.ScoreMax)
            {
                c.Score = Params.ScoreMax;
            }

            if (isConcludeEnd == false)
            {
                // Each reward is stored XORed with the per-stage key while the stage has not
                // concluded.
                int xorScore = resultScore ^ cheatCheckKey;
                cheatCheckValue.Add(xorScore);
            }

            if (c.ComboCount > c.MaxComboCount)
                c.MaxComboCount = c.ComboCount;

            return resultScore;
        }

        public void GetEventColorItem(OtoAttribute.ATTRIB attribute, OtoJudge.QUALITY quality)
        {
            // Every call adds one item of the note's colour, whatever the quality. Attributes
            // other than red, blue and green are ignored.
            int incrementCount = 1;

            switch (attribute)
            {
                case OtoAttribute.ATTRIB.RED:
                    c.itemCountRed += incrementCount;
                    Stage.UI.UpdateRedItemLabel(c.itemCountRed);
                    break;
                case OtoAttribute.ATTRIB.BLUE:
                    c.itemCountBlue += incrementCount;
                    Stage.UI.UpdateBlueItemLabel(c.itemCountBlue);
                    break;
                case OtoAttribute.ATTRIB.GREEN:
                    c.itemCountGreen += incrementCount;
                    Stage.UI.UpdateGreenItemLabel(c.itemCountGreen);
                    break;
            }
        }

        /// <summary>
        /// Counts items per id. GREAT and GOOD add one. Any other quality still writes the id with
        /// its current count, or 0 for a new id, and refreshes the label. For example, id 7 at
        /// count 2 with a GREAT becomes 3.
        /// </summary>
        public void GetEventIDItem(int itemId, int itemIdx, OtoJudge.QUALITY quality)
        {
            int incrementCount = 0;

            if (c.dictItemIdCount == null)
            {
                c.dictItemIdCount = new Dictionary<int, int>();
            }

            //すでに登録済みかチェック、していれば一旦退避しておく
            if (c.dictItemIdCount.ContainsKey(itemId))
            {
                incrementCount = c.dictItemIdCount[itemId];
            }

            switch (quality)
            {
                case OtoJudge.QUALITY.GREAT:
                    incrementCount++;
                    break;
                case OtoJudge.QUALITY.GOOD:
                    incrementCount++;
                    break;
                default:
                    break;
            }
            c.dictItemIdCount[itemId] = incrementCount;

            if (Stage != null)
            {
                Stage.UI.UpdateEventItemLabel(incrementCount, itemIdx);
            }
        }

        /// <summary>
        /// ゲーム進行情報の更新
        /// </summary>
        /// <param name="time">プレイング開始からの経過時間</param>
        /// <param name="lineInput">１フレームの入力リスト</param>
        public void UpdateGameState(int time, OtoInput[] lineInput)
        {
            // One frame of play logic: touch positions, event processing, marker judging, player
            // souls and tuning. It does nothing before Run has set the context.
            if (null == c) return;

            bool wasWon = c.IsWon;
            bool wasLost = c.IsLost;
            bool wasOver = c.IsOver;

            // 前の演奏状態をクリア
            IsPerformingLongMarker = false;
            PerformingLongMarkerVolume = 0f;

            _tensionGauge.UpdateTime(time);

            StageState.UpdateCharaState(time);

            if (screenPosZ == float.MinValue)
            {
                // The depth from camera to target marker, so ScreenToWorldPoint maps touches onto
                // the marker plane.
                this.screenPosZ = this.Stage.TargetMarker.transform.position.z - this._camera.transform.position.z;
            }

            // ターゲットマーカー判定範囲の改良
            for (int i = 0; i < this.tapPositions.Length; i++)
            {
                tapPositions[i] = this.cachedVector2Zero;
            }

            // Touches are stored by their index; only the first eight are stored, later ones are
            // ignored.
            for (int fingerId = 0; fingerId < Input.touchCount && fingerId < this.tapPositions.Length; fingerId++)
            {
                Vector3 screenTapPosition = Input.touches[fingerId].position;
                screenTapPosition.z = this.screenPosZ;
                Vector3 tapPosition = this._camera.ScreenToWorldPoint(screenTapPosition);

                this.tapPositions[fingerId] = new Vector2(tapPosition.x, tapPosition.y);
            }
            // Every lane's drag state is reset before any lane reads the new touches.
            for (int i = 0; i < this.Stage.TargetMarkerSub.Count; i++)
            {
                OtoInputPort.Instance.ResetTargetDrag(i);
            }

            for (int i = 0; i < this.Stage.TargetMarkerSub.Count; i++)
            {
                this.Stage.TargetMarkerSub[i].UpdateInput(tapPositions);
            }

            _eventList.ProcessEvent(time, timeline, timelineSub, this._markerManager, false);
            // The stage finishes only when the event list is done and no marker is left in the
            // pool.
            if (_eventList.IsFinished)
            {
                if (this._markerManager.isMarkerInPool == false)
                {
                    c.IsFinished = true;
                }
            }

            this._gotFinishNotePerformed = false;

            this.isPerfectTap = false;
            if (isForcePerfect)
            {
                this.isPerfectTap = true;
            }
            // Sample mode forces perfect taps and replaces every input in the caller's array with
            // IDLE at this time.
            if (isSampleMode)
            {
                this.isPerfectTap = true;
                for (int i = 0; i < lineInput.Length; i++)
                {
                    lineInput[i] = new OtoInput(OtoInput.TYPE.IDLE, time);
                }
            }

            OtoJudge[] judges = _markerManager.Perform(time, timelineSub.Count, _isInFever, lineInput, this.Conf, this.isPerfectTap);


            //デッキの情報を元にパラメータを作成
            if (MusicInterface.Instance.userDeckData != null)
            {
                var deck = MusicInterface.Instance.userDeckData;
                var support = MusicInterface.Instance.supportData;

                if (support != null)
                {
                    StageState.Player.SetSouls(deck.sumAttributeRedValue + Conf.supportCharaRedValue + Conf.pinsAddValueRed,
                        deck.sumAttributeBlueValue + Conf.supportCharaBlueValue + Conf.pinsAddValueBlue, deck.sumAttributeGreenValue + Conf.supportCharaGreenValue + Conf.pinsAddValueGreen);
                }
                else
                {
                    StageState.Player.SetSouls(deck.sumAttributeRedValue + Conf.pinsAddValueRed, deck.sumAttributeBlueValue + Conf.pinsAddValueBlue, deck.sumAttributeGreenValue + Conf.pinsAddValueGreen);
                }
            }

            if (isTuningMode)
            {
                bool isPerfect = false;
                for (int i = 0; i < judges.Length; i++)
                {
                    OtoJudge j = judges[i];
                    if (j.quality == OtoJudge.QUALITY.GREAT)
                    {
                        isPerfect = true;
                    }
                    if (j.hasExpectedTime)
                    {
                        tuningLastExpectedTime = j.expectedTime;
                    }

                    // lineInput is read with the judge index, so judges must not be longer than
                    // lineInput.
                    OtoInput inp = lineInput[i];
                    if (inp.Type == OtoInput.TYPE.PRESS)
                    {
                        var differenceTime = time - tuningLastExpectedTime;
                        // The two conditions together mean a press is matched when it lies within
                        // 48000 of the last expected time, in either direction.
                        if ((0 <= differenceTime && differenceTime <= tuningCheckTargetDelay) ||
                            (0 >= differenceTime && differenceTime >= -tuningCheckTargetDelay))
                        {
                            float difference = differenceTime;

                            // The offset is moved by the signed difference as a share of the
                            // window, then reduced by a fixed 0.072 and clamped to 0 to 0.5. For
                            // example, 0.2 + 12000 / 48000 - 0.072 = 0.378, which is shown as
                            // 0.756.
                            float newTiming = MusicOptionData.markerTiming;
                            newTiming += difference / tuningCheckTargetDelay;
                            newTiming -= 0.072f;
                            if (newTiming <= 0)
                            {
                                newTiming = 0;
                            }
                            else if (newTiming > 0.5f)
                            {
                                newTiming = 0.5f;
                            }

                            float showupTiming = newTiming * 2;

                            if (this.Stage.UI.checkTimingSlider)
                            {
                                this.Stage.UI.checkTimingSlider.value = showupTiming;
                            }
                            if (this.Stage.UI.checkTimingParam)
                            {
                                this.Stage.UI.checkTimingParam.text = showupTiming.ToString();
                            }

                            MusicOptionData.markerTiming = newTiming;

                            // 処理済み
                            tuningLastExpectedTime = int.MaxValue;

                            if (Stage.UI.tuningTapButton != null)
                            {
                                this.Stage.UI.tuningTapButton.PushButtonEffect();
                            }
                            this.PlayMarkerSound(OtoJudge.QUALITY.GREAT, OtoInput.TYPE.PRESS);
                        }
                    }
                }
                if (isPerfect)
                {
                    Stage.HitPerfect(time);
                }
            }

            // The tension level is recomputed after judging, so Reward in the same frame used the
            // level from the previous frame.
            gimicLevel = GetGimicLevel(_tensionGauge.Ratio);

            if (OtoGameRunner.Instance.isPlaying)
                this._skillManager.UpdateSkillInfomation(time, GetNowAttribute(), isTimelineFever);

            // Win and loss changes have no effect here. Only a new IsOver marks the stage
            // finished.
            if (!wasWon && c.IsWon)
            {

            }
            else if (!wasLost && c.IsLost)
            {

            }
            else if (!wasOver && c.IsOver)
            {
                c.IsFinished = true;
            }
        }

        public int GetGimicLevel()
        {
            // Returns 0 before Run has made the tension gauge.
            if (_tensionGauge == null) return 0;

            return GetGimicLevel(_tensionGauge.Ratio);
        }

        /// <summary>
        /// Maps a tension ratio to levels 0 to 5 using half-open ranges. For example, 0.3 gives 2,
        /// 0.5 gives 4 and 0.7 gives 5.
        /// </summary>
        public int GetGimicLevel(float tensionRate)
        {
            if (tensionRate < TensionLv1)
            {
                return 0;
            }
            else if (tensionRate < TensionLv2)
            {
                return 1;
            }
            else if (tensionRate < TensionLv3)
            {
                return 2;
            }
            else if (tensionRate < TensionLv4)
            {
                return 3;
            }
            else if (tensionRate < TensionLvMax)
            {
                return 4;
            }
            else
            {
                return 5;
            }
        }
        #endregion

        #region

        /// <summary>
        /// The marker manager calls this for each judgement. It rewards the judgement, plays hit
        /// feedback, updates the stage state and raises tension.
        /// </summary>
        private void CheckQuality(OtoJudge judge, int line, int time)
        {
            OtoJudge.QUALITY quality = judge.quality;

            int addBroochScore;
            int plainReward = Reward(StageState.Player, judge, GetNowAttribute(), _isInFever, out addBroochScore);
            // Collected for the frame and shown and cleared by UpdateAppearance.
            this.dispIncrementScore += plainReward;
            this.dispAddBroochScore += addBroochScore;

            if (0 < plainReward)
            {
                this.isUpdateGauge = true;
            }

            switch (quality)
            {
                case OtoJudge.QUALITY.FLICK_PRESS:
                case OtoJudge.QUALITY.OUT_OF_RANGE:
                case OtoJudge.QUALITY.IGNORED:
                    break;
                default:
                    Stage.UI.PerformMarker(quality, line, this.isMaxTention(), _isInFever && Conf.isPlayMovie);
                    // The game state is saved once, at the first judgement that is not ignored.
                    if (isMarkerJudged == false)
                    {
                        isMarkerJudged = true;
                        OtoGameRunner.Instance.SaveGameState();
                    }
                    break;
            }

            // The reward and marker UI above run even without a context, while stage state and
            // tension below need one.
            if (c == null) return; // ゲーム関係ない場合抜ける


            if (isTuningMode == false)
            {
                Stage.UI.PlayMarkerHitEffect(quality, _isInFever, IsPerformingLongMarker, line);
            }

            if (this.reserveHeal != 0)
            {
                StageState.OnUserHeal(this.reserveHeal);
                this.reserveHeal = 0;
            }


            StageState.UpdateGameState(line, _isInFever, quality, LastPerformedMarker, time);
            c.IsLost = StageState.IsLost;
            c.IsWon = StageState.IsWon;

            // テンション計算 (多少のズレは大丈夫なので、大雑把に)
            float addTension = 0;
            // Tension does not build during fever.
            if (!_isInFever)
            {
                addTension = _tensionGauge.Increase(quality, tensionIncreaseRate);
            }

            // A gain that sets no new maximum is applied again at twice the rate. For example,
            // with a peak of 0.6 and a current 0.4, a positive gain is followed by a second gain,
            // so falling back below the peak makes recovery faster.
            if (this._tensionGauge.Ratio >= this._maxTensionInGame)
            {
                this._maxTensionInGame = this._tensionGauge.Ratio;
            }
            else if (addTension > 0)
            {
                this._tensionGauge.Increase(quality, tensionIncreaseRate * 2);// 加速する

                if (this._tensionGauge.Ratio >= this._maxTensionInGame)
                {
                    this._maxTensionInGame = this._tensionGauge.Ratio;
                }
            }

            Stage.HitPerfect(time);

        }
        #endregion


        #region
        /// <summary>
        /// Fever that counts for scoring. It is decided only when the timeline's fever section
        /// starts or ends.
        /// </summary>
        private bool _isInFever = false;
        private bool isTimelineFever = false;
        private bool wasTimelineFever = false;

        public void ReserveSkillEffect(MstSkillData skill, Action<MstSkillData> callbackExecSkill)
        {
            // Appeal skills are counted in the context for the result.
            this.Stage.UI.SetSkillLabel(skill, callbackExecSkill);
            if (skill.isAppealSkill)
            {
                c.NumAppealSkillEmitt++;
            }
        }

        /// <summary>
        /// エフェクト発動
        /// </summary>
        public void EmitSkillEffect(EffectData effect)
        {
            // Every change applied here has a matching undo in EndSkillEffect, so each effect must
            // end exactly once. For example, value 20 adds 0.2 to the tension rate or to the soul,
            // and the end takes 0.2 away.
            switch (effect.effectType)
            {
                // 判定拡張
                case MstSkillData.EFFECT_TYPE.JUDGE_WIDE:
                    // Steps the judgement size up by one, and JUDGE_NARROW steps it down by one.
                    // Overlapping effects add up.
                    _markerManager.SetJudgeSize(1);
                    break;
                // 判定縮小
                case MstSkillData.EFFECT_TYPE.JUDGE_NARROW:
                    _markerManager.SetJudgeSize(-1);
                    break;
                case MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE:
                    Stage.UI.PlayPowerUpEffect(effect, _isInFever);
                    this.StageState.Player.ChangeSoul(OtoAttribute.ATTRIB.BLUE, effect.effectValue * .01f);
                    break;
                case MstSkillData.EFFECT_TYPE.STATUS_UP_RED:
                    Stage.UI.PlayPowerUpEffect(effect, _isInFever);
                    this.StageState.Player.ChangeSoul(OtoAttribute.ATTRIB.RED, effect.effectValue * .01f);
                    break;
                case MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN:
                    Stage.UI.PlayPowerUpEffect(effect, _isInFever);
                    this.StageState.Player.ChangeSoul(OtoAttribute.ATTRIB.GREEN, effect.effectValue * .01f);
                    break;
                case MstSkillData.EFFECT_TYPE.VOLTAGE_UP:
                    Stage.PerformeVoltageSkill(GetNowAttribute());
                    this.tensionIncreaseRate += effect.effectValue * .01f;
                    break;
                case MstSkillData.EFFECT_TYPE.ONE_LINE_PERFECT:
                    this._markerManager.SetSupportFlg(true);
                    Stage.UI.EmitOneLinePerfectEffect(this._markerManager.supportTapLine, false);
                    break;
                case MstSkillData.EFFECT_TYPE.ALL_LINE_PERFECT:
                    // UpdateGameState turns this flag into perfect taps on every lane.
                    this.isForcePerfect = true;
                    for (int i = 0; i < this.Conf.TimeLineSub.Length; i++)
                    {
                        Stage.UI.EmitOneLinePerfectEffect(i, false);
                    }
                    break;
                case MstSkillData.EFFECT_TYPE.JUDGE_UP:
                case MstSkillData.EFFECT_TYPE.COMBO_CONTINUE:
                    Stage.UI.EmitJudgeChangeSkillEffect();
                    break;
                case MstSkillData.EFFECT_TYPE.SCORE_UP_SOLID:
                case MstSkillData.EFFECT_TYPE.SCORE_UP_RATIO:
                    // Score skills with no positive value play no effect.
                    if (0 < effect.effectValue)
                    {
                        Stage.UI.EmitScoreUpSkillEffect();
                        Stage.UI.FlashScoreSubLight(_isInFever);
                        Stage.HitScoreAddSkillEffect();
                    }
                    break;
            }

            // Only the main effect of a skill plays the combined judgement and score effect, so a
            // skill with several effects shows it once.
            if (effect.isMainEffect)
            {
                switch (effect.mySkillData.effectKind)
                {
                    case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE_AND_SCORE_DOWN:
                        Stage.UI.EmitJudgeAndScoreDownEffect(true);
                        break;
                    case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_NARROW_AND_SCORE_UP:
                        Stage.UI.EmitJudgeAndScoreUpEffect(true);
                        break;
                }
            }
        }

        /// <summary>
        /// エフェクト終了
        /// </summary>
        public void EndSkillEffect(EffectData effect)
        {
            // Undoes EmitSkillEffect. The status and voltage cases subtract the same effectValue ×
            // 0.01 that was added.
            switch (effect.effectType)
            {
                // 判定拡張
                case MstSkillData.EFFECT_TYPE.JUDGE_WIDE:
                    _markerManager.SetJudgeSize(-1);
                    break;
                // 判定縮小
                case MstSkillData.EFFECT_TYPE.JUDGE_NARROW:
                    _markerManager.SetJudgeSize(1);
                    break;
                case MstSkillData.EFFECT_TYPE.VOLTAGE_UP:
                    Stage.ResetVoltageSkill(GetNowAttribute());
                    this.tensionIncreaseRate -= effect.effectValue * .01f;
                    break;
                case MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE:
                    this.StageState.Player.ChangeSoul(OtoAttribute.ATTRIB.BLUE, -effect.effectValue * .01f);
                    break;
                case MstSkillData.EFFECT_TYPE.STATUS_UP_RED:
                    this.StageState.Player.ChangeSoul(OtoAttribute.ATTRIB.RED, -effect.effectValue * .01f);
                    break;
                case MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN:
                    this.StageState.Player.ChangeSoul(OtoAttribute.ATTRIB.GREEN, -effect.effectValue * .01f);
                    break;
                case MstSkillData.EFFECT_TYPE.ONE_LINE_PERFECT:
                    this._markerManager.SetSupportFlg(false);
                    Stage.UI.EmitOneLinePerfectEffect(this._markerManager.supportTapLine, true);
                    break;
                case MstSkillData.EFFECT_TYPE.ALL_LINE_PERFECT:
                    this.isForcePerfect = false;
                    for (int i = 0; i < this.Conf.TimeLineSub.Length; i++)
                    {
                        Stage.UI.EmitOneLinePerfectEffect(i, true);
                    }
                    break;
            }

            if (effect.isMainEffect)
            {
                switch (effect.mySkillData.effectKind)
                {
                    case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE_AND_SCORE_DOWN:
                        Stage.UI.EmitJudgeAndScoreDownEffect(false);
                        break;
                    case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_NARROW_AND_SCORE_UP:
                        Stage.UI.EmitJudgeAndScoreUpEffect(false);
                        break;
                }
            }
        }

        /// <summary>
        /// Fades the perfect-lane highlight near the end of a skill: when 3 or fewer uses or
        /// seconds are left, or, for fever-bound skills, from 144000 time units before the fever
        /// ends.
        /// </summary>
        public void CheckTargetMarkerFade(int time, EffectData effect)
        {
            bool activateFade = false;
            switch (effect.finishType)
            {
                case MstSkillData.FINISH_TYPE.EXEC_COUNT:
                    activateFade = effect.restExecValue <= 3;
                    break;
                case MstSkillData.FINISH_TYPE.SECONDS:
                    activateFade = effect.restExecValue <= 3;
                    break;
                case MstSkillData.FINISH_TYPE.FEVER_EVENT:
                    activateFade = (_eventList.feverEnd - 144000) <= time;
                    break;
            }

            switch (effect.effectType)
            {
                case MstSkillData.EFFECT_TYPE.ONE_LINE_PERFECT:
                    Stage.UI.FadeOneLinePerfect(this._markerManager.supportTapLine, activateFade);
                    break;
                case MstSkillData.EFFECT_TYPE.ALL_LINE_PERFECT:
                    for (int i = 0; i < Conf.TimeLineSub.Length; i++)
                    {
                        Stage.UI.FadeOneLinePerfect(i, activateFade);
                    }
                    break;
            }
        }

        #endregion

        #region gimic

        public void UpdateAppearance(int time)
        {
            // Per-frame display update, separate from judging. It does nothing without a context.
            if (null == c) return;

            isTimelineFever = _eventList.IsInFever(time);
            if (isTimelineFever != wasTimelineFever)
            {
                // Fever counts only if the tension level is at least 2 when the section starts.
                // For example, level 1 at the start means no fever for that whole section, even if
                // the level rises later.
                _isInFever = isTimelineFever && !(gimicLevel < 2);
                wasTimelineFever = isTimelineFever;
            }

            _markerManager.UpdateOnlineMarkers(time);
            Stage.UpdateFlickBullet(time);
            Stage.UpdateTimeLineSub(time, gimicLevel);

            if (Conf.isTuningMode == false)
            {
                Stage.UI.UpdateScoreCounter(c.Score);
                Stage.UI.UpdateOverlayComboCounter(c.ComboCount);
            }

            if (OtoGameRunner.Instance.State == OtoGameRunner.Instance.StatePlaying)
            {
                Stage.UI.UpdateBeatAnimators(time);
            }

            Stage.UI.UpdateProceedSlider(time);

            Stage.UI.UpdateTapEffects();

            Stage.UpdateTensionGimic(gimicLevel);

            Stage.UI.EmitJudmentPow(_markerManager.nowTargetSize);
            if (Stage.IsLive)
            {
                Stage.UI.UpdateTensionGauge(_tensionGauge.Value, _tensionGauge.MaxValue, _tensionGauge.Ratio, true);
            }

            Stage.UI.UpdateScreen();


            Stage.UpdateTensionGimic();

            // Tuning stages skip this step, so their display totals are not shown or reset here.
            if (Conf.StageType != OtoStageConf.STAGE_TYPE.TUNING)
            {
                if (0 < dispIncrementScore)
                {
                    Stage.DisplayAddScore(IsInFever(), dispIncrementScore, this.dispAddBroochScore);
                }

                if (isUpdateGauge)
                {
                    if (Conf.isTuningMode == false)
                    {
                        if (Conf.eventGauge == null)
                        {
                            Stage.UI.otoGredeGauge.UpdateGradeGauge(c.Score);
                        }
                    }
                }

                this.dispIncrementScore = 0;
                this.dispAddBroochScore = 0;
                isUpdateGauge = false;
            }

            // The fever start animation plays only on a change of fever state, compared with the
            // previous frame.
            if (_wasInFever != _isInFever)
            {
                Stage.UI.PlayFeverStartAnimator(_isInFever, IsBestFever(), false);
                Stage.UI.SetFefverScoreSubLight(_isInFever);
            }

            // フィーバーストップ演出
            bool isFeverStopTime = _eventList.IsFeverStopTime(time);
            if (_wasFeverEnd != isFeverStopTime)
            {
                Stage.UI.StopFeverMovie();
                _wasFeverEnd = isFeverStopTime;
            }

            if (_eventList.IsFinished)
            {
                Stage.UI.SetFefverScoreSubLight(false);
                Stage.HitScoreEndSkillEffect();
            }

            // Saved after the comparison above, so the next frame can detect a change.
            _wasInFever = _isInFever;

            PlayLongMarkerSound(this.IsPerformingLongMarker);

            // 小節番号を表示
            if (time >= this.nextRytmTime && this.Stage.UI.rythmLabel != null)
            {
                this.nextRytmTime += (int)beatClock.Tempo.SamplesPerBeat * 4;
                this.nowRythm++;
                this.Stage.UI.rythmLabel.text = "" + this.nowRythm;
            }
        }
        #endregion

    #region init
        // テンションゲージ計算
        protected OtoTensionGauge _createTensionGauge()
        {
            float vitalRate = 1f;
            float numNote = _eventList.NumEssentialNotes;

            // The gauge capacity is the floor of the essential note count. For example, 512 notes
            // give 512.
            float numMaxTapTimes = numNote * vitalRate;
            numMaxTapTimes = (float)Math.Floor(numMaxTapTimes);

            OtoTensionGauge gauge = new OtoTensionGauge(numMaxTapTimes);
            gauge.Reset();

            return gauge;
        }

        protected OtoSkillGauge _createSkillGauge()
        {
            var Gauge_MAX = 100;
            OtoSkillGauge gauge = new OtoSkillGauge(Gauge_MAX);
            gauge.Reset();
            return gauge;
        }

        /// <summary>
        /// Each call gives a separate player object filled by CopyData from Conf.CharPlayer and
        /// named "Player".
        /// </summary>
        protected OtoChar _createPlayer()
        {
            OtoChar player = ScriptableObject.CreateInstance<OtoChar>();
            player.CopyData(Conf.CharPlayer);
            player.name = "Player";
            return player;
        }

        #endregion

        #region private method Initializeに継続

        protected void _initializeGauges(OtoChar player)
        {
            // Live stages get a normal stage state that clears the old state's play objects. Other
            // stages get a plain base stage.
            if (Stage.IsLive)
            {
                _initializeLiveStageGauge(player);
            }
            else
            {
                StageState = new OtoGameBaseStage(player);
            }
        }


        /// <summary>
        /// The old state's play objects are destroyed before the new state replaces it.
        /// </summary>
        protected void _initializeLiveStageGauge(OtoChar player)
        {
            if (StageState != null)
            {
                StageState.DestroyPlayObjects();
                StageState = null;
            }
            StageState = new OtoGameNormalStage(this, player, Conf.stageSoul, Conf.StageAttribute);
        }

        protected void _initializeStageParamater()
        {
            StageAttrib = Conf.StageAttribute;
            StageSoul = Conf.stageSoul;
            StageSoulReciprocal = 1f / StageSoul;
            setLineColor(StageAttrib);
        }

        /// <summary>
        /// コントローラーの属性に合わせる
        /// </summary>
        /// <param name="charaSoul"></param>
        /// <returns></returns>
        private float makeSoulFactor(float charaSoul)
        {
            // A ratio above 1.2 grows at a tenth of the rate. For example, soul 15000 against
            // stage soul 10000 gives 1.5, which becomes 1.2 + 0.03 = 1.23.
            float soulRatio = charaSoul * StageSoulReciprocal;

            // 適性値1.2以上で緩やかに増加
            if (soulRatio > 1.2f)
            {
                soulRatio = 1.2f + (soulRatio - 1.2f) / 10f;
            }

            return soulRatio;
        }

        /// <summary>
        /// lineの色を設定する
        /// </summary>
        /// <param name="Attrib"></param>
        private void setLineColor(OtoAttribute Attrib)
        {
            switch (Attrib.attribute)
            {
                case OtoAttribute.ATTRIB.RED:
                    SBR_Main.Instance.TimelineColorKey0 = Color.red;
                    break;
                case OtoAttribute.ATTRIB.BLUE:
                    SBR_Main.Instance.TimelineColorKey0 = Color.blue;
                    break;
                case OtoAttribute.ATTRIB.GREEN:
                    SBR_Main.Instance.TimelineColorKey0 = Color.grey;
                    break;
                default:
                    SBR_Main.Instance.TimelineColorKey0 = Color.white;
                    break;
            }
            SBR_Main.Instance.TimelineColorKey0 = Color.gray;
        }

        #endregion










        public OtoAttribute.ATTRIB GetNowAttribute()
        {

            // Returns NONE until a marker manager exists.
            if (null != _markerManager)
            {
                return _markerManager.nowAttribute;
            }
            else
            {
                return OtoAttribute.ATTRIB.NONE;
            }
        }

        #region itembox

        /// <summary>
        /// アイテムボックスの初期化
        /// </summary>
        protected void _initializeItemBoxes()
        {

        }

        /// <summary>
        /// アイテムボックスの状態更新
        /// </summary>
        protected void _updateItemBoxState()
        {

        }

        #endregion

        #region 演奏シーケンス

        public void PlayLongMarkerAwakeSound()
        {
            // The long-note start sound plays at 85% of tap volume.
            _gameSe.PlaySe(OtoGameSe.SE_TYPE.LONG_START, Conf.TapVolume * 0.85f);
        }

        public void PlayLongMarkerSound(bool playFlg)
        {
            // Plays only in the playing state. Volume comes from PerformingLongMarkerVolume, which
            // UpdateGameState sets back to zero every frame.
            if (OtoGameRunner.Instance.State == OtoGameRunner.Instance.StatePlaying)
            {
                _gameSe.PlayLongMarkerSound(playFlg, Conf.TapVolume * this.PerformingLongMarkerVolume);
            }
            else
            {
                _gameSe.PlayLongMarkerSound(false, 0f);
            }
        }

        public void PlaySkillFireSe()
        {
            _gameSe.PlaySe(OtoGameSe.SE_TYPE.SKILL_FIRE, Conf.SkillSeVolume);
        }

        public void PlayFlickFlashSound(OtoJudge.QUALITY quality)
        {
            // The default quality value plays no flick sound.
            if (quality == default(OtoJudge.QUALITY))
            {
                return;
            }

            _gameSe.PlaySe(OtoGameSe.SE_TYPE.FLICK, Conf.TapVolume);
        }

        public void PlayMarkerSound(OtoJudge.QUALITY quality, OtoInput.TYPE inputType)
        {
            // The tap sound plays only while isTapSeCalled is false. TapEnd clears that flag.
            if (!isTapSeCalled)
            {
                _gameSe.PlayTapSe(quality, Conf.TapVolume);
            }
        }

        public void TapEnd()
        {
            isTapSeCalled = false;
        }

        public void PauseGame(bool pause)
        {
            // Pausing affects only the long-note hold sound source, and does nothing when there is
            // none.
            var lmsrc = this.Stage.SourceLongMarkerHolding;
            if (lmsrc != null)
            {
                if (pause)
                {
                    lmsrc.Pause();
                }
                else
                {
                    lmsrc.UnPause();
                }
            }
        }
        #endregion

        #region コメント処理
        /// <summary>
		/// Checks the tap skill
		/// </summary>
		/// <returns>The tap skill.</returns>
        /// <param name="comboCnt">Combo count.</param>
        /// <param name="now">現在の時刻</param>
        public OtoJudge.QUALITY CheckTapSkill(OtoJudge.QUALITY quality, int comboCnt, int now)
        {
            // Passes the judgement to the skill manager, which can return a changed quality.
            return this._skillManager.CheckTapSkill(quality, comboCnt, now);
        }

        #endregion

        protected void _createTimeline(OtoTimeline _timeLine, OtoTimelineConf _lineConf, float width, Transform anchor)
        {
            // The expanded shape is built from Shape only once, when it has no curves yet, and is
            // then kept on the lane config.
            if (_lineConf.ExpandedShape.curves == null)
            {
                _lineConf.ExpandedShape = OtoJsonContainer.ExtractTimelineShape(_lineConf.Shape);
            }

            bool isInverse = false;

            OtoVectorPath.OtoMorphingCurve _curve = OtoTimelineShape.MorphingTimeline(_lineConf, Conf.TimelineColor, isInverse);
            _timeLine.CreateInitial(anchor, _lineConf, width);

            _timeLine.CreateTimeLine(_curve, 50);
            _timeLine.Debug();
            // Lanes start hidden. Run makes them active.
            _timeLine._gameObject.SetActive(false);
        }

    }
