/*
 * Keeps a gauge value between zero and the given maximum. Increase adds to the value only while
 * the state is NORMAL, then calls the SkillTriger hook, which subclasses can override to react to
 * each rise.
 */
using UnityEngine;

public class OtoGauge
{
    protected enum STATE
    {
        NORMAL,
        MAX,
    };

    protected STATE _state;
    protected float _value;

    protected OtoUtil.RangeF _gauge;
    protected int _now;     ///< 算出を行った（or 前回 Increase された）時刻
    protected OtoStage _stage;

    public OtoGauge(float maxValue)
    {
        _gauge = new OtoUtil.RangeF(0, maxValue);
        Reset();

        _stage = OtoStage.Instance;
    }

    public void Reset()
    {
        _state = STATE.NORMAL;
        _value = 0;
        _now = int.MinValue;
    }

    public float Value { get { return _value; } }
    public float MaxValue { get { return _gauge.Max; } }
    public float Ratio { get { return _gauge.Ratio(_value); } }

    public virtual float Increase(float delta)
    {
        // Nothing in this class sets MAX. Once a subclass moves the gauge to MAX, further deltas
        // are dropped and the unchanged value is returned.
        if( _state == STATE.NORMAL )
        {
            _value += delta;
            _value = _gauge.Clamp(_value);

            SkillTriger();
        }

        return Value;
    }

    protected virtual void SkillTriger() { }

    public virtual void UpdateTime(int time)
    {
        _now = time;
    }
}
