/*
 * Turns per-lane tap, touch and drag signals into one OtoInput per lane each frame. Callers feed
 * raw state through SetTargetPush, SetTargetTouch and SetTargetDrag. In then compares each lane's
 * tap flag with the previous frame's to classify it as PRESS, HOLDING, RELEASE or IDLE, and
 * attaches the lane's flick direction and the mouse position. InitLineTypes must run before any
 * per-lane method, because it allocates the per-lane arrays. A flick marked through
 * SetFlickSuccessed is suppressed until the lane reaches RELEASE or IDLE.
 */
using UnityEngine;

public struct OtoInput
{
    public enum FLICKTYPE
    {
        LEFT,
        RIGHT,
        UP,
        DOWN,
        /// <summary>
        /// Count of the four directions above it. OFFSET means no flick was detected.
        /// </summary>
        SIZE,

        OFFSET, //フリック検出なし
        ALL,

    };
    public enum TYPE
    {
        IDLE,
        PRESS,
        HOLDING,
        RELEASE,
    }

    public OtoInput(TYPE type, FLICKTYPE ftype, int timestamp2, Vector2 coord)
    {
        // Clearing the whole struct first lets the constructor assign the auto-properties, and it
        // leaves inputVector at zero.
        this = default(OtoInput);
        Type = type;
        FlickType = ftype;
        Timestamp2 = timestamp2;
        SkillCalled = false;
        Coord = coord;
    }
    public OtoInput(TYPE type, int timestamp2, Vector2 coord)
        : this(type, FLICKTYPE.OFFSET, timestamp2, coord)
    {}
    public OtoInput(TYPE type, int timestamp2)
        : this(type, timestamp2, Vector2.zero)
    {}

    public TYPE Type
    {
        get;
        set;
    }
    public FLICKTYPE FlickType
    {
        get;
        set;
    }
    public int Timestamp2
    {
        get;
        private set;            ///< msec
    }
    public Vector2 Coord
    {
        get;
        private set;
    }
    public Vector2 inputVector
    {
        get;
        set;
    }
    public bool SkillCalled;

    /// <summary>
    /// An all-default value: IDLE type, LEFT flick (the first enum member), timestamp 0 and zero
    /// coordinates.
    /// </summary>
    static public OtoInput Null()
    {
        return default(OtoInput);
    }

    public override string ToString()
    {
        return string.Format("{{type = {0}, timestamp = {1}, coord = {2}}}",
            Type, Timestamp2, Coord);
    }

    /// <summary>
    /// Compared per axis against a drag delta in checkFlick. Both thresholds hold 0.02, so
    /// isHolding does not change the outcome.
    /// </summary>
    public const float flickThreshold = 0.02f;
    public const float holdingFlickThreshold = 0.02f;
}



/**
  *  入力感度送受信クラス
  *  
  */
public class OtoInputPort
{
    /// <summary>
    /// Frame of the last In call. Because Initialize sets it, an In call in the same frame as
    /// construction skips detection.
    /// </summary>
    protected int _lastFrame;               ///< 前回の更新時間

    protected bool[] _lineTap;              ///< タップ状態
    protected bool[] _lineTapPrev;          ///< 1frame前のタップ状態
    protected bool[] _lineTouch;            ///< タッチ状態
    protected bool[] _lineTouched;          ///< 1frame前のタッチ状態
    protected bool[] _linePerformed;        ///< 連続コール防止Var
    protected OtoInput.FLICKTYPE[] _lineFlick;         ///< フリック
    protected bool[] _ButtonHoldPrev;

    public OtoInput[] lineInput
    {
        get;
        private set;
    }

    string[] buttonNameList = new string[] { "Fire1", "Fire2", "Fire3", "Fire4" };

    /// <summary>
    /// Per-lane flag set once a flick is consumed. While it is set, checkFlick reports OFFSET.
    /// </summary>
    public bool[] flickSuccessed;

    static OtoInputPort _instance;
    static public OtoInputPort Instance
    {
        get
        {
            if( _instance == null )
                _instance = new OtoInputPort();

            return _instance;
        }
    }

    OtoInputPort()
    {
        Initialize();
    }

    public void Initialize()
    {
        _lastFrame = Time.frameCount;
    }

    public void InitLineTypes(int linecnt)
    {
        _lineTap = new bool[linecnt];
        _lineTapPrev = new bool[linecnt];
        _lineTouch = new bool[linecnt];
        _lineTouched = new bool[linecnt];
        _linePerformed = new bool[linecnt];
        _lineFlick = new OtoInput.FLICKTYPE[linecnt];
        lineInput = new OtoInput[linecnt];
        flickSuccessed = new bool[linecnt];

        for( int i = 0; i < linecnt; ++i )
        {
            lineInput[ i ] = default( OtoInput );
            _lineTap[ i ] = false;
            _lineTapPrev[ i ] = false;
            _linePerformed[ i ] = false;
            _lineFlick[i] = OtoInput.FLICKTYPE.OFFSET;
            flickSuccessed[i] = false;
        }

        _ButtonHoldPrev = new bool[linecnt];
        for (int i = 0; i < linecnt; ++i)
        {
            _ButtonHoldPrev[i] = false;
        }
    }

    public void SetTargetTouch(bool isTouch, int linenum)
    {
        if(_lineTouch.Length > linenum )
        {
            // The old value is shifted into _lineTouched before the new one is stored, so
            // wasTouched reports the state from before the last call.
            _lineTouched[linenum] = _lineTouch[linenum];
            _lineTouch[linenum] = isTouch;
        }
    }

    public bool isTouching(int linenum)
    {
        return (_lineTouch.Length > linenum && _lineTouch[linenum]);
    }

    public bool wasTouched(int linenum)
    {
        return (_lineTouched.Length > linenum && _lineTouched[linenum]);
    }
    
    public void SetTargetPush(bool isTap, int linenum)
    {
        if(_lineTap.Length > linenum )
        {
            _lineTap[linenum] = isTap;
            // Letting go clears the drag vector so it does not carry into the next press.
            if (!isTap)
            {
                lineInput[linenum].inputVector = Vector2.zero;
            }
        }
    }

    public void ResetTargetDrag(int linenum)
    {
        _lineFlick[linenum] = OtoInput.FLICKTYPE.OFFSET;
    }

    public void SetTargetDrag( Vector2 delta , int linenum )
    {
        if(_lineFlick.Length > linenum )
        {
            lineInput[linenum].inputVector = delta;
            // The delta stays on the lane's stored input, and the derived direction is picked up
            // by the next In.
            _lineFlick[linenum] = checkFlick(delta, linenum);
        }
    }

    public OtoInput GetLineInput(int linenum)
    {
        // A lane past the end gets the default OtoInput instead of an index error.
        return (linenum >= lineInput.Length ) ? OtoInput.Null() : lineInput[linenum];
    }

    public OtoInput[] In( int now )
    {
        int curFrame = Time.frameCount;

        // Detection runs at most once per frame. Repeat calls in the same frame return the array
        // unchanged.
        if (curFrame != _lastFrame)
        {
            if (lineInput != null)
            {
                for (int lp = 0; lp < lineInput.Length; lp++)
                {
                    // The rebuilt OtoInput starts with a zero inputVector, so the drag vector is
                    // saved here and restored after the rebuild.
                    Vector2 inputVec = lineInput[lp].inputVector;

                    lineInput[lp] = _detectLineInput(lp, now);

                    lineInput[lp].inputVector = inputVec;

                    // Clearing the flag here lets the lane flick again on its next touch.
                    if (lineInput[lp].Type == OtoInput.TYPE.RELEASE ||
                        lineInput[lp].Type == OtoInput.TYPE.IDLE)
                    {
                        flickSuccessed[lp] = false;
                    }
                }
            }
        }

        _lastFrame = curFrame;

        return lineInput;
    }

    protected OtoInput _detectLineInput( int linenum , int timestamp )
    {
        bool isHold = _lineTap[linenum];
        bool isHoldprev = _lineTapPrev[linenum];
        bool isPress = ( isHold && !isHoldprev );

        // Storing the current tap after reading it moves the edge detection forward once per In. A
        // true after a false gives PRESS, later trues give HOLDING, and the first false gives
        // RELEASE.
        _lineTapPrev[ linenum ] = isHold;

        return _detectMouseInput( isPress, isHold, isHoldprev, _lineFlick[linenum], timestamp );
    }

    protected OtoInput _detectMouseInput( bool isPress , bool isHold , bool isHoldPrev , OtoInput.FLICKTYPE flicktype , int timestamp )
    {
        OtoInput.TYPE type = OtoInput.TYPE.IDLE;

        if( isPress )
        {
            type = OtoInput.TYPE.PRESS;
        }
        else if( isHold )
        {
            type = OtoInput.TYPE.HOLDING;
        }
        else if(!isHold && isHoldPrev )
        {
            type = OtoInput.TYPE.RELEASE;
        }

        // The position is read from Input.mousePosition for every lane and is left at zero for
        // IDLE.
        Vector2 mousepos = Vector2.zero;
        if( type != OtoInput.TYPE.IDLE )
        {
            mousepos = Input.mousePosition;
        }

        return new OtoInput( type , flicktype , timestamp , mousepos );
    }

    public OtoInput.FLICKTYPE checkFlick(Vector2 deltaPos, int lineNum, bool isHolding = false)
    {
        // A lane that has already flicked reports no direction until In clears its flag.
        if (flickSuccessed[lineNum])
        {
            return OtoInput.FLICKTYPE.OFFSET;
        }

        float flickThreshold = (!isHolding) ? OtoInput.flickThreshold : OtoInput.holdingFlickThreshold;

        // Horizontal is checked first: a delta of (0.03, 0.05) returns RIGHT even though y is
        // larger.
        if (deltaPos.x > flickThreshold)
        {
            return OtoInput.FLICKTYPE.RIGHT;
        }
        else if (deltaPos.x < -flickThreshold)
        {
            return OtoInput.FLICKTYPE.LEFT;
        }
        else if (deltaPos.y > flickThreshold)
        {
            return OtoInput.FLICKTYPE.UP;
        }
        else if (deltaPos.y < -flickThreshold)
        {
            return OtoInput.FLICKTYPE.DOWN;
        }
        return OtoInput.FLICKTYPE.OFFSET;
    }

    public void SetFlickSuccessed(int lineNum)
    {
        if (flickSuccessed.Length > lineNum)
        {
            flickSuccessed[lineNum] = true;
            // Also drops the pending direction, so the next In reports OFFSET for this lane.
            _lineFlick[lineNum] = OtoInput.FLICKTYPE.OFFSET;
        }
    }


    public string TouchToString(Touch touch)
    {
        string str;

        int id = touch.fingerId;
        Vector2 pos = touch.position;
        Vector2 deltpos = touch.deltaPosition;
        float dt = touch.deltaTime;
        int numTaps = touch.tapCount;
        TouchPhase phase = touch.phase;

        // deltaTime is in seconds and is multiplied by 1000 to print milliseconds.
        str = "[" + id + "]: phase = " + phase
            + ", tapCount = " + numTaps
            + ", deltaTime = " + dt * 1000.0f + "ms"
            + ", deltaPos = " + deltpos
            + ", pos = " + pos;

        return str;
    }

    public void Log(string str)
    {
        System.Console.WriteLine(str);
    }

    public void DumpTouches(float now, int nowInSamples)
    {
        float time = Time.time;
        float dt = Time.deltaTime;
        int frameCount = Time.frameCount;
        // Nothing is logged when there are no touches. Otherwise one frame header is written,
        // followed by one line per touch. now and nowInSamples are only printed.
        if( Input.touchCount == 0 )
            return;

        Touch[] touches = Input.touches;

        Log("frame[" + frameCount + "]: time = " + time
            + ", deltaTime = " + dt*1000.0f + "ms"
            + ", touchCount = " + touches.Length
            + ", now = " + now
            + ", now [int] = " + nowInSamples
            );

        foreach( Touch touch in touches )
        {
            Log("  touch" + TouchToString(touch));
        }
    }

    public void IOSPluginTest()
    {

    }
}
