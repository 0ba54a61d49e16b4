/*
 * Keeps this object under the first touch on a fixed world-depth plane and shows its sprites and
 * trails while a finger is down. When the touch ends, the object stays at the last point and hides
 * them only after the longest trail time; for example, trails of 0.3 s and 0.5 s give 0.5 s.
 */
using UnityEngine;

public class TraceFinger : MonoBehaviour
{
	public Camera	_camera;
	private bool	isTouching;
	private bool	isEnding;

	public GameObject[] mySprites;
	public TrailRenderer[] trails;
	private float endTime;
	private float nowTime;
	private Vector3 tapPosition;
	private float worldDepth = 10;
	
	void Awake()
	{
		tapPosition = transform.position;
		worldDepth = transform.position.z;
		isTouching = false;
		foreach(var trail in trails)
		{
			if(endTime < trail.time)
			{
				endTime = trail.time;
			}
		}
	}

	void Update()
	{
		bool isTouchingOld = isTouching;
		if(Input.touchCount >= 1)
		{
			isTouching = true;
			var result = (Vector3)Input.touches[0].position;
			// The z passed in is the depth offset from the camera; z is then forced to worldDepth
			// regardless.
			result.z = worldDepth - _camera.transform.position.z;
			Vector3 touchPosition = _camera.ScreenToWorldPoint(result);
			
			
			touchPosition.z = worldDepth;
			tapPosition = touchPosition;
		}
		else
		{
			isTouching = false;
		}
		if(!isTouchingOld && isTouching)
		{
			isEnding = false;
			ObjectActive(true);
		}
		else if(isTouchingOld && !isTouching)
		{
			isEnding = true;
			nowTime = 0;
		}
		if(isEnding)
		{
			nowTime += Time.deltaTime;
			if(nowTime > endTime)
			{
				isEnding = false;
				ObjectActive(false);
			}
		}
		transform.position = tapPosition;
	}

	void ObjectActive(bool isActive)
	{
		foreach(var sprite in mySprites)
		{
			sprite.SetActive(isActive);
		}
		
		foreach(var trail in trails)
		{
			trail.gameObject.SetActive(isActive);
		}

	}
}
