/*
 * A floor gimmick whose overrides only call the empty base hooks, so attribute, level, beat and
 * per-frame calls have no effect of their own. The four arrays hold chip groups numbered by level.
 */
using UnityEngine;

public class OtoTensionGimicFloor : OtoTensionGimicBase 
{
	
	public OtoParticleChipBase[] emitChipLv1;
	
	public OtoParticleChipBase[] emitChipLv2;
	
	public OtoParticleChipBase[] emitChipLv3;
	
	public OtoParticleChipBase[] emitChipLv4;

	public override void ChangeAttribute (OtoAttribute.ATTRIB attribute)
	{
		base.ChangeAttribute (attribute);

        
	}
	
	public override void ChangeGimicLevel (int level, int _gimicLevelPrev)
	{
		base.ChangeGimicLevel (level, _gimicLevelPrev);

        
	}
	
	
	
	
	
	public override void PerformBeat (float intervalTime, float invInterval)
	{
		base.PerformBeat (intervalTime, invInterval);
	}
	
	public override void UpdateApearance (int _gimicLevel)
	{
		base.UpdateApearance (_gimicLevel);
	}
}
