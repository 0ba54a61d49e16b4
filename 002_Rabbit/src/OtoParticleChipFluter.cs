/*
 * Particle chip that drifts like a falling leaf. It starts with a randomized initial velocity.
 * Each UpdateChip then adds gravity plus a random wind acceleration, and the wind is re-rolled at
 * jittered intervals. Once the chip falls below endPosittionMinY, progress is set to maxProgress,
 * so the base curves reach their end values from the next update on.
 */
using UnityEngine;

public class OtoParticleChipFluter : OtoParticleChipBase 
{
	[Header("FirstSpeed Paramator")]
	Vector3 moveSpeed = Vector3.zero;
	public Vector3 firstSpeed = Vector3.zero;
	public Vector3 firstAddRandomSpeed = Vector3.zero;

	[Header("Wind")]
	public Vector3 windSpeedBase = Vector3.zero;
	Vector3 windSpeed = Vector3.zero;
	public float windChangeTime = 1;
	public float windChangeTimeRandomPow = 0.25f;
	float nowWindTime = 0;
	float nowWindChangeTime = 0;

	public float endPosittionMinY = -700;
	
	[Header("Gravity")]
	public float chipGravity = 100;

	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
	}
	public override void InitChip(int effectLevel, Vector3 basePosition, System.Action<OtoParticleChipBase> endAction = null)
	{
		base.InitChip(effectLevel, basePosition, endAction);
		// Each axis is uniform between firstSpeed and firstSpeed plus the random addition. The
		// base ResetPosition does not read moveSpeed, so setting it after base.InitChip is fine.
		float x = Random.Range(firstSpeed.x, firstSpeed.x + firstAddRandomSpeed.x);
		float y = Random.Range(firstSpeed.y, firstSpeed.y + firstAddRandomSpeed.y);
		float z = Random.Range(firstSpeed.z, firstSpeed.z + firstAddRandomSpeed.z);
		moveSpeed = new Vector3(x, y, z);
		ChangeWindSpeed();
	}
	

	public override void UpdateChip()
	{
		base.UpdateChip();

		nowWindTime += Time.deltaTime;
		// The wind interval is re-drawn every time. With windChangeTime 1 and jitter 0.25, each
		// gust lasts 0.75 to 1.25 s.
		if( nowWindTime > nowWindChangeTime )
		{
			nowWindTime = 0;
			ChangeWindSpeed();
		}
		
		// Unlike the burst chip, motion also runs during the wait time.
		moveSpeed += (Vector3.down * chipGravity + windSpeed) * Time.deltaTime;
		basePosition += moveSpeed * Time.deltaTime;
		
		transform.localPosition = basePosition;
		
		if( transform.localPosition.y < endPosittionMinY )
		{
			progress = maxProgress;
		}
	}

	void ChangeWindSpeed()
	{
		float x = Random.Range(-windSpeedBase.x, windSpeedBase.x);
		float y = Random.Range(-windSpeedBase.y, windSpeedBase.y);
		float z = Random.Range(-windSpeedBase.z, windSpeedBase.z);
		windSpeed = new Vector3(x,y,z);

		nowWindChangeTime = windChangeTime + Random.Range(-windChangeTimeRandomPow,windChangeTimeRandomPow);
	}

}
