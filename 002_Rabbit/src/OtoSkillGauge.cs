/// @file  OtoSkillGauge.cs
/// @brief スキルゲージのベースです

public class OtoSkillGauge : OtoGauge 
{
	public enum CHARGE
	{
		FULL,
		MIDDLE,
		LOW,
		MIN
	}
	
	public OtoSkillGauge(float maxValue) : base(maxValue)
	{
	}

	public override float Increase(float delta)
	{
		return base.Increase(delta);
	}

	protected override void SkillTriger()
	{
		// MAX is set only on exact equality with _gauge.Max.
		if (_value == _gauge.Max)
		{
			_state = OtoGauge.STATE.MAX;
		}
	}
	
	/// @brief 1000分の1の経過時間
	public override void UpdateTime(int time)
	{
		base.UpdateTime(time);
	}

	public CHARGE checkUseSkill()
	{
		// With MaxValue 100, a value of 100 or more is FULL and 60 is MIDDLE. Exactly 50 is LOW
		// because the checks are strict, and 20 is MIN.
		if (_value >= MaxValue)
		{
		   return CHARGE.FULL;
		}

		if (_value > MaxValue / 2.0f)
		{
			return CHARGE.MIDDLE;
		}

		if (_value > MaxValue / 5.0f)
		{
			return CHARGE.LOW;
		}

		return CHARGE.MIN;
	}
}
