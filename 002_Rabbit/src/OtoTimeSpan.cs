using System;

/// <summary>
/// 時間幅（サンプル単位）.
/// From == To is a single point (pinpoint), To == int.MinValue a span whose end is not known yet
/// (undetermined, e.g. a press not yet released), and Never a span that never happens.
/// </summary>
[Serializable]
public struct OtoTimeSpan : IComparable<OtoTimeSpan>
{
	/// <summary>
	/// 入力の種類. Judge3 picks the judgement windows by it.
	/// </summary>
	public enum PERFORM_TYPE
	{
		NORMAL,
		FLICK,
		LONG_RELEASE,
		SLIDE,
		PERFECT_SLIDE,
		SLIDE_THROUGH,
	}

	public int From;
	public int To;
	public PERFORM_TYPE performType;

	/// <summary>
	/// 発生しない時間幅.
	/// </summary>
	public static OtoTimeSpan Never
	{
		get { return new OtoTimeSpan(int.MaxValue, int.MinValue); }
	}

	public OtoTimeSpan(int from, int to)
	{
		From = from;
		To = to;
		performType = PERFORM_TYPE.NORMAL;
	}

	/// <summary>
	/// 一点の時間幅.
	/// </summary>
	public OtoTimeSpan(int at)
		: this(at, at)
	{
	}

	public bool IsNever
	{
		get { return From == int.MaxValue && To == int.MinValue; }
	}

	/// <summary>
	/// 始まりだけ決まっていて終わりが未定.
	/// </summary>
	public bool IsUndetermined
	{
		get { return To == int.MinValue && !IsNever; }
	}

	public bool IsPinpoint
	{
		get { return From == To; }
	}

	public bool HasDuration
	{
		get { return From < To && To != int.MinValue; }
	}

	/// <summary>
	/// To - From, in samples.
	/// </summary>
	public long Duration
	{
		get { return (long)To - From; }
	}

	/// <summary>
	/// time が From 以上 To 以下にあるか.
	/// </summary>
	public bool Covers(int time)
	{
		return From <= time && time <= To;
	}

	/// <summary>
	/// 2つの時間幅が重なるか（端が接するだけでも重なるとみなす）.
	/// </summary>
	public bool Covers(OtoTimeSpan other)
	{
		return other.From <= To && From <= other.To;
	}

	/// <summary>
	/// offset だけずらした時間幅を返す.
	/// </summary>
	public OtoTimeSpan WithOffset(int offset)
	{
		OtoTimeSpan span = this;
		span.From += offset;
		span.To += offset;
		return span;
	}

	/// <summary>
	/// 両端を rate 倍する（0 を中心とする判定枠の拡大縮小）.
	/// </summary>
	public void SetMultiplication(float rate)
	{
		From = (int)(From * rate);
		To = (int)(To * rate);
	}

	public int CompareTo(OtoTimeSpan other)
	{
		int result = From.CompareTo(other.From);
		if (result == 0)
		{
			result = To.CompareTo(other.To);
		}
		return result;
	}

	public override string ToString()
	{
		return "[" + From + ", " + To + "]";
	}
}
