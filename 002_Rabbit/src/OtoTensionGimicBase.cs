/*
 * Base class of empty virtual hooks that OtoTensionGimic calls on the gimmicks it holds. Each
 * subclass overrides only the hooks it reacts to, and the rest do nothing.
 */
using UnityEngine;

public class OtoTensionGimicBase : OtoBehavior
{
	public virtual void UpdateApearance (int _gimicLevel)
	{
		
	}
	public virtual void HideItem ()
	{
		
	}
	
	public virtual void ApearItem0 ()
	{
		
	}
	
	public virtual void ApearItem1 ()
	{
		
	}
	
	public virtual void ApearItem2 ()
	{
		
	}
	
	
	public virtual void ChangeAttribute (OtoAttribute.ATTRIB attribute)
	{
		
	}
	 
    public virtual void InitSpeed(float intervalTime)
    {
        
    }
    
	/// <summary>
	/// Receives the beat interval and its inverse.
	/// </summary>
	public virtual void PerformBeat(float intervalTime, float invInterval)
	{

	}
	
	/// <summary>
	/// Receives the new level and the level it replaces.
	/// </summary>
	public virtual void ChangeGimicLevel (int level, int _gimicLevelPrev)
	{
		
	}

    public virtual void PlayFeverAnim(bool isMaxTension, bool isPlayingMovie = true)
	{

	}

    public virtual void PerformeVoltageSkill (OtoAttribute.ATTRIB attribute) 
	{
		
	}
	public virtual void ResetVoltageSkill (OtoAttribute.ATTRIB attribute) 
	{
		
	}

	public virtual void HitPerfect ()
    {
		
	}
}
