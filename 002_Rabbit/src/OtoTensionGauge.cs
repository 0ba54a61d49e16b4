/*
 * Moves a gauge value according to judge quality and marks the state MAX whenever the value
 * reaches the gauge maximum. Increase(quality, rate) picks a delta, scales it by rate and passes
 * it to Increase(float), which clamps the value and re-evaluates the state.
 */
using UnityEngine;

public class OtoTensionGauge : OtoGauge
{
	public OtoTensionGauge(float maxValue) : base(maxValue)
	{}

	public bool IsInMax()
	{
		return _state == STATE.MAX;
	}
	public bool IsInMax(int time)
	{
		return _state == STATE.MAX;
	}

	/// <summary>
	/// In MAX only BAD (-30) and MISS (-40) change the value, so GOOD and GREAT leave it full.
	/// Example: MISS in MAX with rate 2 gives -80 before clamping.
	/// </summary>
	public float Increase(OtoJudge.QUALITY quality,float rate = 1)
	{
		float ret = 0;
		if(_state == STATE.MAX)
		{
			switch(quality)
			{
			case OtoJudge.QUALITY.BAD:
				ret = -30;
				break;
			case OtoJudge.QUALITY.MISS:
				ret = -40;
				break;
			}
		}else{
			switch(quality)
			{
			case OtoJudge.QUALITY.BAD:
				ret = -25;
				break;
			case OtoJudge.QUALITY.MISS:
				ret = -30;
				break;
			case OtoJudge.QUALITY.GOOD:
				ret = 1.33f;
				break;
			case OtoJudge.QUALITY.GREAT:
				ret = 1.33f;
				break;
			}
		}
		ret *= rate;
		return Increase(ret);	
	}

	public override float Increase(float delta)
	{
		_value += delta;
		// Clamping before SkillTriger means any overshoot still lands exactly on Max and so
		// switches to MAX.
		_value = _gauge.Clamp(_value);
		SkillTriger();
		return Value;
	}

	protected override void SkillTriger()
	{
		if(_value >= _gauge.Max)
		{
			TransitTo(STATE.MAX);
		}else
		{
			TransitTo(STATE.NORMAL);
		}
	}

	public override void UpdateTime(int time)
	{
		base.UpdateTime(time);
	}

	protected void TransitTo(STATE state)
	{
		switch(state)
		{
		case STATE.NORMAL:
			_state = state;
			break;
		case STATE.MAX:
			_state = state;
			break;
		}
	}
}
