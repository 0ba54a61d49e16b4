/*
 * Flick hit effect that plays a pooled effect only for GOOD and GREAT judgements, optionally moved
 * to a given world position.
 */
using UnityEngine;

public class OtoTapEffectFlick : OtoTapEffectBase
{


    public override void HitEffect(OtoJudge.QUALITY quality, int lineNumber, int param)
    {
		// Every other quality, including MISS, shows no flick effect.
		if (quality != OtoJudge.QUALITY.GOOD && quality != OtoJudge.QUALITY.GREAT) {
			return;
		}
		// param selects the pool, that is, which prefab; lineNumber selects the parent transform.
		ActivateHitEffect (_effectPoolList [param], lineNumber);
    }

    public override void HitEffect(OtoJudge.QUALITY quality, int lineNumber, int param, Vector3 position)
    {
        if (quality != OtoJudge.QUALITY.GOOD && quality != OtoJudge.QUALITY.GREAT)
        {
            return;
        }
        var emit = ActivateHitEffect(_effectPoolList[param], lineNumber);
        if (emit == null)
        {
            return;
        }
        Transform emitTransform = emit.transform;

        // Position is set after parenting, so the effect sits at the given world point rather than
        // at its parent.
        emitTransform.position = position;
    }

    public override void EndEffect(int lineNumber)
    {
    }

	public override void UpdateEffect()
    {
    }
}
