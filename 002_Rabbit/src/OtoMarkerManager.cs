/*
 * Manages pooled note markers for a rhythm game and turns per-line input into hit judgments.
 * InitMarkerManager sets the speed rate and the timing windows in samples, and CreateMarker builds
 * six pools; both run before any per-frame call. AddMarker then takes a marker from the pool that
 * matches the note kind and pairs markers that start together. Each frame, UpdateOnlineMarkers
 * shows, animates and recycles markers and collects those close enough to the target into a shared
 * list. Perform reads that list, keeps per line the marker with the smallest absolute timing
 * error, grades it with DelayFromTarget3 and Judge3, and passes the result through
 * OnMarkerTermination to the marker callbacks, the judged callback and item grants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using OtoUtil;

public class OtoMarkerManager
{
#region implements PRIVATE
    /// <summary>
    /// Pools indexed 0 normal, 1 flick, 2 long, 3 long flick, 4 slide and 5 dummy. CreateMarker
    /// sets the array, and UpdateOnlineMarkers, ResetMarkerManager and SetVisibleMarker walk it in
    /// that order without a null check.
    /// </summary>
    protected OtoMarker2Pool[] _marker2Pools = null;

    protected OtoMarker2Pool _normalMarker2Pool = null;

    protected OtoMarker2Pool _flickMarker2Pool = null;

    protected OtoMarker2Pool _longMarker2Pool = null;

    protected OtoMarker2Pool _longFlickMarker2Pool = null;

    protected OtoMarker2Pool _slideMarker2Pool = null;

    protected OtoMarker2Pool _dummyMarker2Pool = null;

    /// <summary>
    /// Markers gathered by UpdateOnlineMarkers each frame: those near the target, plus every dummy.
    /// Perform judges only these, so in a frame it must run after UpdateOnlineMarkers.
    /// </summary>
    protected List<OtoNoteMarker> _performTargetMarkers = null;

    /// <summary>
    /// Symmetric timing windows in audio samples, built by InitializeTimeSpan as [-n, n]. Judge3
    /// shifts the normal windows by the delay and scales the target windows by the size level and
    /// perform type.
    /// </summary>
    protected OtoTimeSpan _normalInner;

    protected OtoTimeSpan _normalOuter;

    protected OtoTimeSpan _targetInner;

    protected OtoTimeSpan _targetOuter;

    /// <summary>
    /// Scale factors that Judge3 applies to the target windows when nowTargetSize is positive
    /// (bigger) or negative (smaller).
    /// </summary>
    protected float _targetBigRate;

    protected float _targetSmallRate;

    /// <summary>
    /// Threshold compared with each marker's preDistance; markers at or below 0.33 become perform
    /// targets.
    /// </summary>
    protected float targetDistance = 33.0f / 100f;

    protected OtoTimeSpan _targetInnerFlick;

    protected OtoTimeSpan _targetOuterFlick;

    protected float _targetOuterScale;

    protected float _targetInnerScale;

    protected float _normalOuterScale;

    protected float _normalInnerScale;

    protected float _targetOuterScaleFlick;

    protected float _targetInnerScaleFlick;

    private const float MARKER_ADD_RANGE = 10.0f;

#endregion

#region implements PROTECTED

    protected OtoGame _game = null;

    /// <summary>
    /// markerSpeedBase times the square root of 1/InvMarkerSpeed. The target and flick window
    /// scales are multiplied by it, so it must be set before InitializeTimeSpan runs.
    /// </summary>
    protected float _performSpeedRate;

    protected bool _isUserAttack = false;

    protected int _prevTime = 0;

    /// <summary>
    /// Signed level for the size of the judgment window, accumulated by SetJudgeSize. Judge3 looks
    /// only at its sign.
    /// </summary>
    public int nowTargetSize = 0;

    #endregion
    private const int depthBaseNormal = 5;
    private const int depthBaseBoss = 20;
    /// <summary>
    /// Minimum quality, compared as an int, at which a finished note grants its event item.
    /// InitMarkerManager overwrites it from the game config.
    /// </summary>
    private int getItemBorderQuality = 3;

    /// <summary>
    /// Visibility copied onto each marker that AddMarker adds; SetVisibleMarker also applies it to
    /// markers already in use.
    /// </summary>
    private bool isVisibleMarker = true;

    private int preTime;

#region PROPERTIES

    /// <summary>
    /// Set true when a pool is created. After that, UpdateOnlineMarkers recomputes it each frame as
    /// whether any pool holds a non-null in-use marker.
    /// </summary>
    public bool isMarkerInPool
    {
        get;
        private set;
    }

    public OtoAttribute.ATTRIB nowAttribute
    {
        get;
        protected set;
    }

    /// <summary>
    /// Per-line lists of VisibleSpan.To values. Notes listed here keep the normal outer window
    /// while the windows are widened. When this is non-null, Judge3 indexes it directly by line
    /// number, so every judged line needs an entry.
    /// </summary>
    public Dictionary<int, List<int>> IgnoreJudgeWideNotes
    {
        get;
        set;
    }
#endregion

    /// <summary>
    /// Builds a pool whose template is a clone of the prefab, which must carry an OtoNoteMarker
    /// component. It draws initialCapacity markers, parents them under the timeline root and
    /// activates them. It then returns every non-null in-use marker to the pool, deactivated, and
    /// runs SetUnActiveMarker on the result.
    /// </summary>
    protected OtoMarker2Pool CreateMarker2Pool(
       GameObject prefab,
       int initialCapacity, int prefillCount)
    {
        GameObject instance = prefab.CloneAs<GameObject>();

        OtoNoteMarker templateMarker = instance.GetComponent<OtoNoteMarker>();
        if (templateMarker == null)
        {
            Debug.LogError("the marker prefab lacks OtoMarker2 component");
        }
        {
            templateMarker.SetActivate(false);
        }

        OtoMarker2Pool pool = new OtoMarker2Pool(templateMarker, initialCapacity);
        pool.isForceActiate = false;
        this.isMarkerInPool = true;

        var timelineRoot = OtoStage.Instance.Anchors.TimelineRoot;

        // Drawing initialCapacity markers here makes the pool hold that many instances, already
        // parented, before they are handed back below.
        for (var i = 0; i < initialCapacity; i++)
        {
            OtoNoteMarker marker = pool.Get();
            OtoUIUtil.SetParent(marker.transform, timelineRoot);
            marker.SetActivate(true);
            marker.gameObject.SetActive(true);
           
        }
        // Each drawn marker goes back deactivated, so the pool starts with all of them free.
        for (var i = 0; i < pool.InUseObjects.Count; ++i)
        {
            var marker = pool.InUseObjects[i];
            if (marker != null)
            {
                marker.SetActivate(false);
                pool.Put(marker);
            }
        }

        // Creating any pool resets the visibility flag to shown.
        isVisibleMarker = true;
        SetUnActiveMarker(pool);

        return pool;
    }


    /// <summary>
    /// Runs each in-use marker through a neutral cycle: hidden, initialized with the Never span and
    /// no timeline or note, then given a zero-time appearance update, head and tail strikes with
    /// IGNORED quality and an idle input. Returns early when the pool or its free list is null or
    /// empty.
    /// </summary>
    void SetUnActiveMarker(OtoMarker2Pool pool)
    {
        if (pool == null) return;
        if (pool.InPoolObjects == null) return;

        if (pool.InPoolObjects.Count == 0) return;

        for (var i = 0; i < pool.InUseObjects.Count; ++i)
        {
            OtoNoteMarker marker = pool.InUseObjects[i];

            if (marker == null) continue;

            marker.gameObject.SetActive(false);
            marker.Initialize(0, null, OtoTimeSpan.Never.From, OtoTimeSpan.Never.To, null, default(OtoTempo));
            marker.UpdateAppearance(0);
            marker.OnHeadStruck(0, OtoJudge.QUALITY.IGNORED, false);
            marker.OnTailStruck(0, OtoJudge.QUALITY.IGNORED, false, false);
            marker.DryInput(new OtoInput(OtoInput.TYPE.IDLE, 0), false);
        }
    }

    /// <summary>
    /// Sets up the per-game state and must come before AddMarker and Perform, which read _game. The
    /// speed rate is computed before InitializeTimeSpan because the target and flick scales
    /// multiply by it: markerSpeedBase 1 and InvMarkerSpeed 4 give 1 × √0.25 = 0.5.
    /// </summary>
    public void InitMarkerManager(
        OtoGame game,
        OtoTimeline timeline, OtoTempo initialTempo,
        OtoPinpointNoteMarker normalMarkerPrefab,
        OtoLongMarker longMarkerPrefab,
        GameObject lineItemPrefab, int lineItemAtTime)
    {
        this._game = game;
        OtoStage stage = OtoStage.Instance;
        OtoGameParameters gameParams = stage.Conf.GameParams;

        this.nowTargetSize = 0;
        _isUserAttack = true;
        getItemBorderQuality = this._game.Conf.getItemBoader;
      
        _performSpeedRate = gameParams.markerSpeedBase * Mathf.Sqrt(1.0f / timeline.InvMarkerSpeed);
     
        this._performTargetMarkers = new List<OtoNoteMarker>();

        InitializeTimeSpan(initialTempo, timeline, gameParams, stage, normalMarkerPrefab, longMarkerPrefab);

        // With null input, Perform only runs Judge3 for a null marker and returns null. The two
        // termination calls below get a null marker and return at once, so all three paths run
        // here without any marker.
        this.Perform(0, 0, false, null, this._game.Conf);

        _onMarker2Termination(0, null, null, new OtoTimeSpan(), false, false, false, null);
        _execMarker2Termination(0, null, null, new OtoTimeSpan(), false, false, null);
        // Support tap starts off, and supportTapLine is made negative so the next SetSupportFlg
        // call picks a new random line.
        this.isSupportTapMode = false;
        this.supportTapLine = int.MinValue;
    }

    /// <summary>
    /// Turns marker ring radii into judgment windows. The radii of the target marker and of the
    /// normal marker prefab are scaled by config factors, and the target and flick ones also by
    /// _performSpeedRate. The results are clamped to 5–200 pixels, converted to samples at the
    /// initial tempo and stored as [-n, n] spans. For example, radius 40 with scale 1.2 and speed
    /// rate 0.5 gives 24 pixels, inside the clamp; 300 would clamp to 200 and 2 to 5.
    /// </summary>
    private void InitializeTimeSpan(OtoTempo initialTempo, OtoTimeline timeline, OtoGameParameters gameParams, OtoStage stage, OtoPinpointNoteMarker normalMarker, OtoLongMarker longMarker)
    {
        OtoTempo tempo = initialTempo;
        OtoTargetMarker targetMarker = stage.TargetMarker;
        _targetBigRate = gameParams.BiggerMarkerScaleRate;
        _targetSmallRate = gameParams.SmallMarkerScaleRate;
        // A positive config constant overrides the bigger-scale rate from the parameters; zero or
        // below keeps the parameter value.
        if (MST_CONFING.BIGGER_MARKER_SCALE > 0)
        {
            AppDebug.Log("default:" + _targetBigRate + ",  override:" + MST_CONFING.BIGGER_MARKER_SCALE);
            _targetBigRate = MST_CONFING.BIGGER_MARKER_SCALE;
        }

        float targetOuterRadius = targetMarker.OuterRadius;
        float targetInnerRadius = targetMarker.InnerRadius;
        float normalOuterRadius = normalMarker.OuterRadius;
        float normalInnerRadius = normalMarker.InnerRadius;

        // Flick windows start from the target marker's radii and differ from the target windows
        // only by their scale factors.
        float flickOuterRadius = targetMarker.OuterRadius;
        float flickInnerRadius = targetMarker.InnerRadius;

        var markerThicknessRange = new OtoUtil.RangeF(5, 200);

        this._normalOuterScale = gameParams.NormalMarkerOuterScale;
        this._normalInnerScale = gameParams.NormalMarkerInnerScale;
        this._targetOuterScale = gameParams.TargetMarkerOuterScale * _performSpeedRate;
        this._targetInnerScale = gameParams.TargetMarkerInnerScale * _performSpeedRate;
        this._targetInnerScaleFlick = gameParams.FlickMarkerInnerScale * _performSpeedRate;
        this._targetOuterScaleFlick = gameParams.FlickMarkerOuterScale * _performSpeedRate;

        targetOuterRadius *= this._targetOuterScale;
        targetInnerRadius *= this._targetInnerScale;
        normalOuterRadius *= this._normalOuterScale;
        normalInnerRadius *= this._normalInnerScale;
        flickOuterRadius *= this._targetOuterScaleFlick;
        flickInnerRadius *= this._targetInnerScaleFlick;

        targetOuterRadius = markerThicknessRange.Clamp(targetOuterRadius);
        targetInnerRadius = markerThicknessRange.Clamp(targetInnerRadius);
        normalOuterRadius = markerThicknessRange.Clamp(normalOuterRadius);
        normalInnerRadius = markerThicknessRange.Clamp(normalInnerRadius);
        flickOuterRadius = markerThicknessRange.Clamp(flickOuterRadius);
        flickInnerRadius = markerThicknessRange.Clamp(flickInnerRadius);

        int targetOuter = timeline.Pixels2Samples(
            targetOuterRadius, tempo);

        int targetInner = timeline.Pixels2Samples(
            targetInnerRadius, tempo);
        int normalOuter = timeline.Pixels2Samples(
            normalOuterRadius, tempo);
        int normalInner = timeline.Pixels2Samples(
            normalInnerRadius, tempo);
        int flickOuter = timeline.Pixels2Samples(
           flickOuterRadius, tempo);
        int flickInner = timeline.Pixels2Samples(
           flickInnerRadius, tempo);

        this._targetInner = new OtoTimeSpan(-targetInner, targetInner);
        this._targetOuter = new OtoTimeSpan(-targetOuter, targetOuter);
        this._normalInner = new OtoTimeSpan(-normalInner, normalInner);
        this._normalOuter = new OtoTimeSpan(-normalOuter, normalOuter);
        this._targetOuterFlick = new OtoTimeSpan(-flickOuter, flickOuter);
        this._targetInnerFlick = new OtoTimeSpan(-flickInner, flickInner);
    }

    /// <summary>
    /// Builds one pool per marker kind with the given count, plus a one-slot pool for a dummy
    /// marker made at runtime, and stores them in _marker2Pools in a fixed order. That order sets
    /// the iteration order in UpdateOnlineMarkers, hence the order of perform targets, which breaks
    /// ties in Perform.
    /// </summary>
    public void CreateMarker(
        GameObject timingMarker2Prefab, int numTimingMarker2AtATime,
        GameObject normalMarker2Prefab, int numNormalMarker2AtATime,
        GameObject longMarker2Prefab, int numLongMarker2AtATime,
        GameObject longFlickMarker2Prefab, int numLongFlickMarker2AtATime,
        GameObject slideMarker2Prefab, int numSlideMarker2AtTime,
        GameObject flickMarker2Prefab, int numFlickMarker2AtTime)
    {
       
            _normalMarker2Pool = this.CreateMarker2Pool(
            normalMarker2Prefab, numNormalMarker2AtATime, numNormalMarker2AtATime);
       
            _flickMarker2Pool = this.CreateMarker2Pool(
                flickMarker2Prefab, numFlickMarker2AtTime, numFlickMarker2AtTime);
       
            _longMarker2Pool = this.CreateMarker2Pool(
                longMarker2Prefab, numLongMarker2AtATime, numLongMarker2AtATime);

            _longFlickMarker2Pool = this.CreateMarker2Pool(
                longFlickMarker2Prefab, numLongFlickMarker2AtATime, numLongFlickMarker2AtATime);
            _slideMarker2Pool = this.CreateMarker2Pool(
                slideMarker2Prefab, numSlideMarker2AtTime, numSlideMarker2AtTime);

            // The dummy pool's template is a bare GameObject carrying only an OtoDummyMarker
            // component.
            GameObject dummyMarker = new GameObject("dummyMarker");
            dummyMarker.AddComponent<OtoDummyMarker>();
            _dummyMarker2Pool = this.CreateMarker2Pool(
                dummyMarker, 1, 1);

            const int numPools = 1;
            // Six slots: normal at 0, then flick, long, long flick, slide and dummy at 1–5.
            this._marker2Pools = new OtoMarker2Pool[numPools + 5];
            this._marker2Pools[0] = this._normalMarker2Pool;
            int idx = numPools;
            this._marker2Pools[idx] = this._flickMarker2Pool;
            this._marker2Pools[idx + 1] = this._longMarker2Pool;
            this._marker2Pools[idx + 2] = this._longFlickMarker2Pool;
            this._marker2Pools[idx + 3] = this._slideMarker2Pool;
            this._marker2Pools[idx + 4] = this._dummyMarker2Pool;
        
    }

    /// <summary>
    /// Destroys all pools and drops every pool reference. Until CreateMarker runs again, methods
    /// that walk _marker2Pools will find it null.
    /// </summary>
    public void Destroy()
    {
        OtoComponentPool<OtoNoteMarker>.DestructPools(this._marker2Pools);
        this._marker2Pools = null;
        this._normalMarker2Pool = null;
        this._flickMarker2Pool = null;
        this._longMarker2Pool = null;
        this._longFlickMarker2Pool = null;
        this._slideMarker2Pool = null;
        this._dummyMarker2Pool = null;
    }

    /// <summary>
    /// Returns every in-use marker to its pool after DispApearMarker and deactivation, then starts
    /// an empty perform-target list, so nothing left from the previous play gets judged.
    /// </summary>
    public void ResetMarkerManager()
    {
        AppDebug.Log("-----ResetMarkerManager");

        for (int poolCounter = 0; poolCounter < this._marker2Pools.Length; ++poolCounter)
        {
            OtoMarker2Pool pool = this._marker2Pools[poolCounter];

            for (int markerCounter = 0; markerCounter < pool.InUseObjects.Count; ++markerCounter)
            {
                OtoNoteMarker marker = pool.InUseObjects[markerCounter];
                //１度目のゲームではまだDryInputが初期化されていないのでnullが入る
                if (marker == null)
                {
                    continue;
                }
                marker.DispApearMarker();
                marker.SetActivate(false);
                pool.Put(marker);
            }
        }
        this._performTargetMarkers = new List<OtoNoteMarker>();
    }

    /// <summary>
    /// Last marker added by AddMarker, kept to spot a following marker with the same
    /// VisibleSpan.From. ResetDoubleMarker clears it, so a marker added after the reset is never
    /// paired with one added before.
    /// </summary>
    OtoNoteMarker reserveDoubleMarker = null;
    public void ResetDoubleMarker()
    {
        reserveDoubleMarker = null;
    }

    /// <summary>
    /// Picks a pool from the note's class and its isSustained and isFlick flags, initializes a
    /// marker from it, then sets its item sprite, line color, scale and attribute. Notes of any
    /// other class get no marker. A tap note maps to the long flick, long, flick or normal pool. A
    /// flick note event goes to the flick pool whenever it is not sustained, whatever its isFlick
    /// flag says.
    /// </summary>
    public void AddMarker(OtoNoteEvent note, int linenumber,
        OtoTimeline timeline, int onlineFrom)
    {
        OtoStage stage = OtoStage.Instance;
        OtoStageConf stageConf = stage.Conf;
        OtoBeatClock beatClock = this._game.beatClock;
        OtoTempo tempo = beatClock.Tempo;
        int from = note.Spans.From;
        int to = note.Spans.To;

        // With bonusSpeedRate 1, the shift below leaves onlineFrom unchanged. From 10000 and
        // onlineFrom 8000 give d 2000 and 10000 − 2000 = 8000; a rate of 1.5 would give 7000, an
        // earlier appearance.
        float bonusSpeedRate = 1.0f;
        OtoMarker2Pool pool;
        if (note is OtoTapNoteEvent)
        {
            if (note.isSustained)
            {
                if (note.isFlick)
                {
                    pool = this._longFlickMarker2Pool;
                }
                else
                {
                    pool = this._longMarker2Pool;
                }
            }
            else
            {
                if (note.isFlick)
                {
                    pool = this._flickMarker2Pool;
                }
                else
                {
                    pool = this._normalMarker2Pool;
                }
            }
        }
        else if (note is OtoFlickNoteEvent)
        {
            if (note.isSustained)
            {
                if (note.isFlick)
                {
                    pool = this._longFlickMarker2Pool;
                }
                else
                {
                    pool = this._longMarker2Pool;
                }
            }
            else
            {
                pool = this._flickMarker2Pool;
            }
        }
        else if (note is OtoSlideNoteEvent)
        {
            pool = this._slideMarker2Pool;
        }
        else if(note is OtoDummyEvent)
        {
            pool = this._dummyMarker2Pool;
        }else
        {
            pool = null;
        }

        // Linear blend from markerScaleBase toward markerScaleMax by markerScaleRate: base 1.0,
        // max 1.5 and rate 0.4 give 1.2.
        float markerSizeRate = stageConf.markerScaleBase +
            stageConf.markerScaleRate * (stageConf.markerScaleMax - stageConf.markerScaleBase);

        if (pool != null)
        {
            OtoNoteMarker marker = pool.Get();
            // Live markers are parented under the stage UI, while pool creation parented them
            // under the timeline root.
            OtoUIUtil.SetParent(marker.transform, stage.UI.transform);
            marker.SetActivate(true);

            int d = from - onlineFrom;
            onlineFrom = from - (int)(d * bonusSpeedRate);
            marker.isVisible = isVisibleMarker;
            
            marker.Initialize(linenumber, timeline, onlineFrom, to, note, tempo);
            // Dummy markers stop after Initialize. They get no sprite, scale or attribute and
            // never become reserveDoubleMarker, so they leave the pairing of the notes around them
            // intact.
            if (marker.isDummy) return;

            // Color items take the sprite for the current attribute; any attribute other than red,
            // blue or green keeps the default sprite.
            if (note.eventItemType == OtoEvent.EVENT_ITEM_TYPE.COLOR_ITEM)
            {
                switch (this.nowAttribute)
                {
                    case OtoAttribute.ATTRIB.RED:
                        marker.SetEventItemSprite(stageConf.eventGetItemSpriteRed, nowAttribute);
                        break;
                    case OtoAttribute.ATTRIB.BLUE:
                        marker.SetEventItemSprite(stageConf.eventGetItemSpriteBlue, nowAttribute);
                        break;
                    case OtoAttribute.ATTRIB.GREEN:
                        marker.SetEventItemSprite(stageConf.eventGetItemSpriteGreen, nowAttribute);
                        break;
                }

            }
            else if (note.eventItemType == OtoEvent.EVENT_ITEM_TYPE.ID_ITEM)
            {
                // Skips ID items whose index is past the end of the configured sprite list.
                if (stageConf.eventGetItemSprites.Length > note.itemIndex)
                {
                    marker.SetEventItemSprite(stageConf.eventGetItemSprites[note.itemIndex], this.nowAttribute);
                }
            }

            if (stageConf.isChangeInnerMarkerColor)
            {
                marker.InitLineColor();
            }

            marker.InitScale(markerSizeRate);
            

            marker.SetAttribute(this.nowAttribute);
            marker.ChangeSprite(stage.Conf);

            // If the previous marker starts at the same VisibleSpan.From, the two are linked: the
            // new marker with true, the previous one with false. Otherwise the reservation is
            // dropped. Either way the new marker becomes the reservation, so a third marker with
            // the same start links with the second.
            if (reserveDoubleMarker != null)
            {
                OtoTimeSpan span = reserveDoubleMarker.VisibleSpan;
                if (span.From == marker.VisibleSpan.From)
                {

                    marker.SetDoubleTarget(reserveDoubleMarker, true);
                    reserveDoubleMarker.SetDoubleTarget(marker, false);
                }
                else
                {
                    reserveDoubleMarker = null;
                }
            }

            reserveDoubleMarker = marker;
        }
    }

    /// <summary>
    /// Per-frame pass over every in-use marker. It toggles the marker's GameObject, switches fever
    /// sprites, updates appearance, collects perform targets and returns finished markers to their
    /// pools. It must run before Perform in the same frame, because Perform reads only the list
    /// built here.
    /// </summary>
    public void UpdateOnlineMarkers(int time)
    {

        if (this._performTargetMarkers == null)
        {
            this._performTargetMarkers = new List<OtoNoteMarker>();
        }
        else
        {
            this._performTargetMarkers.Clear();
        }

        // Recomputed below as whether any non-null in-use marker exists.
        isMarkerInPool = false;


        for (int poolCounter = 0; poolCounter < this._marker2Pools.Length; ++poolCounter)
        {
            OtoMarker2Pool pool = this._marker2Pools[poolCounter];

            for (int markerCounter = 0; markerCounter < pool.InUseObjects.Count; ++markerCounter)
            {
                OtoNoteMarker marker = pool.InUseObjects[markerCounter];
                if (marker == null)
                {
                    continue;
                }
                isMarkerInPool = true;
                GameObject marker_gameObject = marker.gameObject;
                // A marker is shown from its VisibleSpan.From until it is done. SetActive is
                // called only when that differs from the current active state.
                bool doActivate = time >= marker.VisibleSpan.From && !marker.IsDone;
                if (marker_gameObject.activeSelf != doActivate)
                {
                    marker_gameObject.SetActive(doActivate);
                }
                if (doActivate)
                {
                    OtoMarker2.SPRITE_STATE spriteState = OtoMarker2.SPRITE_STATE.NORMAL;
                    if (_game.IsInFever()) spriteState = OtoMarker2.SPRITE_STATE.FEVER;

                    // The sprite is swapped only when the fever state differs from the marker's
                    // last sprite state.
                    if (spriteState != marker.prevSpriteState)
                    {
                        marker.SetSpriteFromGameMode(spriteState, time);
                    }
                }
            
                // Appearance is updated for every marker, shown or not, before preDistance is
                // compared.
                marker.UpdateAppearance(time);
                // Markers within targetDistance become perform targets; dummy markers are added at
                // any distance.
                if (marker.preDistance <= this.targetDistance)
                {
                    this._performTargetMarkers.Add(marker);
                }else
                {
                    if(marker.isDummy)this._performTargetMarkers.Add(marker);

                }
                // A done marker is deactivated and returned to its pool. This happens after the
                // target test above, so it can still be in this frame's target list.
                if (marker.IsDone)
                {
                    marker.SetActivate(false);
                    pool.Put(marker);
                }
            }
        }
        this._prevTime = time;
    }
    /// <summary>
    /// Callback given the judge, line number and time for each marker terminated in
    /// _execMarker2Termination; Perform passes it on through OnMarkerTermination.
    /// </summary>
    protected Action<OtoJudge, int, int> judgedAction = null;
    public void SetJudgedAction(Action<OtoJudge, int, int> _judgedAction)
    {
        judgedAction = _judgedAction;
    }

    private readonly OtoNoteMarker[] mostEmergentMarkers = new OtoNoteMarker[4];
    private readonly OtoMarker2.STATE[] mostEmergentStates = new OtoMarker2.STATE[4];
    private readonly int[] mostEmergentDelays = new int[4];
    private readonly int[] mostEmergentExpected = new int[4];
    private readonly int[] mostEmergentSpanTo = new int[4];
    private readonly int[] mostEmergentAbsDelays = new int[4];
    private OtoJudge.QUALITY[] mostEmergentQualiies = null;
    private OtoJudge[] mostEmergentJudges = null;
    private OtoTimeSpan.PERFORM_TYPE[] mostEmergentPerformTypes = null;

    /// <summary>
    /// Judges one frame of input. For each perform target not yet performed, it computes the delay
    /// between the expected and performed times and a quality, and keeps per line the candidate
    /// with the smallest absolute delay. Each line's winner is then finalized, possibly upgraded by
    /// force tap, support tap or tap skill, and terminated. The returned array and its judge
    /// objects are reused on every call, so read them before calling again. Lines with no winner
    /// keep OUT_OF_RANGE and delay int.MinValue.
    /// </summary>
    public OtoJudge[] Perform(
        int now,
        int linenum,
        bool isInFever,
        OtoInput[] lineInput,
        OtoStageConf conf,
        bool isForceTap = false
    )
    {
        // Null input only runs Judge3 with no marker and returns null.
        if (lineInput == null)
        {
            this.Judge3(null, 0, OtoInput.Null(), OtoTimeSpan.PERFORM_TYPE.NORMAL);
            return null;
        }

        // These arrays follow linenum and are reallocated only when it changes.
        if (this.mostEmergentQualiies == null
            || this.mostEmergentQualiies.Length != linenum)
        {
            mostEmergentQualiies = new OtoJudge.QUALITY[linenum];
        }
        if (this.mostEmergentJudges == null
            || this.mostEmergentJudges.Length != linenum)
        {
            mostEmergentJudges = new OtoJudge[linenum];
        }
        if (this.mostEmergentPerformTypes == null
            || this.mostEmergentPerformTypes.Length != linenum)
        {
            this.mostEmergentPerformTypes = new OtoTimeSpan.PERFORM_TYPE[linenum];
        }

        // 最も判定がされうるマーカーを書き換える形で
        for (int l = 0; (l < linenum); ++l)
        {
            this.mostEmergentMarkers[l] = null;
            this.mostEmergentStates[l] = OtoMarker2.STATE.INITIAL;
            this.mostEmergentDelays[l] = int.MinValue;
            this.mostEmergentExpected[l] = int.MaxValue;
            this.mostEmergentQualiies[l] = OtoJudge.QUALITY.OUT_OF_RANGE;
            this.mostEmergentPerformTypes[l] = OtoTimeSpan.PERFORM_TYPE.NORMAL;
            this.mostEmergentSpanTo[l] = int.MaxValue;
            this.mostEmergentAbsDelays[l] = int.MaxValue;
            if (mostEmergentJudges[l] == null)
            {
                this.mostEmergentJudges[l] = new OtoJudge();
            }
            else
            {
                mostEmergentJudges[l].Reset();
            }
        }

        for (int m = 0; (m < this._performTargetMarkers.Count); ++m)
        {

            OtoNoteMarker marker = this._performTargetMarkers[m];

            if (marker.IsPerformed)
            {
                continue;
            }


            int lineNum = marker.lineNumber;
            OtoInput lineInLineNum = lineInput[lineNum];
            bool supportMissActionFlg = isSupportTapMode && lineNum == this.supportTapLine;
            if (marker.isSlideNote && isSupportTapMode)
            {
                bool neighborIsSupportFlg = (IsLeft(lineNum) == supportLineIsLeft);
                supportMissActionFlg = supportMissActionFlg || neighborIsSupportFlg;
            }

            OtoTimeSpan expected = marker.Expected(lineInLineNum);

            // When isForceTap is set, it takes the place of the support flag as DryInput's second
            // argument.
            OtoTimeSpan performed = marker.DryInput(lineInLineNum,isForceTap ? true : supportMissActionFlg);

            int judgeSize = this._targetOuter.To;
            
            int normalOut = this._normalOuter.To;
            // Timeout after which a note with no input counts as late: the target outer half-width
            // times the bigger rate, plus the normal outer half-width. For example, 2000 × 1.5 +
            // 1000 gives 4000 samples.
            int judgeOut = (int)(judgeSize * this._targetBigRate) + normalOut;

            int delayFromExpectedOrigin = this.DelayFromTarget3(
                marker,
                expected, performed,
                lineInLineNum.Timestamp2,
                judgeOut
                );

            // int.MinValue from DelayFromTarget3 means there is no delay yet. It maps to the
            // largest absolute delay, so that candidate never wins.
            int absDelay = int.MaxValue;

            if (delayFromExpectedOrigin != int.MinValue)
            {
                absDelay = Mathf.Abs(delayFromExpectedOrigin);
            }

            OtoJudge.QUALITY judged = this.Judge3(
                marker,
                delayFromExpectedOrigin,
                lineInLineNum,
                performed.performType
            );

            // Results with the SLIDE perform type never compete for the line below; only a MISS
            // has an effect, ending the slide's full effect.
            if (performed.performType == OtoTimeSpan.PERFORM_TYPE.SLIDE)
            {
                if (judged == OtoJudge.QUALITY.MISS)
                {
                    var slideMarker = marker as OtoSlideMarker;
                    slideMarker.EndFullSlideEffect();
                    continue;
                }
            }
            else
            {
                // Force 入力の時の専用処理
                if (marker.isDummy)
                {
                    judged = OtoJudge.QUALITY.IGNORED;
                    delayFromExpectedOrigin = int.MaxValue;
                }

                // Only a strictly smaller absolute delay wins, so on a tie the earlier target in
                // pool order stays, and OUT_OF_RANGE never wins. For example, targets on one line
                // at delays −300 and 120 leave the 120 one. A dummy can still win with IGNORED,
                // because absDelay was taken before its delay was replaced.
                if (absDelay < this.mostEmergentAbsDelays[lineNum] && judged != OtoJudge.QUALITY.OUT_OF_RANGE)
                {
                    this.mostEmergentMarkers[lineNum] = marker;
                    this.mostEmergentStates[lineNum] = marker.State; // performed z Judge済みフラグになる
                    this.mostEmergentDelays[lineNum] = delayFromExpectedOrigin;
                    this.mostEmergentQualiies[lineNum] = judged;
                    this.mostEmergentPerformTypes[lineNum] = performed.performType;
                    this.mostEmergentSpanTo[lineNum] = marker.VisibleSpan.To;
                    this.mostEmergentAbsDelays[lineNum] = absDelay;
                }
                // Tracks the earliest note start seen on the line, whatever its judgment; it
                // becomes the judge's expectedTime.
                if (this.mostEmergentExpected[lineNum] >= marker.Note.Spans.From)
                {
                    this.mostEmergentExpected[lineNum] = marker.Note.Spans.From;
                }
            }
        }

        for (int l = 0; (l < linenum); ++l)
        {
            OtoNoteMarker marker = this.mostEmergentMarkers[l];
            int delayFromExpectedOrigin = this.mostEmergentDelays[l];
            OtoJudge.QUALITY judged = this.mostEmergentQualiies[l];
            this.mostEmergentJudges[l].quality = judged;
            this.mostEmergentJudges[l].delay = delayFromExpectedOrigin;
            this.mostEmergentJudges[l].performedType = this.mostEmergentPerformTypes[l];
            this.mostEmergentJudges[l].expectedTime =  this.mostEmergentExpected[l];

            if (marker)
            {
                // Skips a winner whose State changed after it was selected. Terminating an earlier
                // line in this loop can reach that marker, for example as a synchro partner.
                if (mostEmergentStates[l] != marker.State)
                {
                    continue;
                }
                //Tappingモードなら何もしないでMISSすることをTAPと判定
                bool supportMissActionFlg = isSupportTapMode && l == this.supportTapLine;
                if (marker.isSlideNote && isSupportTapMode)
                {
                    bool neighborIsSupportFlg = (IsLeft(l) == supportLineIsLeft);
                    supportMissActionFlg = supportMissActionFlg || neighborIsSupportFlg;
                }

                OtoJudge.QUALITY finalJudged = judged;

                // Force tap or support turns any real judgment into the autoplay quality, or into
                // GREAT when that quality is IGNORED; a BAD on the support line thus becomes
                // GREAT. IGNORED and OUT_OF_RANGE pass through unchanged.
                if ((isForceTap || supportMissActionFlg) &&
                    (finalJudged != OtoJudge.QUALITY.IGNORED &&
                    finalJudged != OtoJudge.QUALITY.OUT_OF_RANGE))
                {
                    if (MusicOptionData.autoPlayQuality == OtoJudge.QUALITY.IGNORED)
                    {
                        finalJudged = OtoJudge.QUALITY.GREAT;
                    }else
                    {
                        finalJudged = MusicOptionData.autoPlayQuality;
                
                    }
                }
                finalJudged = this._game.CheckTapSkill(finalJudged, this._game.Context.ComboCount, now);
                // isSkillSupport is true whenever any of these steps changed the quality, not only
                // the tap skill.
                mostEmergentJudges[l].isSkillSupport = finalJudged != judged;
                judged = finalJudged;
                mostEmergentJudges[l].quality = judged;
                mostEmergentJudges[l].flickBonus = marker.flickBonus;
                mostEmergentJudges[l].performedTime = marker.Note.Spans.From;
                this.OnMarkerTermination(marker, mostEmergentJudges[l], judgedAction);
                // Each line overwrites LastPerformedNote, so after the loop it holds the value
                // from the last line that was not skipped.
                this._game.LastPerformedNote = marker.Note;
            }else{
                this._game.LastPerformedNote = null;
            }
        }

        return this.mostEmergentJudges;
    }
    private bool isSupportTapMode = false;
    private bool supportLineIsLeft = false;
    public int supportTapLine { get;private set; }
 
    private bool IsLeft(int line)
    {
        return line <= 1;
    }

    /// <summary>
    /// Applies a judged quality to a marker. It emits the last effect when the finishing note is
    /// done, and sends IGNORED to OnIgnored on the marker and its partner. A hold already begun
    /// (not pinpoint, not initial) goes straight to _execMarker2Termination. In a synchro pair, the
    /// first marker hit only records its quality, finished flag and span, then waits. When the
    /// partner was already hit, both are terminated with the lower of the two quality enum values.
    /// Qualities other than MISS, BAD, GOOD and GREAT do nothing on a synchro marker.
    /// </summary>
    protected void _onMarker2Termination(
        int time, OtoNoteMarker marker,
        OtoJudge judge, OtoTimeSpan performed,
        bool isFinalPerformance, bool isPinpoint, bool finished,
        Action<OtoJudge, int, int> judgedAction)
    {
        if (marker == null) return;
        // The final marker is the one whose note ends at the same time as the game's finish note.
        bool isFinalMarker = marker.Note.Spans.To == this._game._finishNote.Spans.To;
        OtoJudge.QUALITY quality;
        if (isFinalMarker && finished)
        {
            quality = judge.quality;
            switch (quality)
            {
                case OtoJudge.QUALITY.GREAT:
                case OtoJudge.QUALITY.GOOD:
                case OtoJudge.QUALITY.BAD:
                case OtoJudge.QUALITY.MISS:
                    OtoStage.Instance.UI.EmitLastEffect(this._game.GetNowAttribute());
                    break;
            }
        }


        switch (judge.quality)
        {
            case OtoJudge.QUALITY.IGNORED:
                marker.OnIgnored(time, judge.quality, false);
                if(marker.isSyncroMarker){
                    marker.DoubleTargetMarker.OnIgnored(time,judge.quality,false);
                }
                return;
        }
        if (!isPinpoint && !marker.IsInitial)
        {
            this._execMarker2Termination(time, marker, judge, performed, finished, isFinalMarker, judgedAction);
            return; // ロングノーツの開始ノーツの判定を一旦省いている
        }

        // ユーザの押した時に同時押しノーツを全部叩かないといかん
        // IGNORED OUT_OF_RANGE 以外
        if (marker.isSyncroMarker)
        {
            switch (judge.quality)
            {
                case OtoJudge.QUALITY.MISS:
                case OtoJudge.QUALITY.BAD:
                case OtoJudge.QUALITY.GOOD:
                case OtoJudge.QUALITY.GREAT:
                    marker.isSyncroTaped = true;
                    marker.syncroQuality = judge.quality;
                    marker.syncroIsFinished = finished;
                    marker.syncroPerformed = performed;
                    marker.OnlyHit();
                    if (marker.isSyncroTargetTaped)
                    {
                        // The shared judge object is changed here, so the partner's termination
                        // below also uses the lowered quality.
                        if (judge.quality > marker.DoubleTargetMarker.syncroQuality)
                        {
                            judge.quality = marker.DoubleTargetMarker.syncroQuality;
                        }

                        // A long or slide head that is still initial is always terminated; any
                        // other marker only if it is not yet performed, so it is not terminated
                        // twice.
                        if ((marker.isLongNote || marker.isSlideNote) && marker.IsInitial)
                        {
                            this._execMarker2Termination(time, marker, judge, performed, finished, isFinalMarker, judgedAction);
                        }else{
                            if(!marker.IsPerformed){
                                this._execMarker2Termination(time, marker, judge, performed, finished, isFinalMarker, judgedAction);
                            }
                        }


                        var targetMarker = marker.DoubleTargetMarker;

                         if ((targetMarker.isLongNote || targetMarker.isSlideNote) && targetMarker.IsInitial)
                        {
                            // The partner is terminated with its own stored span and finished flag
                            // but with the shared judge.
                            this._execMarker2Termination(time, targetMarker, judge,targetMarker.syncroPerformed, targetMarker.syncroIsFinished, isFinalMarker, judgedAction);
                        }else{
                            if(!targetMarker.IsPerformed){
                                this._execMarker2Termination(time, targetMarker, judge,targetMarker.syncroPerformed, targetMarker.syncroIsFinished, isFinalMarker, judgedAction);
                            }
                        }
                        if (judge.quality == OtoJudge.QUALITY.GREAT)
                        {
                            /*判定種類によってSyncroParticleを放出しない*/
                            if (isPinpoint || performed.IsUndetermined &&  performed.performType != OtoTimeSpan.PERFORM_TYPE.SLIDE)
                            {
                                OtoStage.Instance.EmitSyncroParticle(marker.transform, marker.syncroPotition, marker.isLeft);
                                OtoStage.Instance.EmitSyncroParticle(targetMarker.transform, targetMarker.syncroPotition, targetMarker.isLeft);

                            }
                        }
                    }
                    break;
            }
        }
        else
        {
            this._execMarker2Termination(time, marker, judge, performed, finished, isFinalMarker, judgedAction);
        }
    }

    /// <summary>
    /// Reports the judge to judgedAction, then acts on the marker. MISS calls OnMissed and returns
    /// without updating LastPerformedMarker. An undetermined span strikes the head. A finished span
    /// clears the line's flick input, strikes the tail and may grant the event item. An unfinished
    /// span calls OnPerforming while the marker is performing.
    /// </summary>
    private void _execMarker2Termination(
        int time, OtoNoteMarker marker,
        OtoJudge judge,OtoTimeSpan performed,
        bool finished, bool isFinalMarker,
        Action<OtoJudge, int, int> judgedAction)
    {
        if (marker == null)
        {
            return;
        }
     
        if (judgedAction != null)
        {
            judgedAction(judge, marker.lineNumber, time);
        }

        if (judge.quality == OtoJudge.QUALITY.MISS)
        {
            marker.OnMissed(time, judge.quality, false);
            return;
        }else
        {
            if (performed.IsUndetermined)
            {
                marker.OnHeadStruck(time, judge.quality ,judge.isSkillSupport);
            }else
            {
                if (finished)
                {
                    OtoInputPort.Instance.SetFlickSuccessed(marker.lineNumber); // 終了した時に入力を消す
                    marker.OnTailStruck(time, judge.quality, judge.isSkillSupport, isFinalMarker);
                    // Items are granted only at or above the configured quality border, compared
                    // as ints; with the default border 3, enum values 3 and up qualify.
                    if ((int)judge.quality >= getItemBorderQuality)
                    {
                        if (marker.Note.eventItemType == OtoEvent.EVENT_ITEM_TYPE.COLOR_ITEM)
                        {

                            this._game.GetEventColorItem(marker.eventItemAttribute, judge.quality);
                            marker.GetItem();

                        }
                        else if (marker.Note.eventItemType == OtoEvent.EVENT_ITEM_TYPE.ID_ITEM)
                        {

                            this._game.GetEventIDItem(marker.Note.itemId, marker.Note.itemIndex, judge.quality);
                            marker.GetItem();
                        }
                    }
                }else
                {
                    if (marker.IsPerforming)
                    {
                        marker.OnPerforming(time, judge.quality, judge.isSkillSupport);

                    }
                }
            }
           
        }

        this._game.LastPerformedMarker = marker;
    }

    /// <summary>
    /// Reads the line's current input time and the marker's performed span, and derives the
    /// finished, pinpoint and final-performance flags. Only GREAT, GOOD, BAD, MISS and IGNORED are
    /// forwarded to _onMarker2Termination; FLICK_PRESS, OUT_OF_RANGE and any other quality are
    /// dropped.
    /// </summary>
    public void OnMarkerTermination(OtoNoteMarker marker, OtoJudge judge,Action<OtoJudge, int, int> judgedAction)
    {
        OtoInput lineInput = OtoInputPort.Instance.lineInput[marker.lineNumber];

        OtoTimeSpan performed = marker.DryInput();
        int now = lineInput.Timestamp2;
        // A support-granted hit on a long or slide head that was never performed gets a span that
        // starts now and ends at int.MinValue, in place of the never span.
        if (judge.isSkillSupport && performed.IsNever && marker.IsInitial)
        {
            if (marker.isLongNote||marker.isSlideNote){
                performed = new OtoTimeSpan(now,int.MinValue);
            }
        }
        bool finished = marker.isReleased;
        bool performedNever = performed.IsNever;
        bool isPinpoint = marker.Note.Spans.IsPinpoint;
        bool isFinalPerformance = finished || isPinpoint || performedNever;

        switch (judge.quality)
        {
            case OtoJudge.QUALITY.GREAT:
                // Arguments are matched by position: finished fills the isFinalPerformance
                // parameter, and isFinalPerformance fills the finished parameter.
                this._onMarker2Termination(now, marker, judge, performed, finished, isPinpoint, isFinalPerformance, judgedAction);
                break;
            case OtoJudge.QUALITY.GOOD:
                this._onMarker2Termination(now, marker, judge, performed, finished, isPinpoint, isFinalPerformance, judgedAction);
                break;
            case OtoJudge.QUALITY.BAD:
                this._onMarker2Termination(now, marker, judge, performed, finished, isPinpoint, isFinalPerformance, judgedAction);
                break;
            case OtoJudge.QUALITY.MISS:
                this._onMarker2Termination(now, marker, judge, performed, finished, isPinpoint, isFinalPerformance, judgedAction);
                break;
            case OtoJudge.QUALITY.IGNORED:
                this._onMarker2Termination(now, marker, judge, performed, finished, isPinpoint, isFinalPerformance, judgedAction);
                break;
           
        }

    }

    /// <summary>
    /// Returns the signed delay in samples of a performance against its expected span, positive
    /// when late, or int.MinValue when there is nothing to judge yet. Without input, a delay
    /// appears only once now passes the expected time plus timeout: expected From 10000, timeout
    /// 4000 and now 14500 give 4500, while now 13000 gives int.MinValue. An undetermined
    /// performance compares start times; any other compares end times.
    /// </summary>
    public int DelayFromTarget3(OtoNoteMarker marker,
        OtoTimeSpan expected, OtoTimeSpan performed,
        int now, int timeout)
    {
        int delay = int.MinValue;

        if (performed.IsNever)
        {
            // perform 入力を認識してないとき
            if (expected.IsUndetermined)
            {
                if (now > expected.From + timeout)
                {
                    delay = now - expected.From;
                }
            }
            else if (expected.HasDuration || expected.IsPinpoint)
            {
                if (now > expected.To + timeout)
                {
                    delay = now - expected.To;
                }
            }
        }
        else if (performed.IsUndetermined)
        {
            // 不確定なぶん－
            delay = performed.From - expected.From;
        }
        else if (performed.HasDuration)
        {
            delay = performed.To - expected.To;
        }
        else
        {
            delay = performed.To - expected.To;
        }
        return delay;
    }

    /// <summary>
    /// Grades a delay by comparing the target windows, scaled by nowTargetSize and the perform
    /// type, with the normal windows shifted by the delay. In order: int.MinValue or SLIDE_THROUGH
    /// gives OUT_OF_RANGE, and a null marker gives IGNORED. Far too early gives OUT_OF_RANGE or
    /// MISS, and too late gives MISS (IGNORED for bonus markers). After that, the inner window
    /// decides GREAT and the outer window GOOD; otherwise a press or release is BAD. Any result
    /// except OUT_OF_RANGE becomes FLICK_PRESS for a flick-press marker.
    /// </summary>
    public OtoJudge.QUALITY Judge3(
            OtoNoteMarker marker, int delayFromTarget, OtoInput input,
            OtoTimeSpan.PERFORM_TYPE performType)
    {
       
        OtoJudge.QUALITY judged = OtoJudge.QUALITY.OUT_OF_RANGE;

        if (delayFromTarget == int.MinValue)
        {
            return OtoJudge.QUALITY.OUT_OF_RANGE;
        }

        OtoTimeSpan normalInner = this._normalInner.WithOffset(delayFromTarget);
        OtoTimeSpan normalOuter = this._normalOuter.WithOffset(delayFromTarget);

        OtoTimeSpan targetOuter = this._targetOuter;
        OtoTimeSpan targetInner = this._targetInner;
        // Both thresholds are the shifted normal inner span; the shifted normal outer span is used
        // only in the too-early and too-late tests.
        OtoTimeSpan thresholdInner = normalInner;
        OtoTimeSpan thresholdOuter = normalInner;

        float performTypeAddThickness = 0f;

        switch (performType)
        {
            case OtoTimeSpan.PERFORM_TYPE.FLICK:
                targetOuter = this._targetOuterFlick;
                targetInner = this._targetInnerFlick;
                break;
            case OtoTimeSpan.PERFORM_TYPE.LONG_RELEASE:
            case OtoTimeSpan.PERFORM_TYPE.PERFECT_SLIDE:
                // Extra scale added to the rates below: 0.08 for long releases and perfect slides,
                // and 4 for slides, which at size 0 makes slide windows five times as wide.
                performTypeAddThickness = 80f / 1000.0f;
                break;
            case OtoTimeSpan.PERFORM_TYPE.SLIDE:
                performTypeAddThickness = 4f;
                break;

            case OtoTimeSpan.PERFORM_TYPE.SLIDE_THROUGH:
                return OtoJudge.QUALITY.OUT_OF_RANGE;
        }

        //判定枠の大きさ
        int size = this.nowTargetSize;

        // For example, a bigger rate of 1.5 on a long release scales both windows by 1.58. Flicks
        // and notes listed in IgnoreJudgeWideNotes keep 1 plus the extra on the outer window, but
        // their inner window is widened in every case.
        if (size > 0)
        {
            //判定枠を広げる
            float checkRate = _targetBigRate + performTypeAddThickness;
            float perfectCheckRate = _targetBigRate + performTypeAddThickness;
            if (performType == OtoTimeSpan.PERFORM_TYPE.FLICK)
            {
                //フリックは判定広げない
                checkRate = 1.0f + performTypeAddThickness;
            }else if(marker != null && IgnoreJudgeWideNotes != null){
                
                if (IgnoreJudgeWideNotes[marker.lineNumber].Contains(marker.VisibleSpan.To))
                {
                    checkRate = 1.0f + performTypeAddThickness;                   
                }

            }

            targetOuter.SetMultiplication(checkRate);
            targetInner.SetMultiplication(perfectCheckRate);

        }
        else if (size < 0)
        {
            //判定枠を小さくする
            targetOuter.SetMultiplication(_targetSmallRate + performTypeAddThickness);
            targetInner.SetMultiplication(_targetSmallRate + performTypeAddThickness);

        }
        else
        {
            //判定枠そのまま
            targetOuter.SetMultiplication(1.0f + performTypeAddThickness);
            targetInner.SetMultiplication(1.0f + performTypeAddThickness);

        }

     

        if (marker == null)
        {
            // 空打ち判定
            return OtoJudge.QUALITY.IGNORED;
        }

        // Too early: the input lies more than 2400 samples beyond the outer windows, before the
        // target. A marker not yet performing stays OUT_OF_RANGE; a performing one misses, except
        // a slide that is not being released.
        if (targetOuter.From > normalOuter.To + 2400)
        {
            if (!marker.IsPerforming)
            {
                judged = OtoJudge.QUALITY.OUT_OF_RANGE;
            }
            else
            {

                if (marker.isSlideNote)
                {
                    //離した時の処理
                    if (input.Type == OtoInput.TYPE.RELEASE)
                    {
                        judged = OtoJudge.QUALITY.MISS;
                    }else
                    {
                        judged = OtoJudge.QUALITY.OUT_OF_RANGE;
                    }
                   
                }
                else
                {
                    judged = OtoJudge.QUALITY.MISS;
                }
            }
        }
        else if (targetOuter.To < normalOuter.From)
        {
            // Reached when the shifted normal outer window begins after the target outer window
            // ends, i.e. the input is too late.
            if (marker is OtoBonusMarker)
            {
                judged = OtoJudge.QUALITY.IGNORED;
            }else
            {
                
                judged = OtoJudge.QUALITY.MISS;
            }
        }
        else if (targetInner.Covers(thresholdInner))
        {
            //一番内側のサイズの場合
            judged = OtoJudge.QUALITY.GREAT;
        }
        else if (targetOuter.Covers(thresholdOuter))
        {
            judged = OtoJudge.QUALITY.GOOD;
        }
        else
        {
            // Between the windows, only an actual press or release counts as BAD; any other input
            // stays OUT_OF_RANGE.
            if (input.Type == OtoInput.TYPE.PRESS ||input.Type == OtoInput.TYPE.RELEASE)
            {
                judged = OtoJudge.QUALITY.BAD;
            }else
            {     
                judged = OtoJudge.QUALITY.OUT_OF_RANGE;
            }
        }

        if (judged != OtoJudge.QUALITY.OUT_OF_RANGE)
        {
            // This replaces every quality that reaches here, MISS and IGNORED included.
            if (marker.isFlickPress)
            {
                judged = OtoJudge.QUALITY.FLICK_PRESS;
            }
        }
       
        return judged;
    }

    /// <summary>
    /// Holds the last mapped attribute, so an event type other than red, green or blue reapplies it
    /// and changes nothing.
    /// </summary>
    private OtoAttribute.ATTRIB newAttribute;

    public void SetPeriodEvent(OtoPeriodEvent period)
    {
        switch (period.eventType)
        {
            case OtoPeriodEvent.EVENT_TYPE.RED:
                this.newAttribute = OtoAttribute.ATTRIB.RED;
                break;
            case OtoPeriodEvent.EVENT_TYPE.GREEN:
                this.newAttribute = OtoAttribute.ATTRIB.GREEN;
                break;
            case OtoPeriodEvent.EVENT_TYPE.BLUE:
                this.newAttribute = OtoAttribute.ATTRIB.BLUE;
                break;
        }

        // The stage is notified only when the attribute actually changes; AddMarker reads
        // nowAttribute for markers added afterwards.
        if (this.newAttribute != this.nowAttribute)
        {
            this.nowAttribute = this.newAttribute;
            OtoStage.Instance.ChangeAttribute(this.nowAttribute);
        }
    }

    /// <summary>
    /// Adds to the level rather than setting it: +1 then −1 returns to the normal windows. Judge3
    /// uses only the sign.
    /// </summary>
    public void SetJudgeSize(int pow)
    {
        this.nowTargetSize += pow;
    }

    /// <summary>
    /// The support line is chosen once, at random among the sub-timelines (Random.Range on ints
    /// excludes the upper bound). It is kept when the mode is switched off and back on;
    /// InitMarkerManager clears it.
    /// </summary>
    public void SetSupportFlg(bool isActive)
    {
        this.isSupportTapMode = isActive;
        if (this.supportTapLine < 0)
        {
            this.supportTapLine = UnityEngine.Random.Range(0, OtoGameRunner.Instance.Game.Conf.TimeLineSub.Length);
            this.supportLineIsLeft = IsLeft(this.supportTapLine);
        }
    }

    /// <summary>
    /// Stores the flag for markers added later and applies it now to every non-null in-use marker.
    /// </summary>
    public void SetVisibleMarker(bool isVisible)
    {

        this.isVisibleMarker = isVisible;
        for (int poolCounter = 0; poolCounter < this._marker2Pools.Length; ++poolCounter)
        {
            OtoMarker2Pool pool = this._marker2Pools[poolCounter];

            for (int markerCounter = 0; markerCounter < pool.InUseObjects.Count; ++markerCounter)
            {
                if (pool.InUseObjects[markerCounter] != null)
                {
                     pool.InUseObjects[markerCounter].SetVisible(isVisible);
                }
                
            }
        }
    }

}
