/*
 * Fires a beat-driven laser that alternates between an idle phase and a shooting phase.
 * PerformBeat counts beats. ShootLaser turns the animator bool on and picks a random sweep angle
 * and length. StopLaser turns the bool off and draws the next idle length. Start calls StopLaser
 * so that a first wait is drawn.
 */
using UnityEngine;

public class OtoLaserBeam : OtoBehavior
{
	public Animator laserAnimator;
	public RotateItemAngle rotateLaser;
	public Vector3[] rotateAngles;
	public string paramLineActive = "LineActive";
	bool nowShootingLaser = false;
	int shootLength = 1;
	int min = 1;
	int max = 4;

	int nextBeatTiming;
	int nowBeatCount;
	int nowShootCount;


	public void PerformBeat (float beatInterval)
	{
		if (!nowShootingLaser)
		{
			nowBeatCount++;
			if (nowBeatCount >= nextBeatTiming)
			{
				ShootLaser(beatInterval);
			}
		}
		else 
		{
			nowShootCount ++;
			if (nowShootCount >= shootLength)
			{
				StopLaser();
			}
		}


	}

	public void EndBeat()
	{
		StopLaser();
	}

	void ShootLaser(float beatInterval)
	{
		nowShootingLaser = true;
		laserAnimator.SetBool(paramLineActive, nowShootingLaser);

		nowShootCount = 0;
		// The integer Random.Range excludes its upper bound, so this gives 0, 1 or 2. With 0, the
		// laser stops on the very next beat and does not sweep.
		shootLength = Random.Range(0, 3);
		var newAngle = rotateAngles[Random.Range(0, rotateAngles.Length)];

		if (newAngle == Vector3.zero)
		{
			rotateLaser.changeTime = 0.0f;
		}
		else 
		{
			// Sweep duration is beats times interval; for example, 2 beats at 0.5 s gives 1 s.
			rotateLaser.changeTime = shootLength * beatInterval;
		}

		rotateLaser.SetRotate(-newAngle, newAngle);
	}

	void StopLaser()
	{
		nowShootingLaser = false;
		laserAnimator.SetBool (paramLineActive, nowShootingLaser);

		nowBeatCount = 0;
		// Adding 1 makes max inclusive, so the wait is 1 to 4 beats with the defaults.
		nextBeatTiming = Random.Range (min, max + 1);
	}

	protected override void Start ()
	{
		base.Start ();
		StopLaser();
	}

	void Update ()
	{

	}
}
