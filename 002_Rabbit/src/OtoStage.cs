/*
 * Builds, drives and tears down the play stage as a lazily created singleton. Initialize clones
 * the stage set, UI set, background and character layout under the 2D UI root, then starts
 * coroutines that prewarm pools of judge banners and hit particles; the flick bullet pool is
 * warmed at once. During play, callers feed judgements, beats, tension levels and timeline times
 * into it, and it forwards them to the UI, the tension gimmick found on the cloned background, the
 * target markers and the pools. Pooled effects go back through callbacks that put them into the
 * pool they came from. Destroy releases pools, markers, layout, background, UI, stage set and
 * audio, then clears the singleton so the next Instance access creates a fresh stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Security.Cryptography;
using System.Xml.Serialization;

using DG.Tweening;

using AnimationOrTween;

using UnityEngine;
using Vectrosity;

using OtoUtil;


/// <summary>
/// Holds one stage's scene objects, effect pools and sound clips; the private constructor leaves
/// Instance as the only way to obtain one.
/// </summary>
public class OtoStage
{
    #region == original member ==

    //
    // transform

    /// <summary>
    /// UIのセットのトランスフォームを取得
    /// </summary>
    public Transform UIRoot { get; protected set; }

    /// <summary>
    /// ステージセットに存在するアンカーの集合であるOtoStageAnchorsコンポーネントの取得
    /// </summary>
    public OtoStageAnchors Anchors { get; protected set; }

    /// <summary>
    /// UIセットのUIを管理しているインスタンスを取得
    /// </summary>
    public OtoStageUI UI { get; protected set; }

    /// <summary>
    /// トレーニングステージかどうか
    /// </summary>
    public bool IsTraining
    {
        get
        {
            // Reads Conf, so each check also runs the default-filling done in the Conf getter.
            return Conf.StageType == OtoStageConf.STAGE_TYPE.TRAINING;
        }
    }

    /// <summary>
    /// ライブステージかどうか
    /// </summary>
    public bool IsLive
    {
        get
        {
            return Conf.StageType == OtoStageConf.STAGE_TYPE.LIVE;
        }
    }

    /// <summary>
    /// EditorからTuningModeを認識するためのプロパティ
    /// </summary>
    public bool IsTuningMode
    {
        get
        {
            return Conf.isTuningMode;
        }
    }

    /// <summary>
    /// ステージのプリミティブなパーツ
    /// </summary>
    protected GameObject _uiSet;    // UIセットのポインタ
    protected GameObject _background; // 背景のポインタ

    // ステージセットのポインタ
    public GameObject StageSet { get; protected set; }
    public GameObject SubStageSet { get; protected set; }
    public Animator subStageSetAnimator{ get; protected set; }
    public OtoColorAttributeItems subStageColorItems{ get; protected set; }

    /// <summary>
    /// リソースキャッシュ
    /// </summary>
    protected OtoTensionGimic     _tensionGimic;
    /// <summary>
    /// Five pools once built: indices 0–3 hold the normal hit particles for levels 1–4 and index 4
    /// the perfect slide particle; assigned by a coroutine started in _initializeParticleSystems.
    /// </summary>
    public OtoComponentPool<OtoLeveledParticleDeleater>[] _hitParticlePools;
    private const int normalGreatHitNum = 3;
    private const int slideHitNum = 4;
    /// <summary>
    /// Index 0 is the left syncro particle pool, index 1 the right one.
    /// </summary>
    public OtoComponentPool<OtoLeveledParticleDeleater>[] _syncroParticle;
    /// <summary>
    /// Holds a single pool, used for every finishing tap.
    /// </summary>
    public OtoComponentPool<OtoLeveledParticleDeleater>[] _finishParticlePools;
    public OtoComponentPool<OtoLeveledParticleDeleater>[] _criticalHitParticlePools;
    public OtoComponentPool<OtoLeveledParticleDeleater>[] _criticalDamageParticlePools;
    public const int FLICK_POOL_UPPER = 0;
    public const int FLICK_POOL_DOWNER = 1;
    public OtoComponentPool<OtoFlickBullet> _flickObjectPool;
    public OtoDispScoreText _ScoreText;
    /// <summary>
    /// Four pools indexed by the Judge2Level value: 0 miss, 1 bad, 2 good, 3 great.
    /// </summary>
    protected OtoComponentPool<OtoBannerDeleater>[] _rewardBannerPools;
    /// <summary>
    /// Two pools for perfect slides: 0 at good level, 1 at great level.
    /// </summary>
    protected OtoComponentPool<OtoBannerDeleater>[] _slideRewardBannerPools;
    private OtoComponentPool<OtoSkillIcon> judgeUpSkillIconPool;

    /// <summary>
    /// ターゲットマーカと２つのラインのポインタ
    /// </summary>
    public OtoTargetMarker    TargetMarker { get { return TargetMarkerSub[0]; } }
    /// <summary>
    /// One marker per TimelineSub anchor, in anchor order; TargetMarker returns entry 0.
    /// </summary>
    public List<OtoTargetMarker> TargetMarkerSub{ get; protected set; }

    /// <summary>
    /// ステージ生成時のキャラクターのアニメーションの参照
    /// </summary>
    public OtoCharLayout        CharLayout { get; protected set; }

    //
    // audio
    public UnityEngine.AudioClip SeTapFever       { get; protected set; }
    public UnityEngine.AudioClip SeTapGreat       { get; protected set; }
    public UnityEngine.AudioClip SeTapGood        { get; protected set; }
    public UnityEngine.AudioClip SeTapBad         { get; protected set; }
    public UnityEngine.AudioClip SeTapFinish      { get; protected set; }
    public UnityEngine.AudioClip SeMissed         { get; protected set; }
    public UnityEngine.AudioClip SeSlideJoint     { get; protected set; }
    public UnityEngine.AudioClip SeFlickFlash     { get; protected set; }
    public UnityEngine.AudioClip SeSkillFire      { get; protected set; }
    public UnityEngine.AudioClip SeLongMarkerStart { get; protected set; }
    public UnityEngine.AudioClip[] SeLongMarkerHolding { get; protected set; }

    public UnityEngine.AudioSource SourceLongMarkerHolding { get; protected set; }

    //
    // auxiliary fields

    /// <summary>
    /// 演出の都合上使われる一時的な各種フィールド
    /// </summary>
    private int preHitedTime = 0;

    //
    // effects

    private OtoComponentPool<OtoBannerDeleater> activateRewardPool;
    /// <summary>
    /// Judge2Level values of GOOD and GREAT, used to send perfect-slide banners to the slide pools.
    /// </summary>
    protected readonly int _bannerIndexGood  = 2;
    protected readonly int _bannerIndexGreat = 3;

    /// <summary>
    /// Z rotation in degrees per line number 0–3; other line numbers get no rotation.
    /// </summary>
    protected float[] _bannersLineAngle = new float[]{ -35.0f, -25.0f, 25.0f, 35.0f}; // ちょっと左右に振る演出
    #endregion

    #region == new field ==
    //======================================================================
    // 新規フィールドここから
    //======================================================================
    private static readonly Dictionary<OtoJudge.QUALITY, int> dictJudgeLevel = new Dictionary<OtoJudge.QUALITY, int>(new OtoJudge.QualityCompare()){
            { OtoJudge.QUALITY.GREAT          , 3},
            { OtoJudge.QUALITY.GOOD           , 2},
            { OtoJudge.QUALITY.BAD            , 1},
            { OtoJudge.QUALITY.MISS           , 0},
            { OtoJudge.QUALITY.IGNORED        ,-1},
            { OtoJudge.QUALITY.OUT_OF_RANGE   , 0},
            { OtoJudge.QUALITY.FLICK_PRESS    , 0},
        };

    #endregion

    #region == singleton ==
    //
    // singelton instance

    private static OtoStage _instance;

    /// <summary>
    /// Private so that Instance is the only way a stage is created.
    /// </summary>
    private OtoStage()
    {
    }

    /// <summary>
    /// サンプリング周期の取得(1/44100)。
    /// </summary>
    public int AudioSamplingFrequency { get; protected set; }

    /// <summary>
    ///  サンプリング周期(1/44100)の逆数の取得。
    /// </summary>
    public double InvAudioSamplingFrequency { get; protected set; }

    /// <summary>
    /// ステージ構成情報の取得
    /// </summary>
    public OtoStageConf Conf
    {
        get
        {
            // Every access re-reads the launcher's current StageConf and fills gaps in place: a
            // player with attribute NONE gets souls 50, 50, 50, and a missing StageAttribute is
            // replaced by a new one with stageSoul set to 10. These writes go into the shared conf
            // object, so they persist after the first access.
            OtoStageConf conf = OtoGameLauncher.Instance.StageConf;

            ///////////////// サンプル デバッグ用の能力をテスト用に挿入
            if (conf.CharPlayer.attribute == OtoAttribute.ATTRIB.NONE)
            {
                conf.CharPlayer.SetSouls(50, 50, 50);
            }

            if (conf.StageAttribute == null)
            {
                conf.StageAttribute = new OtoAttribute();
                conf.stageSoul = 10;
            }

            return conf;
        }
    }

    /// <summary>
    /// シングルトンインスタンスの取得
    /// </summary>
    public static OtoStage Instance
    {
        get
        {
            // Created on first access; Destroy resets _instance to null, so the next access builds
            // a new stage whose fields all start empty.
            if (_instance == null)
            {
                _instance = new OtoStage();
            }
            return _instance;
        }
    }

    #endregion == singleton ==

    /// <summary>
    /// リソースの破棄メソッド。
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static GameObject DestroyGameObject(GameObject obj)
    {
        // Unity's bool test on an Object is false for null and for an already destroyed object, so
        // a repeated call on the same reference does nothing further.
        if ( obj )
        {
            // Deactivating first hides the object at once, because Object.Destroy only takes
            // effect later.
            obj.SetActive(false);
            UnityEngine.Object.Destroy(obj); // 破棄は次フレーム
        }
        return null; // つまりこれでポインタを消す
    }

    /// <summary>
    /// GameObject以下のコンポーネント取得
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public static T GetUIComponent<T>(GameObject go) where T : Component
    {
        T com;
        // Checks the object and then its children, returning the first match or null.
        com = go.GetComponentInChildren<T>();
        return com;
    }

    /// <summary>
    /// Clones a prefab under parent, optionally renaming and activating it.
    /// </summary>
    public static GameObject CloneUI(GameObject prefab, Transform parent, bool activate = false, string name = null)
    {
        GameObject go = prefab.CloneAs();

        if (name != null)
        {
            go.name = name;
        }

        go.transform.parent = parent;
        // Assigning transform.parent keeps the world transform, so the prefab's local scale and
        // position are copied afterwards to place the clone relative to its new parent the way the
        // prefab sits.
        go.transform.localScale = prefab.transform.localScale;
        go.transform.localPosition = prefab.transform.localPosition;
        if (activate)
        {
            go.SetActive(true);
        }

        return go;
    }

    /// <summary>
    /// Returns the first T found on the clone or its children, not the clone itself; callers reach
    /// the clone through the component's gameObject.
    /// </summary>
    public static T CloneUIAs<T>(GameObject prefab, Transform parent, bool activate = false, string name = null) where T : Component
    {
        GameObject go = CloneUI(prefab, parent, activate, name);
        return GetUIComponent<T>(go);
    }

    /// <summary>
    /// プレハブからUIのクローンの作成
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="prefab"></param>
    /// <param name="parent"></param>
    /// <param name="activate"></param>
    /// <returns></returns>
    public static T CloneUIAs<T>(T prefab, Transform parent, bool activate = false, string name = null) where T : Component
    {
        GameObject go = CloneUI(prefab.gameObject, parent, activate, name);
        return GetUIComponent<T>(go);
    }

    /// <summary>
    /// キャラクターのアニメーションクローン生成
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="parent"></param>
    /// <param name="activate"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static GameObject CloneCharAnimation(GameObject prefab, Transform parent, bool activate = false, string name = null)
    {
        GameObject go = null;

        // A null or destroyed prefab yields null instead of a clone.
        if (prefab)
        {
            go = CloneUI(prefab, parent, activate, name);
        }

        return go;
    }

    /// <summary>
    /// キャラクターのアニメーションクローン解放
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static GameObject DestroyCharAnimation(GameObject obj)
    {
        return DestroyGameObject(obj);
    }

    protected static UnityEngine.AudioSource _createAudioSource(string name, UnityEngine.AudioClip clip)
    {
        return OtoAudioUtil.CreateAudioSource(name, clip);
    }

    protected static UnityEngine.AudioSource _destroyAudioSource(UnityEngine.AudioSource audio)
    {
        return OtoAudioUtil.DestroyAudioSource(audio);
    }

    /// <summary>
    /// 効果音オーディオソースの初期化
    /// </summary>
    protected void _initializeAudioSources()
    {
        // The blank clip lasts one second: its length in samples equals the sample rate, e.g.
        // 44100 samples at 44100 Hz, in one channel.
        int sampleRate       = AudioSamplingFrequency;
        int len              = AudioSamplingFrequency;
        const int nchannels  = 1;
        OtoAudioUtil.CreateDefaultBlankAudioClip("Blank AudioClip", sampleRate, len, nchannels);

        SeTapFever     = Conf.SeTapFever;
        SeTapGreat     = Conf.SeTapGreat;
        SeTapGood      = Conf.SeTapGood;
        SeMissed       = Conf.SeMissed;
        SeTapBad       = Conf.SeTapBad; 
        SeTapFinish    = Conf.SeTapFinish;
        SeSlideJoint   = Conf.SeSlideJoint;
        SeFlickFlash   = Conf.SeFlickFlash;
        SeSkillFire    = Conf.SeSkillFire;

        // Conf.SeLongMarkerHolding needs at least one clip; the first seeds the holding source,
        // while the whole array stays reachable through SeLongMarkerHolding.
        SourceLongMarkerHolding = _createAudioSource("Se Marker Holding", Conf.SeLongMarkerHolding[0]);
        SeLongMarkerHolding     = Conf.SeLongMarkerHolding;
        SeLongMarkerStart       = Conf.SeLongMarkerStart;
    }

    protected void _destroyAudioSources()
    {
        // The helper's return value is stored back, the same destroy-and-clear pattern used with
        // DestroyGameObject.
        SourceLongMarkerHolding = _destroyAudioSource(SourceLongMarkerHolding);

        OtoAudioUtil.DestroyDefaultBlankAudioClip();
    }

    /// <summary>
    /// UIアンカーの探索
    /// </summary>
    /// <param name="anchorName"></param>
    /// <returns></returns>
    public Transform LocateAnchor(string anchorName)
    {
        // GameObject.Find looks only at active objects; when nothing matches, the games 2D root
        // from Anchors is returned instead.
        var anchor = GameObject.Find(anchorName);
        return !anchor ? this.Anchors.GamesRoot2D : anchor.transform;
    }

    // =========================================================================
    // 新規作成メソッドここから
    // =========================================================================
    /// <summary>
    /// UIセットの生成
    /// </summary>
    protected void _initializeUISet()
    {
        var parent = this.UIRoot;
        // Needs UIRoot located first; the clone is activated before OtoStageUI.Initialize runs on
        // it.
        _uiSet     = CloneUI(this.Conf.UISet, parent, true);
        this.UI    = _uiSet.GetComponent<OtoStageUI>();

        UI.Initialize();
    }

    /// <summary>
    /// UIセットの破棄
    /// </summary>
    protected void _destroyUISet()
    {
        // The UI's own teardown runs while its objects still exist, before the set is destroyed.
        this.UI.Destroy();
        this.UI = null;
        _uiSet = DestroyGameObject(_uiSet);
    }

    /// <summary>
    /// ステージセットの生成
    /// </summary>
    protected void _initializeStageSet()
    {
        var parent = this.UIRoot;
        // Anchors comes from this clone, and the character layout, reward banner pools and target
        // markers read it later, so this step comes first in Initialize.
        this.StageSet = CloneUI(this.Conf.StageSet, parent, true);
        this.Anchors  = StageSet.GetComponent<OtoStageAnchors>();
        // The sub stage set is optional; without it the sub animator and color items stay null,
        // and the methods that use them check for null first.
        if(Conf.SubStageSet != null)
        {
            this.SubStageSet = CloneUI(this.Conf.SubStageSet, parent, true);
            this.subStageColorItems = SubStageSet.GetComponent<OtoColorAttributeItems>();
            this.subStageSetAnimator = SubStageSet.GetComponent<Animator>();
        }
    }

    /// <summary>
    /// ステージセットの破棄
    /// </summary>
    protected void _destroyStageSet()
    {
        this.StageSet    = DestroyGameObject(this.StageSet);
        // DestroyGameObject accepts a null SubStageSet, so stages without one tear down the same
        // way.
        this.SubStageSet = DestroyGameObject(this.SubStageSet);
    }

    /// <summary>
    /// ２D背景の初期化
    /// </summary>
    protected void _initialize2DBackground()
    {
        // Both backgrounds are looked up by name among active scene objects; the boss one is
        // discarded and the normal one becomes _background.
        var normal = GameObject.Find("2D Normal Stage Background for 20130419 UITexture");
        var boss   = GameObject.Find("2D Boss Stage Background for 20130419 UITexture");

        _background = normal;
        boss        = DestroyGameObject(boss);

        // 演出なしの場合は演出出力オブジェクトはすべて削除する
        if (!Conf.EnableStageSet)
        {
            // With stage effects disabled, the normal background is destroyed as well and
            // _background stays null.
            _background = null;
            normal      = DestroyGameObject(normal);
        }
    }

    /// <summary>
    /// ２D背景の破棄
    /// </summary>
    protected void _destroy2DBackground()
    {
        // Only clears references; the gimmick sits on the layout background, which
        // _destroyCharAnimations destroys earlier in Destroy.
        _background    = null;
        _tensionGimic = null;
    }

    /// <summary>
    /// 緊張感演出の初期化
    /// </summary>
    protected void _initTensionGimic()
    {
        // _tensionGimic is set only when the cloned layout background carries an OtoTensionGimic,
        // so this must follow _initializeCharAnimations; every gimmick call in the class is
        // guarded the same way.
        if (_tensionGimic != null)
        {
            _tensionGimic.InitGimic(Conf);
        }
    }

    /// <summary>
    /// 緊張感演出のスタート
    /// </summary>
    public void StartTensionGimic0()
    {
        if (_tensionGimic != null)
        {
            _tensionGimic.ApearItems0();
        }
    }

    public void StartTensionGimic1()
    {
        if (_tensionGimic != null)
        {
            _tensionGimic.ApearItems1();
        }
    }

    public void StartTensionGimic2()
    {
        if (_tensionGimic != null)
        {
            _tensionGimic.ApearItems2();
        }
        if (subStageSetAnimator != null)
        {
            // Besides the third gimmick stage, switches the sub stage animator's isActive flag on;
            // EndGame switches it back off.
            subStageSetAnimator.SetBool("isActive", true);
        }
    }

    /// <summary>
    /// 緊張度演出の更新（gimicLevel0-5の6段階）
    /// </summary>
    /// <param name="gimicLevel"></param>
    public void UpdateTensionGimic(int gimicLevel)
    {
        if (_tensionGimic != null)
        {
            bool isMaxLevel = (gimicLevel == 5);                // 緊張感マックス
            // Levels 0–4 pass through; level 5 is shown with level-4 visuals plus the max flag,
            // e.g. 5 becomes (4, true) and 3 becomes (3, false).
            int level = isMaxLevel ? 4: gimicLevel;             // 演出は5レベル
            OtoGame game = OtoGameRunner.Instance.Game;         
            // True only while the game is in fever and the game's conf enables movie playback.
            bool isPlayMovie = (game.IsInFever() && game.Conf.isPlayMovie); // フィーバー中演出再生中
            _tensionGimic.UpdateApearance(level, isMaxLevel, isPlayMovie);
        }
    }

    /// <summary>
    /// 緊張感演出の更新
    /// </summary>
    public void BeatTempoGimic(int nowBeatCount, int nexePeriodBeatCount=0)
    {
        // The UI gets every beat even when there is no gimmick; UI is not checked, so the UI set
        // must exist.
        UI.PerformBeat(nowBeatCount, nexePeriodBeatCount);
        if (_tensionGimic != null)
        {
            _tensionGimic.PerformBeat();
        }
    }

    /// <summary>
    /// 緊張感演出の終了
    /// </summary>
    public void EndTensionGimic()
    {
        if (_tensionGimic != null)
        {
            _tensionGimic.EndGame();
        }
    }

    /// <summary>
    /// アトリビュート変化
    /// </summary>
    public void ChangeAttribute(OtoAttribute.ATTRIB attribute)
    {
        if (_tensionGimic != null)
        {
            _tensionGimic.ChangeAttribute(attribute);
        }
        if (subStageColorItems != null)
        {
            subStageColorItems.ChangeAttribute(attribute);
        }
        // The UI update runs in every case, unlike the two guarded calls above.
        UI.ChangeAttribute(attribute);
    }

    /// <summary>
    /// ボルテージスキルの発動演出
    /// </summary>
    public void PerformeVoltageSkill(OtoAttribute.ATTRIB attribute)
    {
        if (_tensionGimic != null)
        {
            _tensionGimic.PerformeVoltageSkill(attribute);
        }
    }

    /// <summary>
    /// ボルテージスキルの発動終演出
    /// </summary>
    public void ResetVoltageSkill(OtoAttribute.ATTRIB attribute)
    {
        if (_tensionGimic != null)
        {
            _tensionGimic.ResetVoltageSkill(attribute);
        }
    }

    /// <summary>
    /// パーフェクトヒット毎の演出。
    /// </summary>
    public void HitPerfect(int time)
    {
        // Several perfect hits reported with the same time reach the gimmick once: calls at 1200
        // and 1200 forward one hit, a later call at 1250 another. Because preHitedTime starts at
        // 0, a first hit at time 0 is not forwarded.
        if (time != this.preHitedTime)
        {
            this.preHitedTime = time;
            if(_tensionGimic!=null){
                _tensionGimic.HitPerfect();
            }
        }
    }

    // ========================================================================
    /// <summary>
    /// ターゲットマーカの初期化.
    /// </summary>
    public void InitializeTargetMarker(OtoTimeline[] timelines)
    {
        // Builds a new list on each call; the loop count comes from the anchors, so timelines,
        // Conf.TimeLineSub and Conf.TargetMarkers need at least that many entries.
        TargetMarkerSub = new List<OtoTargetMarker>();
        for(int i=0; i<Instance.Anchors.TimelineSub.Length; i++){
            if(MusicOptionData.isUseEditTimeLine){
                // In edit-timeline mode each anchor's local x and y are replaced by the configured
                // position while z is kept, before the marker is cloned under it.
                Vector3 assignPos = Anchors.TimelineSub[i].localPosition;
                assignPos.x = Conf.TimeLineSub[i].postionInfo.x;
                assignPos.y = Conf.TimeLineSub[i].postionInfo.y;
                Anchors.TimelineSub[i].localPosition = assignPos;
            }
            TargetMarkerSub.Add(_initializeTargetMarker(i, timelines[i], Conf.TargetMarkers[i], Instance.Anchors.TimelineSub[i]));
            // Tap sprites are optional per line; a line past the UI's list or with a null sprite
            // keeps the marker's own sprite.
            if(UI.TapSprites.Count>i && UI.TapSprites[i]!=null){
                TargetMarkerSub[i].ButtonSprite = UI.TapSprites[i];
            }
        }
        // The input port is told the line count, which matches the number of markers created.
        OtoInputPort.Instance.InitLineTypes(Instance.Anchors.TimelineSub.Length);
    }

    protected OtoTargetMarker _initializeTargetMarker(int linenumber, OtoTimeline timeline, GameObject targetObject, Transform parent)
    {
        bool instantiate      = false;
        // Cloned without activation, initialized with its line number and timeline, then set
        // inactive, so it ends inactive whatever the prefab's own active state was.
        OtoTargetMarker mksub = CloneUIAs<OtoTargetMarker>(targetObject, parent, instantiate);

        GameObject mksubgo    = mksub.gameObject;
        mksub.Initialize(linenumber, timeline);
        mksubgo.SetActive(false);

        return mksub;
    }

    protected void _destroyTargetMarker()
    {
        if (this.TargetMarkerSub != null)
        {
            // Entries are destroyed and set to null but stay in the list, so Count is unchanged
            // afterwards.
            for (int i = 0; i < TargetMarkerSub.Count; i++)
            {
                DestroyGameObject(TargetMarkerSub[i].gameObject);
                TargetMarkerSub[i] = null;
            }
        }
    }

    #region == Game's Effects ==

    public void ActivateTargetMarkerOnOutrangeTap()
    {
    }

    /// <summary>
    /// 各種演出の決定
    /// </summary>
    /// <param name="banner"></param>
    protected void _activateBanner(GameObject banner)
    {
        if (banner)
        {
            banner.SetActive(true);

            var otoKicker = banner.GetComponent<OtoAnimationKicker>();
            if (otoKicker)
            {
                // A kicker with entries plays entry 0 from the clock's current position in
                // samples; a kicker with no entries is left as it is.
                if (otoKicker.Entries.Length > 0)
                {
                    int index     = 0;
                    int f = (int)OtoGameRunner.Instance.Clock.ElapsedSamples;

                    otoKicker.PlayFrom(index, f);
                    otoKicker.enabled = true;
                }
            }
            else
            {
                // Banners without a kicker rely on a legacy Animation component on the same
                // object.
                banner.GetComponent<Animation>().Play();
            }
        }
    }

    // 演出の終了

    protected void _deactivateBanner(GameObject banner)
    {
        if (banner)
        {
            // Mirrors _activateBanner: hides the banner, then stops and disables its kicker or
            // stops its legacy Animation.
            banner.SetActive(false);

            var otoKicker = banner.GetComponent<OtoAnimationKicker>();
            if (otoKicker)
            {
                otoKicker.StopAll();
                otoKicker.enabled = false;
            }
            else
            {
                banner.GetComponent<Animation>().Stop();
            }
        }
    }

    /// <summary>
    /// ゲーム開始時の演出の決定
    /// </summary>
    public void ActivateGameStartEffect()
    {
    }

    #endregion

    #region == Stage 2Ds ==

    protected void _initializeCharAnimations()
    {
        // Only the layout's background clone is made here, and the tension gimmick is taken from
        // it when present.
        CharLayout = MakeCharaLayOut();

        if (CharLayout.BackGround != null)
        {
            _tensionGimic = CharLayout.BackGround.GetComponent<OtoTensionGimic>();
        }
    }

    /// <summary>
    /// 緊張感演出の更新
    /// </summary>
    public void UpdateTensionGimic()
    {
        if (_tensionGimic != null)
        {
            _tensionGimic.UpdateTensionGimic();
        }
    }

    private OtoCharLayout MakeCharaLayOut()
    {
        var srcLayout = this.Conf.CharLayout;
        // A separate runtime layout is created, so nothing is written into the configured layout
        // asset; only BackGround is filled, cloned inactive under the BackGround anchor.
        var newLayout = ScriptableObject.CreateInstance<OtoCharLayout>();

        newLayout.BackGround    = CloneUI(srcLayout.BackGround,    Anchors.BackGround);

        return newLayout;
    }

    /// <summary>
    /// ステージでやっつけられるキャラのクラスへ格納する.
    /// </summary>
    /// <param name="obj"></param>
    private void AddToBandAttackers(GameObject obj)
    {
    }

    protected void _destroyCharAnimations()
    {
        // MakeCharaLayOut fills no band slots; DestroyGameObject skips null ones, and each slot
        // ends as null.
        CharLayout.BackGround    = DestroyGameObject (CharLayout.BackGround);

        CharLayout.Band5Left     = DestroyCharAnimation(CharLayout.Band5Left);
        CharLayout.Band5CenterLeft = DestroyCharAnimation(CharLayout.Band5CenterLeft);
        CharLayout.Band5Center   = DestroyCharAnimation(CharLayout.Band5Center);
        CharLayout.Band5CenterRight = DestroyCharAnimation(CharLayout.Band5CenterRight);
        CharLayout.Band5Right    = DestroyCharAnimation(CharLayout.Band5Right);

        // Destroys the runtime ScriptableObject created in MakeCharaLayOut.
        UnityEngine.Object.Destroy(CharLayout);
        CharLayout = null;
    }

    #endregion

    #region == Rewarding Banner ==

    public static int Judge2Level(OtoJudge.QUALITY quality)
    {
        int level = 0;
        // A quality missing from the table leaves level at 0; e.g. GREAT gives 3, BAD 1, IGNORED
        // -1, and MISS, OUT_OF_RANGE and FLICK_PRESS 0.
        dictJudgeLevel.TryGetValue(quality, out level);
        return level;
    }

    /// <summary>
    /// ユーザーのタッチ判定に従った演出の表示
    /// </summary>
    public void ActivateRewardBanner(OtoJudge.QUALITY quality, int lineNumber, Vector3 position, bool isSkillSupport,bool isPerfectSlide=false)
    {
        int index = Judge2Level(quality);
        // A negative level, as for IGNORED, shows no banner.
        if (index < 0)
        {
            return;
        }

        // Perfect slides use the slide pools only at good and great level: GOOD (2) maps to slide
        // pool 0 and GREAT (3) to slide pool 1. Any other level clears the slide flag and uses the
        // normal pool, so the return callback chosen below matches the family the banner came
        // from.
        if (isPerfectSlide){
            if(index == _bannerIndexGood){
                index = 0;
                this.activateRewardPool = _slideRewardBannerPools[index];
            } else if(index == _bannerIndexGreat){
                index = 1;
                this.activateRewardPool = _slideRewardBannerPools[index];
            }else{
                isPerfectSlide = false;
                if(index>=3){
                    index=3;
                }
                this.activateRewardPool = _rewardBannerPools[index];
            }
        }else{
            // Keeps the index within the four normal pools.
            if(index>=3){
                index=3;
            }
            this.activateRewardPool = _rewardBannerPools[index];
        }

        // Needs the pool-building coroutines from _initializeRewardBannerPools to have finished.
        OtoBannerDeleater rewardBanner = this.activateRewardPool.Get();
        Transform rewardBannerTrans    = rewardBanner.transform;

        // The banner is moved under the UI before its world position is set.
        OtoUIUtil.SetParent(rewardBannerTrans, this.UI.transform);
        rewardBannerTrans.position = position;
        float angle = 0f;
        if((Conf.TimeLineSub.Length>1) && _bannersLineAngle.Length>lineNumber ){
            angle = _bannersLineAngle[lineNumber];
        }
        rewardBannerTrans.localEulerAngles = Vector3.forward * angle;

        if (rewardBanner != null)
        {
            if (isPerfectSlide){
                rewardBanner.Emit(isSkillSupport, DeleatSlideRewardBanner);
            }else{
                rewardBanner.Emit(isSkillSupport, DeleatRewardBanner);
            }
            // Stores the index within the chosen pool family, e.g. 1 for a great slide banner.
            rewardBanner.bannerLevel = index;
        }
    }

    void DeleatRewardBanner(int level, OtoBannerDeleater banner)
    {
        // level indexes the normal pools, so it must be 0–3.
        var pool = _rewardBannerPools[level];
        banner.SetActivate(false);
        pool.Put(banner);
    }

    void DeleatSlideRewardBanner(int level, OtoBannerDeleater banner)
    {
        // level indexes the slide pools, so it must be 0 or 1.
        var pool = _slideRewardBannerPools[level];
        banner.SetActivate(false);
        pool.Put(banner);
    }

    #endregion

    #region == Flick Bullet ==
    public OtoFlickBullet ActivateFlickBullet(OtoJudge.QUALITY quality, Vector3 position)
    {
        // Takes a bullet, places it at the given world position and activates it; callers hand it
        // back through DeleteFlickBullet.
        var bullet = _flickObjectPool.Get();
        bullet.transform.position = position;
        bullet.SetActivate(true);
        return bullet;
    }

    public void UpdateFlickBullet(int time)
    {
        // Does nothing before _initializeParticleSystems creates the pool; null slots among in-use
        // objects are skipped.
        if (_flickObjectPool == null)
        {
            return;
        }
        for (int i = 0; i < _flickObjectPool.InUseObjects.Count; i++){
            var bullet = _flickObjectPool.InUseObjects[i];
            if(bullet!=null){
                bullet.UpdateApearance(time);
            }
        }
    }

    public void DeleteFlickBullet(OtoFlickBullet bullet)
    {
        bullet.SetActivate(false);
        _flickObjectPool.Put(bullet);
    }

    public Transform GetFlickPosition(int index, Transform[] positions)
    {
        // Falls back to the UI root when index is past the end of positions.
        if (positions.Length > index)
        {
            return positions[index];
        }
        return Instance.UIRoot;
    }
    #endregion

    #region == Banner and Effect Cache ==
    /// <summary>
    /// Builds one pool per prefab, seeded from an inactive prototype cloned under the matching
    /// parent, so parents needs at least as many entries as prefabs. A prefab without an
    /// OtoBannerDeleater leaves a null slot. Each pool is filled with numPrefill active banners
    /// under the UI for one frame, then all are deactivated and returned. The array reaches the
    /// caller through retAction after one more frame.
    /// </summary>
    private static IEnumerator CreateReardBannerPools(GameObject[] prefabs, Transform[] parents, int numPrefill, System.Action<OtoComponentPool<OtoBannerDeleater>[]> retAction)
    {
        OtoComponentPool<OtoBannerDeleater>[] pools = new OtoComponentPool<OtoBannerDeleater>[prefabs.Length];
        for (int i = 0; i < prefabs.Length; i++)
        {
            var prefab = prefabs[i];
            var parent = parents[i];

            var proto       = CloneUI(prefab, parent);
            var deleatre    = proto.GetComponent<OtoBannerDeleater>();
            
            if(deleatre==null){
                continue;
            }

            OtoComponentPool<OtoBannerDeleater> pool = new OtoComponentPool<OtoBannerDeleater>(deleatre, numPrefill);
            pool.isForceActiate = false;
            for (int j = 0; j < numPrefill; j++)
            {
                OtoBannerDeleater otoBe = pool.Get();
                otoBe.SetActivate(true);
                OtoUIUtil.SetParent(otoBe.transform, Instance.UI.transform);
            }
            // One frame passes with the banners active before they are put back.
            yield return null;
            for (int j = 0; j < pool.InUseObjects.Count; j++){
                OtoBannerDeleater otoBe = pool.InUseObjects[j];
                if(otoBe!=null){
                    otoBe.SetActivate(false);
                    pool.Put(otoBe);
                }
            }
            // The prototype itself stays inactive; only pooled copies are shown.
            deleatre.SetActivate(false);
            pools[i] = pool;
        }
        yield return null;
        retAction(pools);
    }

    protected void _initializeRewardBannerPools()
    {
        // UIセットからジャッジ演出のプールを作る
        var stage = Instance;
        var conf  = stage.Conf;

        // Prefab and anchor order sets the pool index Judge2Level produces: 0 miss, 1 bad, 2 good,
        // 3 great.
        var prefabs = new GameObject[]
        {
            conf.RewardBannerLv1Miss,
            conf.RewardBannerLv2Bad,
            conf.RewardBannerLv3Good,
            conf.RewardBannerLv4Great
        };
        var parents = new Transform[]
        {
            Anchors.RewardMiss,
            Anchors.RewardBad,
            Anchors.RewardGood,
            Anchors.RewardGreat
        };
        var numPrefill = 30;
        // The field is assigned in the callback when the coroutine ends, not when this method
        // returns.
        OtoGameRunner.Instance.StartCoroutine(
            CreateReardBannerPools(prefabs,parents,numPrefill,delegate(OtoComponentPool<OtoBannerDeleater>[] pools){
                    this._rewardBannerPools = pools;
                }
            )
        );

        GameObject slideLv3 = conf.PerfectSlideRewardBannerLv3;
        GameObject slideLv4 = conf.PerfectSlideRewardBannerLv4;
        // Missing perfect-slide prefabs fall back to the normal good and great banners.
        if(slideLv3==null){
            slideLv3 = conf.RewardBannerLv3Good;
        }
        if(slideLv4==null){
            slideLv4 = conf.RewardBannerLv4Great;
        }
        prefabs = new GameObject[]{
            slideLv3,
            slideLv4
        };
        // Both slide pools are parented at the good-reward anchor.
        parents = new Transform[]
        {
            Anchors.RewardGood,
            Anchors.RewardGood
        };
        numPrefill = 15;
        OtoGameRunner.Instance.StartCoroutine(
            CreateReardBannerPools(prefabs,parents,numPrefill,delegate(OtoComponentPool<OtoBannerDeleater>[] pools){
                this._slideRewardBannerPools = pools;
            })
        );
    }

    protected void _destroyRewardBannerPools()
    {
        // Each array is released and its field cleared.
        OtoComponentPool<OtoBannerDeleater>.DestructPools(_rewardBannerPools);
        _rewardBannerPools = null;

        OtoComponentPool<OtoBannerDeleater>.DestructPools(_slideRewardBannerPools);
        _slideRewardBannerPools = null;
    }
    #endregion

    #region == Particl Eeffect ==
    /// <summary>
    /// Prefill count used for the finish particle pool.
    /// </summary>
    const int BufferLeveledParticlePools = 1;
    // ---------------------------- Leveled. ---------------------------

    /// <summary>
    /// カラーが黒かつ透明のを確認
    /// </summary>
    /// <param name="col"></param>
    /// <returns></returns>
    public static bool IsClearColor(Color col)
    {
        // Exact comparison: only a color with all four channels equal to 0, such as Color.clear,
        // matches.
        return (col.r==0)&&(col.g==0)&&(col.b==0)&&(col.a==0);
    }

    /// <summary>
    /// パーティクルを発生させる共通メソッド
    /// </summary>
    OtoLeveledParticleDeleater emitParticleDel;
    Transform particleTrans;
    /// <summary>
    /// Takes one particle from pool, sets its world position and local rotation and activates it;
    /// Init hands it the pool and DeleteLeveledParticle so it can put itself back into the pool it
    /// came from. The item is kept in the shared fields emitParticleDel and particleTrans, which
    /// each later call overwrites.
    /// </summary>
    public void EmitParticles(OtoComponentPool<OtoLeveledParticleDeleater> pool,Transform parent,Vector3 origin,Vector3 scale,Vector3 rotate,Color startColor)
    {
        if (pool == null)
        {
            // Returns without emitting while the pool has not been built.
            return;
        }

        emitParticleDel = pool.Get();
        if(emitParticleDel==null){
            // No item from Get means nothing is emitted.
            return;
        }

        particleTrans = emitParticleDel.transform;
        particleTrans.position = origin;
        particleTrans.localEulerAngles = rotate;
        emitParticleDel.SetActivate(true);
        
        emitParticleDel.SetActivate(true);
        emitParticleDel.Init(pool, DeleteLeveledParticle);
    }

    void DeleteLeveledParticle(OtoComponentPool<OtoLeveledParticleDeleater> pool, OtoLeveledParticleDeleater target)
    {
        // Puts the finished particle back into the pool that was passed to Init.
        pool.Put(target);
    }

    public void EmitNormalParticlePool(bool finish, int tensionLevel, int level, Transform parent, Vector3 origin, Vector3 scale, Color startColor)
    {
        // Negative levels, as IGNORED gives through Judge2Level, emit nothing.
        if (level < 0)
        {
            return;
        }
        // Finishing taps use the single finish pool whatever the level; other taps use hit pool
        // 0–3 by level.
        if (finish)
        {
            // 終端のタップのエフェクトは別ポトル
            EmitParticles(_finishParticlePools[0], parent, origin, scale, Vector3.zero, startColor);
        }
        else
        {
            EmitParticles(_hitParticlePools[level], parent, origin, scale, Vector3.zero, startColor);
        }
    }

    public void EmitSlidePerfectParticlePool(int tensionLevel, int level, Transform parent, Vector3 origin, Vector3 scale, Color startColor)
    {
        // Level 3 switches to index 4, the perfect slide particle; levels 0–2 share the normal hit
        // pools.
        if (level == 3)
        {
            // 終端のタップのエフェクトは別ポトル
            EmitParticles(_hitParticlePools[4], parent, origin, scale, Vector3.zero, startColor);
        }
        else
        {
            EmitParticles(_hitParticlePools[level], parent, origin, scale, Vector3.zero, startColor);
        }
    }

    public void EmitLeveledParticles(OtoComponentPool<OtoLeveledParticleDeleater>[] pools, int level, Transform parent, Vector3 origin)
    {
        // Uses unit scale, no rotation and Color.clear as defaults.
        EmitLeveledParticles(pools, level, parent, origin, Vector3.one, Vector3.zero, Color.clear);
    }

    public void EmitLeveledParticles(OtoComponentPool<OtoLeveledParticleDeleater>[] pools, int level, Transform parent, Vector3 origin, Vector3 scale, Color startColor)
    {
        EmitLeveledParticles(pools, level, parent, origin, scale, Vector3.zero, startColor);
    }

    public void EmitLeveledParticles(OtoComponentPool<OtoLeveledParticleDeleater>[] pools, int level, Transform parent, Vector3 origin, Vector3 scale, Vector3 rotate, Color startColor)
    {
        // Returns while the pools array is still unassigned by its coroutine.
        if (pools == null)
        {
            return;
        }

        EmitParticles(pools[level], parent, origin, scale, rotate, startColor);
    }


    #endregion

    #region == Particle Generation ==
    OtoLeveledParticleDeleater syncroTargetDeleter;
    Transform syncroTaret;
    Vector3 syncroBaseScale;
    public void EmitSyncroParticle(Transform parent, Transform angleTarget, bool isLeft)
    {
        // Index 0 is the left syncro pool, 1 the right one.
        int index=0;
        if (isLeft){
            index = 0;
        }else{
            index = 1;
        }

        // The shared fields hold the last emitted syncro particle.
        syncroTargetDeleter = (_syncroParticle[index]).Get();
        if(syncroTargetDeleter==null){
            return;
        }
        syncroTaret = syncroTargetDeleter.transform;
        syncroBaseScale = syncroTaret.localScale;

        syncroTaret.parent = angleTarget;
        // Parenting under angleTarget with zero local rotation copies angleTarget's world
        // rotation; the next reparent to UIRoot2D keeps that world rotation because the parent
        // setter preserves the world transform.
        syncroTaret.localEulerAngles = Vector3.zero;
        syncroTaret.parent = UI.UIRoot2D;
        // Reparenting changes localScale to keep the world scale, so the scale read before it is
        // restored.
        syncroTaret.localScale = syncroBaseScale;
        syncroTaret.position = parent.position;

        syncroTargetDeleter.gameObject.SetActive(true);
        syncroTargetDeleter.SetActivate(true);
        if (syncroTargetDeleter.myAnimator != null)
        {
            // Animator speed is set to UI.invIntervalBeat so playback follows the beat interval.
            syncroTargetDeleter.myAnimator.speed = UI.invIntervalBeat;
        }
        syncroTargetDeleter.Init(_syncroParticle[index], DeleteLeveledParticle);
    }
    #endregion

    #region == Hit Score Text ==
    public void DisplayAddScore(bool isInFever, int addScore, int addBroochScore, bool isInit = false)
    {
        OtoDispScoreText scoreText = _ScoreText;
        GameObject go = scoreText.gameObject;
        // A single score text object is reused for every hit: shown, set to fever state,
        // optionally reset, then given delHitText to hide itself when done.
        go.SetActive(true);
        scoreText.SetFever(isInFever);
        if (isInit){
            scoreText.Init();
        }
        scoreText.ShowScoreText(Anchors.AddScoreRoot, addScore, addBroochScore, delHitText);
        UI.SetScoreCounterJudeSkilledColor(scoreText.labelCounter);
    }
    #endregion

    #region == Stage ==
    public void HitScoreAddSkillEffect()
    {
        //スコアテキストにスキルの光エフェクト追加
        OtoDispScoreText scoreText = _ScoreText;
        scoreText.AddSkillEffect();
    }

    public void HitScoreEndSkillEffect()
    {
        OtoDispScoreText scoreText = _ScoreText;
        // Ending the skill effect is done by clearing the score text's fever state.
        scoreText.SetFever(false);
    }

    public void ShakeStage()
    {
        var gamesRoot = Anchors.GamesRoot2D;
        // The GamesRoot2D anchor must carry an Animator with a SHAKE trigger.
        var animator  = gamesRoot.GetComponent<Animator>();
        animator.SetTrigger("SHAKE");
    }
    #endregion

    #region == Leveled Particle System Cache ==
    /// <summary>
    /// Each non-null prefab gets an inactive prototype cloned under parent and moved 1000 units up
    /// locally; its pool starts empty and a separate WaitWithSetPool coroutine fills it. One frame
    /// passes per prefab, and null prefabs leave null slots. retAction can run while those warm-up
    /// coroutines are still taking and returning items.
    /// </summary>
    private static IEnumerator CreateLeveledParticleSystemPools(GameObject[] prefabs, int numPrefill, Transform parent, System.Action<OtoComponentPool<OtoLeveledParticleDeleater>[]> retAction)
    {
        OtoComponentPool<OtoLeveledParticleDeleater>[] pools = new OtoComponentPool<OtoLeveledParticleDeleater>[prefabs.Length];
        for (int i = 0; i < prefabs.Length; i++)
        {
            var prefab = prefabs[i];
            if (!prefab){
                continue;
            }

            var proto          = CloneUI(prefab, parent);
            // prePos keeps the prototype's original local position, which warm-up restores on
            // every returned copy.
            Vector3 prePos     = proto.transform.localPosition;
            proto.transform.localPosition = Vector3.up * 1000f;
            // The prototype must carry an OtoLeveledParticleDeleater.
            var opsd           = proto.GetComponent<OtoLeveledParticleDeleater>(); // PS as prototype

            OtoComponentPool<OtoLeveledParticleDeleater> pool = new OtoComponentPool<OtoLeveledParticleDeleater>(opsd, 0);   // Without prefilling
            pool.isForceActiate = false;
            OtoGameRunner.Instance.StartCoroutine(WaitWithSetPool(pool, numPrefill, prePos, 3));
            pools[i] = pool;
            yield return null;
        }
        if (retAction != null)
        {
            retAction(pools);
        }
    }

    private static IEnumerator WaitWithSetPool(OtoComponentPool<OtoLeveledParticleDeleater> pool, int prefill, Vector3 basePos, int onceCnt = 3)
    {
        bool isForceActivate = false;
        int nowcnt = 0;
        List<OtoLeveledParticleDeleater> prefillList = new List<OtoLeveledParticleDeleater>();
        // Takes prefill items, activating each, and yields after every onceCnt + 1 items: with 34
        // and the default 3, four items per frame, eight pauses, and two items in the last frame.
        // After one more frame all are deactivated, moved back to basePos and returned at the same
        // rate.
        for (int j = 0; j < prefill; j++)
        {
            OtoLeveledParticleDeleater ops = pool.Get();                // casted from prefilled pool
            ops.gameObject.SetActive(true);
            ops.SetActivate(true);
            prefillList.Add(ops);
            nowcnt++;
            if (nowcnt > onceCnt)
            {
                yield return null;
                nowcnt = 0;
            }
        }

        // Writes false, the same value set when the pool was created.
        pool.isForceActiate = isForceActivate;

        yield return null;
        nowcnt = 0;
        // Return prefill pool to pool.
        for (int j = 0; j < prefillList.Count; j++)
        {
            OtoLeveledParticleDeleater ops = prefillList[j];
            ops.SetActivate(false);
            ops.transform.localPosition = basePos;
            pool.Put(ops);               
            nowcnt++;
            if (nowcnt > onceCnt)
            {
                yield return null;
                nowcnt = 0;
            }
        }
    }

    protected void _initializeParticleSystems()
    {
        // UIセットからジャッジ演出のプールを作る
        var stage     = Instance;
        var conf      = stage.Conf;

        // Order sets the hit pool indices: 0–3 normal levels 1–4, 4 the slide level-4 particle;
        // every listed conf field must be set.
        var prefabs = new GameObject[]{
            conf.NormalHitParticleLv1.gameObject,
            conf.NormalHitParticleLv2.gameObject,
            conf.NormalHitParticleLv3.gameObject,
            conf.NormalHitParticleLv4.gameObject,
            conf.SlideHitParticleLv4.gameObject,
        };

        var syncroPrefabs = new GameObject[]{
            conf.SyncroTapParticleLeft.gameObject,
            conf.SyncroTapParticleRight.gameObject,
        };


        var finishPrefabs = new GameObject[]{
            conf.NormalFinishParticle.gameObject,
        };


        // ItemRootのすぐ下にパーティクルIDを置くように。
        var parent = UI.transform;
        // 34 items are prefilled for each hit and syncro pool and for the flick bullet pool; the
        // finish pool uses BufferLeveledParticlePools instead.
        var numPrefill = 34;

        OtoGameRunner.Instance.StartCoroutine(
            CreateLeveledParticleSystemPools
            (prefabs, numPrefill, parent, delegate(OtoComponentPool<OtoLeveledParticleDeleater>[] pools) {
                this._hitParticlePools = pools;
            })
        );
        OtoGameRunner.Instance.StartCoroutine(
            CreateLeveledParticleSystemPools
            (syncroPrefabs, numPrefill, parent, delegate(OtoComponentPool<OtoLeveledParticleDeleater>[] pools) {
                this._syncroParticle = pools;
            })
        );

        // The score text is instantiated once per stage instance and reused; it is activated
        // around Init and then hidden until a score is shown.
        if (_ScoreText == null)
        {
            GameObject scoreTextObj = UnityEngine.Object.Instantiate(conf.ScoreText.gameObject) as GameObject;
            _ScoreText = scoreTextObj.GetComponent<OtoDispScoreText>();
        }

        _ScoreText.gameObject.SetActive(true);
        _ScoreText.Init();
        _ScoreText.gameObject.SetActive(false);

        OtoGameRunner.Instance.StartCoroutine(
            CreateLeveledParticleSystemPools(finishPrefabs, BufferLeveledParticlePools, parent, delegate(OtoComponentPool<OtoLeveledParticleDeleater>[] pool) {
                this._finishParticlePools = pool;
            })
        );

        // --------------------------------- Flick bullet ---------------------------------
        _flickObjectPool = new OtoComponentPool<OtoFlickBullet>(conf.FlickHitBullet.GetComponent<OtoFlickBullet>(), 0);   // Without prefilling
        // Unlike the coroutine-built pools, the flick pool is warmed within this call: 34 bullets
        // are taken, set to time 0, deactivated and put back.
        var prefilList = new List<OtoFlickBullet>();
        _flickObjectPool.isForceActiate = false;
        for (int j = 0; j < numPrefill; j++)
        {
            OtoFlickBullet fhb = _flickObjectPool.Get();  // casted from prefilled pool
            prefilList.Add(fhb);
        }

        foreach (OtoFlickBullet fhb in prefilList)
        {
            fhb.UpdateApearance(0);
            fhb.SetActivate(false);
            _flickObjectPool.Put(fhb);               // Return prefill pool to pool.
        }

        UpdateFlickBullet(0);
    }

    public void delHitText(GameObject i_object)
    {
        OtoDispScoreText scoreText = _ScoreText;
        // Callback for ShowScoreText; it hides the shared score text and ignores the passed
        // object.
        scoreText.gameObject.SetActive(false);
    }

    public void UpdateTimeLineSub(int time, int gimicLevel)
    {
        // Needs InitializeTargetMarker first; every marker updates with the same time and gimmick
        // level.
        for (int i = 0; i < TargetMarkerSub.Count; i++)
        {
            TargetMarkerSub[i].UpdateApearance(time, gimicLevel);
        }
    }

    /// <summary>
    /// ターゲットマーカを叩いた通知を受け取る
    /// </summary>
    public void SetTargetMarkerPerformed(int line)
    {
        TargetMarkerSub[line].OnPerformed();
        int pair = 0;
        switch (line)
        {
        case 0:
            pair = 1;
            break;
        case 1:
            pair = 0;
            break;
        case 2:
            pair = 3;
            break;
        case 3:
            pair = 2;
            break;
        }

        if(TargetMarkerSub.Count>pair){
            TargetMarkerSub[pair].OnPerformed();
        }
    }

    protected void _destroyParticleSystems()
    {
        // Releases the hit, finish and critical pools, then clears their fields.
        OtoComponentPool<OtoLeveledParticleDeleater>.DestructPools(_hitParticlePools);
        OtoComponentPool<OtoLeveledParticleDeleater>.DestructPools(_finishParticlePools);
        OtoComponentPool<OtoLeveledParticleDeleater>.DestructPools(_criticalHitParticlePools);
        OtoComponentPool<OtoLeveledParticleDeleater>.DestructPools(_criticalDamageParticlePools);

        _hitParticlePools = null;
        _finishParticlePools = null;
        _criticalHitParticlePools = null;
        _criticalDamageParticlePools = null;
    }
    #endregion   

    #region == Initialize Objects ==
    public void InitAnimatorSpeed(OtoTempo tempo)
    {
        if (_tensionGimic != null)
        {
            // The gimmick's speed is set from the tempo's seconds per beat.
            _tensionGimic.InitSpeed((float)tempo.SecondsPerBeat);
        }
    }

    public OtoSkillIcon GetSkillIcon(MstSkillData skillData, bool isScreenIcon)
    {
        // Screen icons come from the UI's screen, others from the UI's assist icons.
        if (isScreenIcon)
        {
            return UI.Screen.GetSkillIcon(skillData);
        }
        else
        {
            return UI.GetAssistIcon(skillData);
        }
    }
    #endregion

    /// <summary>
    /// 生成メソッド.
    /// </summary>
    /// <param name="audioSamplingFrequency">Audio sampling frequency.</param>
    public void Initialize(int audioSamplingFrequency)
    {
        this.AudioSamplingFrequency    = audioSamplingFrequency;
        this.InvAudioSamplingFrequency = 1.0 / (double)audioSamplingFrequency; // SampleTickのdouble化結果を保持しておくことで、他の時刻を求めるところで無用なゼロ割を防ぐ。

        //
        // audio

        _initializeAudioSources();

        //
        // unity3d contents

        this.UIRoot = LocateAnchor("UI Root (2D)");
        // Order matters: the stage set provides Anchors for later steps, the UI set provides UI
        // for the particle pools, and the layout provides the tension gimmick that
        // _initTensionGimic sets up.
        this._initializeStageSet();
        this._initializeUISet();
        this._initialize2DBackground();
        this._initializeCharAnimations();
        // The reward banner and particle pool fields are filled by coroutines on OtoGameRunner
        // after this method returns.
        this._initializeRewardBannerPools();
        this._initializeParticleSystems();
        this._initTensionGimic();

        Judge2Level(OtoJudge.QUALITY.GREAT); // for debug

    }

    /// <summary>
    /// 終了時のメソッド.
    /// </summary>
    public void EndGame(OtoStageResult result)
    {
        // The final score goes to the counter before the UI's end-of-game handling; the sub stage
        // animator's isActive flag is then cleared.
        UI.UpdateScoreCounter((int)result.Score, false);
        UI.EndGame();
        if(subStageSetAnimator!=null)
        {
            subStageSetAnimator.SetBool("isActive", false);
        }
    }

    /// <summary>
    /// 破棄メソッド.
    /// </summary>
    public void Destroy()
    {
        // Teardown runs roughly in reverse: pools and markers first, then layout, background, UI,
        // stage set and audio; clearing _instance last makes the next Instance access build a new
        // stage.
        _destroyParticleSystems();
        _destroyRewardBannerPools();
        _destroyTargetMarker();
        _destroyCharAnimations();
        _destroy2DBackground();
        _destroyUISet();
        _destroyStageSet();
        _destroyAudioSources();

        _instance = null;
    }

    #region Test_Function
    #endregion

}
