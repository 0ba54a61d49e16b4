/*
 * Particle chip that is flung in a random direction and then pulled down by gravity. InitChip
 * picks a velocity whose range grows with effectLevel, enforces a minimum magnitude on each axis,
 * then starts the base run. ResetPosition is replaced with a spawn offset scaled by that velocity.
 * UpdateChip moves the chip ballistically once its wait time is over.
 */
using UnityEngine;

public class OtoParticleChipBurst : OtoParticleChipBase 
{
	public Vector3 minSpeed;
	public float moveUpSpeed = 0;
	[Header("Burst Paramator")]
	public Vector3 moveSpeed = Vector3.zero;
	public float speedBase = 200;
	public float speedAddRate = 100;
	public float chipGravity = 100;
	
	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
	}
	
	public override void InitChip(int effectLevel, Vector3 basePosition, System.Action<OtoParticleChipBase> endAction = null)
	{
		// For example, with base 200 and add rate 100, level 0 gives ±300 per axis and level 2
		// gives ±500.
		float setSpeed = speedBase + (speedAddRate * (effectLevel+1));
		float ms_x = Random.Range(-setSpeed, setSpeed);
		float ms_y = Random.Range(-setSpeed, setSpeed);
		float ms_z = Random.Range(-setSpeed, setSpeed);
		
		ms_x = getSpeed(ms_x, minSpeed.x);
		ms_y = getSpeed(ms_y, minSpeed.y);
		ms_z = getSpeed(ms_z, minSpeed.z);

		// The upward bias is added after the minimum-speed clamp, so it shifts the y range as a
		// whole.
		moveSpeed = new Vector3(ms_x,ms_y+moveUpSpeed,ms_z);
		
		// moveSpeed must be set before this call, because the ResetPosition override inside it
		// scales the spawn offset by moveSpeed.
		base.InitChip(effectLevel, basePosition, endAction);
	}
	
	/// <summary>
	/// Pushes nonzero speeds out to at least ±minSp; exactly 0 stays 0. With minSp 50, 20 becomes
	/// 50 and -10 becomes -50.
	/// </summary>
	float getSpeed( float sp, float minSp)
	{
		if( sp > 0 &&  sp < minSp )
		{
			sp = minSp;
		}
		else if( sp < 0 && sp > -minSp )
		{
			sp = -minSp;
		}
		return sp;
	}

	/// <summary>
	/// Unlike the base version, sub items are not rescaled or repositioned. The offset on each axis
	/// falls between 0 and addPosition times the speed, so it leans along the direction of travel.
	/// </summary>
	protected override void ResetPosition(Vector3 basePosition)
	{
		Vector3 randomPosition = Vector3.zero;
		if( addPosition != Vector3.zero )
		{
			float x = Random.Range(0, addPosition.x * moveSpeed.x);
			float y = Random.Range(0, addPosition.y * moveSpeed.y);
			float z = Random.Range(0, addPosition.z * moveSpeed.z);
			randomPosition += new Vector3(x,y,z);
		}
		
		if( addScaleRate != 0 )
		{
			nowScaleRate = UnityEngine.Random.Range(1, 1+addScaleRate);
			transform.localScale = baseScale * nowScaleRate;
		}
		else
		{
			nowScaleRate = 1;
			transform.localScale = baseScale;
		}

		if( resetPosition )
		{
			this.basePosition = basePosition + randomPosition;
			transform.localPosition = this.basePosition;
		}
		else
		{
			transform.localPosition = this.basePosition + randomPosition;
		}
	}

	public override void UpdateChip()
	{
		base.UpdateChip();
		// Motion starts only after the wait time. Velocity is updated before position, so gravity
		// takes effect in the same frame.
		if( progress > 0 )
		{
			moveSpeed += Vector3.down * chipGravity * Time.deltaTime;
			basePosition += moveSpeed * Time.deltaTime;

			transform.localPosition = basePosition;
		}
	}
	
	public override void EndChip()
	{
		base.EndChip();
	}
}
