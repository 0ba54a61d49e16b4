/*
 * Hold hit effect that uses one fixed deleter per lane instead of pools. HitEffect activates the
 * lane's deleter and colours its two sprite colour items, using either rainbow colours or the
 * current attribute colour with alpha set by gimic level. A MISS switches the deleter off again,
 * while EndEffect and EndAllEffect end lane animations.
 */
using UnityEngine;

public class OtoTapEffectHold : OtoTapEffectBase
{
    public Color[] spRainbowColors;
    public bool isRainbow = false;

    public OtoLeveledParticleDeleater[] emitLevelDeleters;

    public OtoColorToPlual[] spColorItems;
    protected override void Awake()
    {
        base.Awake();
    }

	public override void HitEffect(OtoJudge.QUALITY quality, int lineNumber, int param)
    {
        if (!isActive)
        {
            return;
        }
        // lineNumber indexes emitLevelDeleters directly; spColorItems holds two items per lane,
        // the second at lineNumber + 4.
        var emit = emitLevelDeleters[lineNumber];
        emit.SetActivate(true);

        if (isRainbow)
        {
            spColorItems[lineNumber].SetColor(spRainbowColors[lineNumber] );
            spColorItems[lineNumber + 4].SetColor(spRainbowColors[lineNumber + 4] );
        }
        else
        {
            Color spCol = emit.GetAttributeColor(OtoGameRunner.Instance.Game.GetNowAttribute());
            int gimicLevel = OtoGameRunner.Instance.Game.GetGimicLevel();
            // Example: gimic level 0 gives alpha 0.2, level 3 gives 0.8, and level 4 gives 1.0.
            float colorAlpha = 0.2f * (gimicLevel + 1);
            spCol.a = colorAlpha;
            spColorItems[lineNumber].SetColor(spCol);
            spColorItems[lineNumber + 4].SetColor(spCol);
        }

        if (quality == OtoJudge.QUALITY.MISS)
        {
            emit.SetActivate(false);
        }
        else
        {
            // The pool is null and PutEffect is overridden to do nothing, so the deleter stays in
            // emitLevelDeleters when it ends.
            emit.Init(null, PutEffect, lineNumber, false);
        }
    }

    public override void EndEffect(int lineNumber)
    {
        var emit = emitLevelDeleters[lineNumber];
        emit.EndAnimation();
    }

    public void EndAllEffect()
    {
        foreach(var emit in emitLevelDeleters)
        {
            emit.EndAnimation();
        }
    }

    /// <summary>
    /// Left empty on purpose so lane deleters are never put into a pool.
    /// </summary>
    protected override void PutEffect(OtoComponentPool<OtoLeveledParticleDeleater> pool, OtoLeveledParticleDeleater deleater)
	{
	}

    public override void PlayFeverMode(bool isPlayMovie)
    {
        base.PlayFeverMode(isPlayMovie);
        // Entering or leaving fever mode also ends every running hold animation.
        EndAllEffect();
    }
    
    public override void UpdateEffect()
    {
    }
}
