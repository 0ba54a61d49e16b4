/*
 * Keeps the local scale equal to neutralScale multiplied per axis by relativeScale, re-applying it
 * on Start and every frame. With useStartScale, Awake takes the starting local scale as the
 * neutral one.
 */
using UnityEngine;

public class OtoRelativeScaler2 : MonoBehaviour {
	protected Transform _transform; 
	public bool			useStartScale = false;
	public Vector3		neutralScale = Vector3.one;
	public Vector3		relativeScale = Vector3.one;

	public void Awake()
	{
		_transform = transform;
		if(useStartScale)
		{
			neutralScale = _transform.localScale;
		}
	}

	public void Start()
	{
		Reflect();
	}

	public void Update()
	{
		Reflect();
	}

	/// <summary>
	/// For example, neutral (2,2,1) times relative (0.5,1,1) gives (1,2,1).
	/// </summary>
	public void Reflect()
	{
		// get and combine
		Vector3 rScale = Vector3.Scale(neutralScale, relativeScale);
		
		// Apply relative scale
		if(transform.localScale != rScale)
		{
			_transform.localScale = rScale;
		}
	}
}
