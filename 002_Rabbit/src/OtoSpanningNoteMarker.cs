/*
 * Abstract base for long notes with a head, a tail and a line drawn between them. OnHeadStruck,
 * OnPerforming, OnMissed, OnTailStruck and OnIgnored move State from WAITING to PERFORMING and
 * then into a disappearing state, show or hide the hold circle, and queue or stop the hold effect.
 * UpdateAppearance starts a queued hold effect on its second call after the request. Game, beat
 * clock and tempo come through static properties from the OtoGameRunner singleton. InitLine
 * allocates the point arrays, and SetLinePosition stores nothing until it has run.
 */
using UnityEngine;
using System;

// ロングノーツ
public abstract class OtoSpanningNoteMarker : OtoNoteMarker
{
    protected static OtoGame _game
    {
        get { return OtoGameRunner.Instance.Game; }
    }

    protected static OtoBeatClock _beatClock
    {
        get { return OtoGameRunner.Instance.BeatClock; }
    }

    protected static OtoTempo _tempo
    {
        get { return _beatClock.Tempo; }
    }

    /// <summary>
    /// Counts half beats: whole beats are doubled and one is added when the fraction reaches 0.5.
    /// For example, 3.7 beats gives 3*2+1 = 7 and 3.2 gives 6. halfBeat is always true here.
    /// </summary>
    protected int _beatCount
    {
        get
        {
            bool halfBeat = true;
            double beat = _beatClock.CountedBeats;

            int nowbeatcount = (int)System.Math.Floor(beat);
            var beatdecimal = (float)beat - nowbeatcount;

            if (halfBeat)
            {
                nowbeatcount *= 2;
                if (beatdecimal >= 0.5f)
                    nowbeatcount += 1;
            }

            return nowbeatcount;
        }
    }

    public Transform _head;
    public Transform _tail;
    public OtoAnimatedAlphaPlural _tailAlpha;
    public SpriteRenderer tailSprite;
    public SpriteRenderer tailLightSprite;

    public Transform _midd;

    // プロパティ

    public override bool isLongNote
    {
        get { return true; }
    }
    public override bool isSyncroMarker
    {
        // A note counts as a sync marker only while it has a paired double target, the option asks
        // for sync taps and the note has not been released.
        get { return this.DoubleTargetMarker != null && MusicOptionData.needSyncroTap && !this.isReleased; }
    }

    // 内部

    public LineSpriteDrower _spriteLine;

    // 線用の位置指定座標
    protected Vector3[] _vectorPositions;
    /// <summary>
    /// Widths that match _vectorPositions index by index; InitLine sizes both arrays to MiddleCount
    /// + 2.
    /// </summary>
    protected float[] _vectorWides;
    public int MiddleCount = 3;
    public bool useMid = false;
    protected float perMiddleCount;
    protected float performingVolume;

    public GameObject circle;



    protected Transform _localPositionConverter;

    /// <summary>
    /// Time at which a tail strike, ignore or miss started the disappearing state; it is also
    /// passed to GetFlickBullet.
    /// </summary>
    protected int _disappearingStartTime;
    protected int _prevTime;
    protected int _lastBeat;
    protected float _invBeatDuration;

    /// <summary>
    /// Number of UpdateAppearance calls to wait before a queued hold effect starts;
    /// MakeLongNoteEffect resets it to 1.
    /// </summary>
    protected int holdWaitCount = 1;

    protected bool _isTaped;
    public bool _isFlick;
    public Sprite normalLineSprite;
    public Sprite[] flickLineSprites;

    /// <summary>
    /// Set when a miss arrives while WAITING, which moves the note to PERFORMING instead of ending
    /// it.
    /// </summary>
    protected bool isHeadMissedPerforming;

    protected bool reserveHoldEffect;
    protected int reserveHoldeEffectLineNum;
    protected OtoJudge.QUALITY reserveHoldEffectQuality;

    //フリック切れ時のフリック状態保存用
    protected Vector2 prevFlick;

    //計算用ベクター
    private Vector3 posCompute;
    
    protected virtual void _initializeLine()
    {
        _prevTime = int.MinValue;
        _lastBeat = 0;

        if (_beatClock != null)
        {
            // When there is no beat clock, _invBeatDuration keeps its previous value.
            _invBeatDuration = (float)_tempo.InvSamplesPerBeat;
        }

        _disappearingStartTime = 0;

        _isTaped = false;

        if (this.Note != null) _isFlick = this.Note.isFlick;

        _initializeAppearance();

        // The hold circle stays hidden until OnHeadStruck shows it.
        circle.SetActive(false);
    }

    protected void InitLine()
    {
        // Without middle points the line has two points and perMiddleCount becomes 1. With the
        // default MiddleCount of 3 there are 5 points and perMiddleCount is 0.25.
        if(useMid == false)
        {
            MiddleCount = 0;
        }

        var poscount = MiddleCount + 2;
        perMiddleCount = 1f / (MiddleCount + 1);

        _vectorPositions = new Vector3[poscount];
        _vectorWides = new float[poscount];

        // Reads _isFlick as it stands at this moment to choose the flick or the normal line
        // sprite.
        ChangeSpriteLine();
    }

    protected virtual void ChangeSpriteLine()
    {
        if (_spriteLine != null)
        {
            if (_isFlick)
            {
                _spriteLine.ChangeSprite(flickLineSprites);
            }
            else
            {
                _spriteLine.ChangeSprite(normalLineSprite);
            }
        }
    }

    public override void InitLineColor()
    {
        var isInnner = lineNumber == 0 || lineNumber == 3;

        if (_mysprite != null) _mysprite.color = isInnner ? Color.white : innerLineMarkerColor;
        if (tailSprite != null) tailSprite.color = isInnner ? Color.white : innerLineMarkerColor;
    }

    public override void InitScale(float size)
    {
        base.InitScale(size);

        if (tailSprite != null)
            tailSprite.transform.localScale = new Vector3(size, size);

        if (tailLightSprite != null)
        {
            // The tail light starts at its minimum scale and takes its position and angle for this
            // line from lightPositionList and lihgtAngleList, indexed by lineNumber.
            tailLightSprite.transform.localScale = lightScaleMin;
            tailLightSprite.transform.localPosition = lightPositionList[this.lineNumber];
            tailLightSprite.transform.localEulerAngles = new Vector3(0, 0, lihgtAngleList[this.lineNumber]);
        }
    }

    protected void _initializeAppearance()
    {
        _head.gameObject.SetActive(true);
        _tail.gameObject.SetActive(true);
        if(tailLightSprite) tailLightSprite.gameObject.SetActive( isVisible );

        if (_localPositionConverter == null)
            _localPositionConverter = new GameObject("LocalPosition Converter").transform;

        _localPositionConverter.parent = this.transform.parent;

        this.isHeadMissedPerforming = false;
    }

    public override void UpdateAppearance(int time)
    {
        base.UpdateAppearance(time);

        if (reserveHoldEffect)
        {
            // With holdWaitCount at 1, the first call after the request only brings it down to 0,
            // and the second call starts the effect.
            if (holdWaitCount > 0)
            {
                holdWaitCount--;
            }
            else
            {
                OtoStage.Instance.UI.ActivateHoldEffect(reserveHoldEffectQuality, reserveHoldeEffectLineNum, false);
                reserveHoldEffect = false;
            }
        }
    }

    protected void MakeFlickBullet(OtoJudge.QUALITY quality, int linenum)
    {
        // Effect variant 1 is used for GREAT and 0 for every other quality.
        int efectInt = 0;

        //GREATの場合は
        if (quality == OtoJudge.QUALITY.GREAT)
        {
            efectInt = 1;
        }

        // Slow devices skip the flick effect and the bullet and only play the flick sound.
        if(!OtoGameRunner.Instance.Game.Conf.IsSlowDevice)
        {
            OtoStage.Instance.UI.ActivateFlickEffect(OtoGameRunner.Instance.Game, quality, efectInt, linenum);

            var bullet = GetFlickBullet(OtoStage.Instance, quality, this._disappearingStartTime);
            bullet.transform.position = _mysprite.transform.position;
            bullet.InitBullet(OtoFlickBullet.MARKER_TYPE.FLICK, prevFlick);
        }
        else
        {
            OtoGameRunner.Instance.Game.PlayFlickFlashSound(quality);
        }
    }

    protected virtual void MakeLongNoteEffect(OtoJudge.QUALITY quality)
    {
        // BADならエフェクトを出さない
        if (quality == OtoJudge.QUALITY.BAD)
            return;

        // The effect is queued here rather than started; UpdateAppearance starts it after the
        // wait, on the line recorded at this point.
        holdWaitCount = 1;
        this.reserveHoldEffect = true;
        this.reserveHoldEffectQuality = quality;
        this.reserveHoldeEffectLineNum = this.lineNumber;
    }


    protected float GetPerformingSeVolume(float tailDistance)
    {
        var breadthDistance = 0.2f;// クロスフェードがかかる時間
        var maxVolume = 5f;// 値が1を超えているが最大音量以上にはならないよ
        // Volume rises linearly over the last 0.2 of tail distance, so 0.1 gives 0.5 and 0.2 gives
        // 1.0; any larger distance returns 1.
        if (tailDistance <= breadthDistance)
        {
            return maxVolume * tailDistance;
        }
        else
        {
            return 1f;
        }

    }

    protected void ObjectUpdate(Transform target, SpriteRenderer targetSprite, float distance, Vector3 position)
    {
        // While performing, a point closer than adjustDistance is pinned to the line's
        // sub-timeline anchor instead of taking the given position.
        if (this.State == OtoMarker2.STATE.PERFORMING && distance < this.adjustDistance)
        {
            distance = this.adjustDistance;
            posCompute = OtoStage.Instance.Anchors.TimelineSub[this.lineNumber].position;
            target.position = posCompute;
        }
        else
        {
            target.position = position;
        }

    }

    protected void ObjectUpdate(Transform target, SpriteRenderer targetSprite, float distance)
    {
        if (this.State == OtoMarker2.STATE.PERFORMING && distance < this.adjustDistance)
        {
            distance = this.adjustDistance;
            posCompute = OtoStage.Instance.Anchors.TimelineSub[this.lineNumber].position;
            target.position = posCompute;
        }
        else
        {
            // This overload uses the same pinning rule but computes the unpinned position from the
            // timeline distance.
            target.position = this.GetPositionFromTimeLine(distance);
        }

    }

    protected void SetLinePosition(int index, float width, Vector3 worldPosition)
    {
        // Indices past the arrays, and calls made before InitLine, are ignored without error.
        if (_vectorPositions != null && _vectorPositions.Length > index)
        {
            _vectorPositions[index] = worldPosition;
            _vectorWides[index] = width;
        }
    }

    public Vector3 GetWorldHeadPosition()
    {
        return _head.position;
    }

    // 時間による位置を、ゲーム画面上の絶対位置に変換して取得する
    protected Vector3 GetPositionFromTimeLine(float distance)
    {
        posCompute = Position(this.UseDistance(distance));

        _localPositionConverter.localPosition = new Vector3(posCompute.x, posCompute.y, posCompute.z);

        return _localPositionConverter.position;
    }

    public override void SetDoubleTarget(OtoNoteMarker target, bool isMain = false)
    {
        base.SetDoubleTarget(target, isMain);
    }

    public override void OnHeadStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
    {
        // The wake sound plays only for a non-BAD head hit that arrives while the note is still
        // WAITING.
        if (this.State == STATE.WAITING){
            if (quality != OtoJudge.QUALITY.BAD)
            {
                OtoGameRunner.Instance.Game.PlayLongMarkerAwakeSound();
            }
        }

        // State becomes PERFORMING whatever it was before.
        State = OtoMarker2.STATE.PERFORMING;

        this.PopupRewardBanner(quality, isSkillSupport);
        //(円を表示)
        circle.SetActive(true);

        //(ホールドエフェクトを出す)
        MakeLongNoteEffect(quality);
    }

    public override void OnTailStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false, bool isFinalMarker = false)
    {
        // Without a Note, the tail strike does nothing and State stays unchanged.
        if (Note == null) return;

        State = OtoMarker2.STATE.STRUCK_DISAPPEARING;
        _disappearingStartTime = time;

        this.OnDisapearMareker();

        //バナー
        OtoStage.Instance.ActivateRewardBanner(quality, this.lineNumber, OtoStage.Instance.Anchors.TimelineSub[this.lineNumber].position, isSkillSupport, false);

        //エフェクト
        EmitTailEffect(quality, lineNumber, isFinalMarker);

        //(円を非表示)
        circle.SetActive(false);
        OtoStage.Instance.SetTargetMarkerPerformed(this.lineNumber);

        //(ホールドエフェクトの停止)
        DeleatLongNoteEffect();
    }

    protected void EmitTailEffect(OtoJudge.QUALITY quality, int linenum, bool isFinalMarker = false, bool isSkillSupport = false)
    {
        // GREAT and GOOD count as awake, and finish particles need both the final-marker flag and
        // an awake quality. _gotFinishNotePerformed is overwritten on every tail effect, so a
        // non-final tail sets it back to false.
        bool isAwake = quality == OtoJudge.QUALITY.GREAT || quality == OtoJudge.QUALITY.GOOD;
        bool finish = isFinalMarker;
        _game._gotFinishNotePerformed = finish;

        _emitTailParticles(quality, finish && isAwake, linenum);

        if (_isFlick)
        {
            MakeFlickBullet(quality, linenum);
        }

        // A flick tail with GREAT or GOOD skips the press sound; every other case plays it.
        if (!_isFlick || !isAwake)
            OtoGameRunner.Instance.Game.PlayMarkerSound(quality, OtoInput.TYPE.PRESS);
    }

    protected virtual void DeleatLongNoteEffect()
    {
        OtoStage.Instance.UI.EndHoldEffect(this.lineNumber, false);
    }

    public override void OnIgnored(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
    {
        State = OtoMarker2.STATE.IGNORED_DISAPPEARING;
        _disappearingStartTime = time;
        OnDisapearMareker();
    }

    public override void OnPerforming(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
    {
        _emitFillerParticles();
    }

    protected virtual void _emitFillerParticles()
    {
    }

    protected virtual void _emitTailParticles(OtoJudge.QUALITY quality, bool finish = false, int linenum = int.MinValue)
    {
        // Any negative line number, including the int.MinValue default, falls back to this
        // marker's line.
        if (linenum < 0) linenum = this.lineNumber;

        var stage = OtoStage.Instance;

        int level = this.GetLevel(finish, quality);
        // A negative level from Judge2Level emits nothing, while a finish always uses level 0.
        if (level < 0)
            return;

        bool normal = !finish;

        // Normal particles are tinted with the marker colour, and finish particles get
        // Color.clear.
        var rewardColor = normal ? this.Color : Color.clear;

        stage.EmitNormalParticlePool(
            finish, _game.GetGimicLevel(),
            level, stage.UIRoot, stage.Anchors.TimelineSub[linenum].position, stage.Anchors.TimelineSub[linenum].localScale,
            rewardColor
        );
    }

    protected int GetLevel(bool finish, OtoJudge.QUALITY quality)
    {
        return finish ? 0 : OtoStage.Judge2Level(quality);
    }

    public override void OnMissed(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
    {
        this.PopupRewardBanner(quality, isSkillSupport);

        // A first miss while WAITING keeps the note alive in PERFORMING and marks it as tapped. A
        // miss in any other state ends the note, hiding the circle and stopping the hold effect.
        if (State == OtoMarker2.STATE.WAITING)
        {
            State = OtoMarker2.STATE.PERFORMING;
            _isTaped = true;
            this.isHeadMissedPerforming = true;
        }
        else
        {
            State = OtoMarker2.STATE.MISSED_DISAPPEARING;
            _disappearingStartTime = time;
            this.OnDisapearMareker();

            circle.SetActive(false);

            DeleatLongNoteEffect();
        }

        // The press sound plays for every miss, in both branches.
        OtoGameRunner.Instance.Game.PlayMarkerSound(quality, OtoInput.TYPE.PRESS);
    }
}
