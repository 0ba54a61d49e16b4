using UnityEngine;

/// <summary>
/// Tap effects use one fixed emitter per lane instead of pooled instances, coloured by the current
/// attribute (or rainbow colours). A judged marker reserves a beat on its lane, and UpdateEffect
/// applies it: the lane's animator runs at the measured beat rate.
/// </summary>
public class OtoTapEffectNormal : OtoTapEffectBase
{
	public Color[] spRainbowColors;

	public OtoLeveledParticleDeleater[] emitLevelDeleters;

	public OtoColorToPlual[] spColorItems;

	protected OtoAttribute.ATTRIB _attribute;

	/// <summary>
	/// Per lane: a beat reserved by ReservePerformBeat and not yet applied.
	/// </summary>
	protected bool[] _reserved;
	protected bool[] _reservedRainbow;
	protected float _invIntervalBeat;

	protected override void Awake()
	{
		base.Awake();
		int numLines = emitLevelDeleters == null ? 0 : emitLevelDeleters.Length;
		_reserved = new bool[numLines];
		_reservedRainbow = new bool[numLines];
	}

	public void ChangeAttribute(OtoAttribute.ATTRIB attribute)
	{
		_attribute = attribute;
		if (emitLevelDeleters == null)
		{
			return;
		}
		foreach (var emit in emitLevelDeleters)
		{
			if (emit != null)
			{
				emit.SetAttribute(attribute);
			}
		}
	}

	/// <summary>
	/// A miss or a bad shows nothing. param is not used.
	/// </summary>
	public override void HitEffect(OtoJudge.QUALITY quality, int lineNumber, int param)
	{
		if (!isActive)
		{
			return;
		}
		if (quality != OtoJudge.QUALITY.GOOD && quality != OtoJudge.QUALITY.GREAT)
		{
			return;
		}
		var emit = emitLevelDeleters[lineNumber];
		emit.SetActivate(true);
		emit.SetAttribute(_attribute);
		emit.Init(null, PutEffect, lineNumber, false);
	}

	/// <summary>
	/// invIntervalBeat is beats per second, 0 until a beat has been measured.
	/// </summary>
	public void ReservePerformBeat(float invIntervalBeat, int lineNumber, bool isRainbow)
	{
		if (lineNumber < 0 || lineNumber >= _reserved.Length)
		{
			return;
		}
		_invIntervalBeat = invIntervalBeat;
		_reserved[lineNumber] = true;
		_reservedRainbow[lineNumber] = isRainbow;
	}

	public override void UpdateEffect()
	{
		for (int i = 0; i < _reserved.Length; i++)
		{
			if (!_reserved[i])
			{
				continue;
			}
			_reserved[i] = false;
			var emit = emitLevelDeleters[i];
			if (emit.myAnimator != null && _invIntervalBeat > 0f)
			{
				emit.myAnimator.speed = _invIntervalBeat;
			}
			if (spColorItems != null && i < spColorItems.Length && spColorItems[i] != null)
			{
				Color color = _reservedRainbow[i] && spRainbowColors != null && i < spRainbowColors.Length
					? spRainbowColors[i]
					: emit.GetAttributeColor(_attribute);
				spColorItems[i].SetColor(color);
			}
		}
	}

	/// <summary>
	/// Puts every lane's animator back to its first state at normal speed and drops pending beats.
	/// </summary>
	public void InitAnimator()
	{
		for (int i = 0; i < emitLevelDeleters.Length; i++)
		{
			var emit = emitLevelDeleters[i];
			if (emit != null && emit.myAnimator != null)
			{
				emit.myAnimator.Rebind();
				emit.myAnimator.speed = 1f;
			}
			_reserved[i] = false;
		}
	}

	public override void EndEffect(int lineNumber)
	{
		emitLevelDeleters[lineNumber].EndAnimation();
	}

	/// <summary>
	/// Left empty: tap emitters are owned per lane and never go back to a pool.
	/// </summary>
	protected override void PutEffect(OtoComponentPool<OtoLeveledParticleDeleater> pool, OtoLeveledParticleDeleater deleater)
	{
	}
}
