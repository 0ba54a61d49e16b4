/*
 * Controls the runner character: it applies jump forces to a 2D rigidbody, switches Animator
 * triggers, swaps face sprites with an optional timeout, and freezes or restores physics for
 * pausing. CreatePlayer has to run first, because it stores the parameter that every jump method
 * reads and hands SetAnimation to the collision component as its callback. SetFace, SetLoopFace
 * and Update share faceTimer and checkTimer. A positive faceTimer makes Update count elapsed time
 * and put back the default face once that time is passed, while zero keeps the current face.
 */
using System.Collections.Generic;
using UnityEngine;
public class RunGamePlayerController : ContentsBehaviour
{
	public enum ANIMATION_TYPE
	{
		JUMP = 1,
		DEAD,
		RUN,
		IDLE
	}

	public enum FACE_TYPE
	{
		NORMAL = 1,
		SMILE,
		DAMAGE,
		ECSTASY,
		DECISION
	}

	public Rigidbody2D rigidbody;

	public RunGameCollisionComponent collisionComp;

	private RunGameParameter parameter;

	public Animator animator;

	public UISprite sprFace;

	public UISprite sprBody;

	public UISprite sprRArm;

	public UISprite sprLArm;

	public UISprite sprRLeg;

	public UISprite sprLLeg;

	private float faceTimer;

	private float checkTimer;

	private bool isSpMode;

	private float angularVelocity;

	private Vector2 velocity = default(Vector2);

	private ANIMATION_TYPE animationType = ANIMATION_TYPE.RUN;

	/// <summary>
	/// Maps each animation state to the Animator trigger that SetAnimation fires, so every enum
	/// value needs an entry here or the lookup throws.
	/// </summary>
	private IDictionary<ANIMATION_TYPE, string> TRIGGER_DICTIONARY = new Dictionary<ANIMATION_TYPE, string>
	{
		{
			ANIMATION_TYPE.JUMP,
			"JumpTrigger"
		},
		{
			ANIMATION_TYPE.DEAD,
			"DeadTrigger"
		},
		{
			ANIMATION_TYPE.RUN,
			"RunTrigger"
		},
		{
			ANIMATION_TYPE.IDLE,
			"IdleTrigger"
		}
	};

	/// <summary>
	/// checkTimer only advances while a timed face is set, so e.g. SetFace(SMILE, 1f) reverts to
	/// face_01 on the first frame after a second has elapsed.
	/// </summary>
	private void Update()
	{
		if (faceTimer > 0f)
		{
			checkTimer += Time.deltaTime;
			if (checkTimer > faceTimer)
			{
				ResetFace();
			}
		}
	}

	public void CreatePlayer(RunGameParameter parameter, bool isSpMode = false)
	{
		this.parameter = parameter;
		base.name = this.parameter.playerName;
		this.isSpMode = isSpMode;
		// The collision component gets SetAnimation as a callback, so collisions can change the
		// animation state without holding this controller.
		collisionComp.Init(SetAnimation);
	}

	public void JumpPlayer()
	{
		rigidbody.AddForce(Vector3.up * parameter.addForce);
	}

	public void AddJumpForce()
	{
		// The force is scaled by Time.deltaTime, so calling this every frame adds force in
		// proportion to elapsed time rather than to frame count.
		float force = (float)parameter.longTapTime * parameter.longTapForce * Time.deltaTime;
		rigidbody.AddForce(Vector3.up * force);
	}

	public void ForceJump()
	{
		rigidbody.velocity = new Vector2(0f, parameter.itemJumpValue);
	}

	/// <summary>
	/// A trigger fires only on a state change, so repeated calls do not queue duplicate triggers;
	/// the starting state is RUN, so an early SetAnimation(RUN) does nothing.
	/// </summary>
	public void SetAnimation(ANIMATION_TYPE type)
	{
		if (animationType != type)
		{
			animationType = type;
			animator.SetTrigger(TRIGGER_DICTIONARY[type]);
		}
	}

	public void SetFace(FACE_TYPE type, float time = 1f)
	{
		if (!isSpMode)
		{
			// The sprite name comes from the enum value padded to two digits, e.g. SMILE (2) gives
			// "face_02".
			sprFace.spriteName = "face_" + ((int)type).ToString().PadLeft(2, '0');
			faceTimer = time;
			checkTimer = 0f;
		}
	}

	public void SetLoopFace(FACE_TYPE type)
	{
		if (!isSpMode)
		{
			sprFace.spriteName = "face_" + ((int)type).ToString().PadLeft(2, '0');
			faceTimer = 0f;
			checkTimer = 0f;
		}
	}

	private void ResetFace()
	{
		sprFace.spriteName = "face_01";
		faceTimer = 0f;
		checkTimer = 0f;
	}

	public void SetSpMode()
	{
		sprFace.spriteName = "face_06";
		sprBody.spriteName = "body_2";
		sprRArm.spriteName = "arm_2";
		sprLArm.spriteName = "arm_2";
		sprRLeg.spriteName = "leg_2";
		sprLLeg.spriteName = "leg_2";
	}

	/// <summary>
	/// isKinematic doubles as the paused flag, so a second PausePlayer call does not overwrite the
	/// saved velocities with zeros.
	/// </summary>
	public void PausePlayer()
	{
		if (!rigidbody.isKinematic)
		{
			angularVelocity = rigidbody.angularVelocity;
			velocity = rigidbody.velocity;
			rigidbody.isKinematic = true;
			rigidbody.simulated = false;
		}
	}

	/// <summary>
	/// Only restores when paused, putting back the velocity and spin saved by PausePlayer before
	/// simulation resumes.
	/// </summary>
	public void ResumePlayer()
	{
		if (rigidbody.isKinematic)
		{
			rigidbody.angularVelocity = angularVelocity;
			rigidbody.velocity = velocity;
			rigidbody.isKinematic = false;
			rigidbody.simulated = true;
		}
	}

	/// <summary>
	/// Reads layer 0; a normalizedTime of at least 1 means the current state has played through
	/// once.
	/// </summary>
	public bool IsEndAnim()
	{
		AnimatorStateInfo currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		return currentAnimatorStateInfo.normalizedTime >= 1f;
	}
}
