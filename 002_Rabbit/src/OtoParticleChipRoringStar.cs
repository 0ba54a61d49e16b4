/*
 * Particle chip that spins around Z at a random speed within ±rotateSpeedBase, with the magnitude
 * kept at least minRotate.
 */
using UnityEngine;
using System;


public class OtoParticleChipRoringStar : OtoParticleChipBase
{

	public float rotateSpeedBase = 200;
	float rotateSpeed;
	float nowAngle;
	
	public float minRotate = 50;

	public override void InitChip(int effectLevel, Vector3 basePosition, System.Action<OtoParticleChipBase> endAction)
	{		
		base.InitChip(effectLevel, basePosition, endAction);
		rotateSpeed = UnityEngine.Random.Range(-rotateSpeedBase, rotateSpeedBase);
		
		// With minRotate 50, -20 becomes -50 and 30 becomes 50; exactly 0 stays 0.
		if( rotateSpeed > -minRotate && rotateSpeed < 0 )
		{
			rotateSpeed = -minRotate;
		}
		else if( rotateSpeed < minRotate && rotateSpeed > 0 )
		{
			rotateSpeed = minRotate;
		}
	}

	public override void UpdateChip()
	{
		base.UpdateChip();
		// nowAngle is not reset by InitChip, so a reused chip keeps turning from its last angle.
		nowAngle += rotateSpeed * Time.deltaTime;
		transform.localEulerAngles = new Vector3(0,0,nowAngle);
	}
}
