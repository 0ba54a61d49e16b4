/*
 * Shows the marker for one touch. Init must supply the camera before UpdatePosition converts
 * screen points to world space. The particle system loops from TouchStart until TouchEnd; the tap
 * wave shows on a tap and hides on a drag.
 */
using UnityEngine;

public class ScreenTouchComponent : PrefabBehaviour 
{
	public Animator			anim;
	public Transform		tapWave;
	public ParticleSystem	particle;
	private Camera			targetCamera;

	public void Init(Camera targetCamera)
	{
		this.targetCamera = targetCamera;
	}

	public void TouchStart()
	{
		particle.loop = true;
		tapWave.SetActive(false);
	}

	public void TapStart()
	{
		tapWave.SetActive(true);
	}

	public void DragStart()
	{
		tapWave.SetActive(false);
	}

	public void UpdatePosition(Vector3 inputPosition)
	{
		this.transform.position = targetCamera.ScreenToWorldPoint(inputPosition);
	}

	public void TouchEnd()
	{
		particle.loop = false;
	}
}
