/*
 * Serializable value type holding MIDI-style timing fields. Every derived quantity is recomputed
 * from these fields on each access, and none are cached. Ticks2Samples uses only the quarter-note
 * values, so it ignores the time signature. The beat-based members scale by 4/denominator.
 */
using System;

/// <summary>
/// テンポ: 4分音符のティック数とマイクロ秒数、拍子、サンプリングレートから
/// ティック・拍・サンプル・秒を相互に換算する.
/// 1拍は拍子の分母の音符（4/4 なら4分音符、6/8 なら8分音符）.
/// </summary>
[Serializable]
public struct OtoTempo
{
	public int SampleRate;
	public int TicksPerQuarterNote;
	public int MicrosecPerQuarterNote;
	public int TimeSignatureNumerator;
	public int TimeSignatureDenominator;

	/// <summary>
	/// Example: 48000 Hz, 480 ticks and 500000 µs per quarter note, 4/4 gives 120 BPM and 24000
	/// samples per beat.
	/// </summary>
	public static OtoTempo CreateOtoTempo(int sampleRate, int ticksPerQuarterNote, int microsecPerQuarterNote,
		int timeSignatureNumerator, int timeSignatureDenominator)
	{
		OtoTempo tempo = new OtoTempo();
		tempo.SampleRate = sampleRate;
		tempo.TicksPerQuarterNote = ticksPerQuarterNote;
		tempo.MicrosecPerQuarterNote = microsecPerQuarterNote;
		tempo.TimeSignatureNumerator = timeSignatureNumerator;
		tempo.TimeSignatureDenominator = timeSignatureDenominator;
		return tempo;
	}

	/// <summary>
	/// 拍の長さと4分音符の長さの比（4/4 なら 1、6/8 なら 0.5）.
	/// </summary>
	private double _quartersPerBeat
	{
		get { return 4.0 / TimeSignatureDenominator; }
	}

	public int TicksPerBeat
	{
		// Uses integer arithmetic: 480 ticks in 6/8 gives 240. Non-dividing denominators truncate,
		// and a zero denominator throws.
		get { return TicksPerQuarterNote * 4 / TimeSignatureDenominator; }
	}

	public double MicrosecPerBeat
	{
		get { return MicrosecPerQuarterNote * _quartersPerBeat; }
	}

	public double BeatsPerMinute
	{
		get { return 60000000.0 / MicrosecPerBeat; }
	}

	public double SecondsPerBeat
	{
		get { return MicrosecPerBeat / 1000000.0; }
	}

	public double InvSecondsPerBeat
	{
		get { return 1.0 / SecondsPerBeat; }
	}

	public double SamplesPerBeat
	{
		// For 6/8 at 500000 µs and 48000 Hz, a beat is 250000 µs, which is 0.25 s, 12000 samples
		// and 240 BPM.
		get { return SecondsPerBeat * SampleRate; }
	}

	public double InvSamplesPerBeat
	{
		get { return 1.0 / SamplesPerBeat; }
	}

	public double Ticks2Samples(double ticks)
	{
		// Multiplies before dividing: 480 ticks at 480 TPQN, 500000 µs and 48000 Hz gives 24000
		// samples.
		return ticks * MicrosecPerQuarterNote * SampleRate / (TicksPerQuarterNote * 1000000.0);
	}

	public double Beats2Samples(double beats)
	{
		return beats * SamplesPerBeat;
	}

	public double Samples2Seconds(double samples)
	{
		return samples / SampleRate;
	}
}
