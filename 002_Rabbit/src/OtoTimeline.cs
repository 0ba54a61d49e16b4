/*
 * Holds the timeline curve and its morph state. CreateInitial must run first: it sets the
 * on-screen beat span, the inverse marker speed, a child GameObject under the anchor and the key
 * colours. CreateTimeLine then supplies the curve that Length, InvLength, VertexCount and CoordAt
 * read. TriggerMorphing sets a phase range and a per-update step. Each UpdateTimeline advances the
 * phase by one step, clamps it, resamples the curve and refreshes the colours and the fever start
 * time.
 */
using UnityEngine;

public class OtoTimeline
{
	protected OtoVectorPath.OtoMorphingCurve _curve;

	protected float _lineWidth;

	protected int _numVertex;

	protected float _onlineDurationInBeats;

	protected float _invMarkerSpeed;

	protected float _morphPhase;

	protected float _morphFrom;

	protected float _morphTo;

	protected float _morphStep;

	protected Color _key0Color;

	protected Color _key1Color;

	protected Color _key2Color;

	protected bool _wasInFever;

	protected int _isInFeverFrom;

	protected Transform _transform;

	private Vector2 coord;

	public GameObject _gameObject
	{
		get;
		protected set;
	}

	public void CreateInitial(Transform anchor, OtoTimelineConf timelineConf, float width)
	{
		SBR_Main instance = SBR_Main.Instance;
		float beatsPerShape = timelineConf.BeatsPerShape;
		float markerSpeed = timelineConf.MarkerSpeed;
		// The cast truncates. For example, BeatsPerShape 8 and MarkerSpeed 3 give 2.67, which is
		// stored as 2.
		_onlineDurationInBeats = (int)(beatsPerShape / markerSpeed);
		_invMarkerSpeed = 1f / markerSpeed;
		_lineWidth = width;
		_gameObject = new GameObject("TimeLine");
		_transform = _gameObject.transform;
		_transform.parent = anchor;
		_transform.localScale = Vector3.one;
		_transform.localPosition = Vector3.zero;
		_wasInFever = false;
		// int.MinValue means no fever start has been recorded yet.
		_isInFeverFrom = int.MinValue;
		_key0Color = instance.TimelineColorKey0;
		_key1Color = instance.TimelineColorKey1;
		_key2Color = instance.TimelineColorKey2;
	}

	public void Destroy()
	{
		DestroyLine();
		if (_gameObject != null)
		{
			Object.Destroy(_gameObject);
			_gameObject = null;
		}
	}

	public void DestroyLine()
	{
	}

	public float Length
	{
		get
		{
			return _curve.Length;
		}
	}

	public float InvLength
	{
		get
		{
			return _curve.Sampled.InvLength;
		}
	}

	public float OnlineDurationInBeats
	{
		get
		{
			return _onlineDurationInBeats;
		}
	}

	public void RestartData()
	{
	}

	public float InvMarkerSpeed
	{
		get
		{
			return _invMarkerSpeed;
		}
	}

	public int Pixels2Samples(float pixels, OtoTempo tempo)
	{
		// Beats per pixel is the on-screen beat span times the inverse curve length. For example,
		// 4 beats over a length of 800 gives 0.005, so 200 pixels is 1 beat. The tempo converts
		// that to samples, which are then truncated.
		float beatsPerPixel = OnlineDurationInBeats * InvLength;
		float beats = pixels * beatsPerPixel;
		float samples = (float)tempo.Beats2Samples(beats);
		return (int)samples;
	}

	public Vector2 CoordAt(float advance)
	{
		// A negative advance is mirrored: its magnitude is clamped to 0..1 and the point is
		// negated. For example, -0.25 returns the negated point at 0.25, and anything below -1
		// uses the point at 1. Positive advances are passed on unclamped.
		if (advance < 0f)
		{
			advance = Mathf.Clamp01(0f - advance);
			coord = _curve.Interpolate(advance);
			return -coord;
		}
		return _curve.Interpolate(advance);
	}

	public Vector2 CoordAt(float advance, int initialVertIndex, out int lastVertIndex)
	{
		if (advance < 0f)
		{
			advance = Mathf.Clamp01(0f - advance);
			coord = _curve.Interpolate(advance);
			lastVertIndex = VertexCount - 1;
			return -coord;
		}
		OtoVectorPath.SegmentedLine sampled = _curve.Sampled;
		// When the sampled line is cached, initialVertIndex is where the search starts, and
		// lastVertIndex reports the vertex reached, for reuse on the next call. Otherwise
		// lastVertIndex is just the final vertex.
		if (sampled.IsCached)
		{
			return sampled.Interpolate(advance, initialVertIndex, out lastVertIndex);
		}
		lastVertIndex = VertexCount - 1;
		return sampled.Interpolate(advance);
	}

	public int VertexCount
	{
		get
		{
			return _curve.Sampled.VertexCount;
		}
	}

	public void CreateTimeLine(OtoVectorPath.OtoMorphingCurve curve, int numVertex)
	{
		_numVertex = numVertex;
		_curve = curve;
		CreateTimeLineAppearance();
		UpdateTimelineAppearance();
	}

	public void UpdateTimelineAppearance()
	{
	}

	private void CreateTimeLineAppearance()
	{
		DestroyLine();
	}

	public void UpdateTimeline(int time, bool isInFever)
	{
		SBR_Main instance = SBR_Main.Instance;
		if (!_wasInFever)
		{
			// Only the change from not-in-fever to in-fever records a start time.
			if (isInFever)
			{
				_isInFeverFrom = time;
			}
		}
		_wasInFever = isInFever;
		_key0Color = instance.TimelineColorKey0;
		_key1Color = instance.TimelineColorKey1;
		_key2Color = instance.TimelineColorKey2;
		UpdateMorphingPhase(time, isInFever);
	}

	public void Rotate(int time, OtoTensionGauge excitement)
	{
	}

	public void TriggerMorphing(float morphFrom = 0f, float morphTo = 2f, float durationInBeats = 1f)
	{
		OtoGameRunner instance = OtoGameRunner.Instance;
		OtoTempo tempo = instance.BeatClock.Tempo;
		// Seconds per beat times 60. For example, 500000 microseconds per beat gives 30. Morphing
		// 0 to 2 over one beat then steps about 0.0667 per update.
		float framesPerBeat = (float)(60.0 * (tempo.MicrosecPerBeat / 1000000.0));
		_morphFrom = morphFrom;
		_morphTo = morphTo;
		_morphPhase = _morphFrom;
		float morphRange = _morphTo - _morphFrom;
		_morphStep = morphRange / (framesPerBeat * durationInBeats);
	}

	public bool IsMorphing
	{
		get
		{
			// Before any TriggerMorphing both values are 0, so this is false. Clamping in
			// UpdateMorphingPhase makes the phase land exactly on _morphTo, which ends the morph.
			return _morphPhase != _morphTo;
		}
	}

	protected void UpdateMorphingPhase(int time, bool isInFever)
	{
		OtoVectorPath.OtoMorphingCurve curve = _curve;
		// The range is ordered low to high, so that clamping also works for a downward morph,
		// where from exceeds to and the step is negative.
		OtoUtil.RangeF range = (!(_morphFrom < _morphTo)) ? new OtoUtil.RangeF(_morphTo, _morphFrom) : new OtoUtil.RangeF(_morphFrom, _morphTo);
		_morphPhase += _morphStep;
		_morphPhase = range.Clamp(_morphPhase);
		float t = _morphPhase;
		// The curve is resampled on every update, even after the morph has finished.
		curve.Sample(t);
		UpdateTimelineAppearance();
	}

	public void Debug()
	{
	}
}
