/*
 * Records the result of judging one note: a quality plus timing values, with isTaped and isJudged
 * derived from quality each time it is set.
 */
using System.Collections.Generic;

public class OtoJudge
{
	public enum QUALITY : int
	{
		IGNORED = 0, // 音符が処理されなかった
		OUT_OF_RANGE = -1,
		FLICK_PRESS = -2,
        MISS = 1,
		BAD = 2,
		GOOD = 3,
		GREAT = 4,
		BEFORE = -3, // まだ判定していない
		DAMAGED = -4, // フリックの被弾
	}

	/// <summary>
	/// Equality and hash both follow the underlying int value of the enum.
	/// </summary>
	public class QualityCompare : IEqualityComparer<QUALITY>
	{
        public bool Equals(QUALITY a, QUALITY b) { return (a == b); }
		public int GetHashCode(QUALITY obj) { return (int)obj; }
	};
	
	
	QUALITY _quality;
	public int delay;
	public int performedTime;
	public int expectedTime;
    public bool isTaped
    {
        get;
        private set;
    }
    public OtoTimeSpan.PERFORM_TYPE performedType;
    public bool isSkillSupport;
    public bool isJudged
    {
        get;
        private set;
    }
	
    /// <summary>
    /// ノートタイミングのエンコア値用
    /// </summary>
	public float flickBonus = 1f;

	public OtoJudge ()
	{
		Reset ();
	}

	public void Reset ()
	{
		// Goes through the quality setter, which already clears both flags before they are cleared
		// explicitly below.
		quality = QUALITY.OUT_OF_RANGE;
		delay = 0;
		performedTime = 0;
		flickBonus = 1f;
		isSkillSupport = false;
        isTaped = false;
        expectedTime = 0;
        isJudged = false;
        performedType = OtoTimeSpan.PERFORM_TYPE.NORMAL;
	}

	public QUALITY quality {
		set {
			_quality = value;
			// BAD, GOOD and GREAT count as tapped and judged; IGNORED and MISS as judged only;
			// every other value, including BEFORE and DAMAGED, as neither.
			switch (_quality) {
			    case QUALITY.BAD:
			    case QUALITY.GOOD:
			    case QUALITY.GREAT:
                    isTaped = true;
                    isJudged = true;
				    break;
			    case QUALITY.IGNORED:
                case QUALITY.MISS:
                    isJudged = true;
                    isTaped = false;
                    break;

				case QUALITY.FLICK_PRESS:
				case QUALITY.OUT_OF_RANGE:
				default:
                    isJudged = false;
                    isTaped = false;
				    break;
			}

		}
		get {
			return _quality;
		}
	}
    
    public bool hasExpectedTime
    {
        get
        {
            // int.MaxValue marks a missing expected time; Reset sets 0, which counts as having
            // one.
            return expectedTime < int.MaxValue;
        }
    }

    public bool checkFlg
    {
        get
        {
            // A performedTime of 0 reads as not performed, so a performance recorded at time 0 is
            // indistinguishable from none.
            return performedTime != 0;
        }
    }

	public override string ToString ()
	{
		return string.Format ("[OtoJudge: quality={0},flickBonus={1},performedType={2}]", quality, flickBonus, performedType);
	}
}
