/*
 * Treats startWidth, endWidth and time as multipliers of the trail's own values captured at Start;
 * for example, a base width of 0.4 and a multiplier of 0.5 give 0.2. The TrailRenderer is written
 * only when a product changes.
 */
using UnityEngine;

public class TrailAnimation : MonoBehaviour
{
	public TrailRenderer	trailRenderer;

	private float			_startWidth;
	private float			_endWidth;
	private float			_time;
	
	public float			startWidth	= 1f;
	public float			endWidth	= 1f;
	public float			time		= 1f;

	private float			startWidthBase	= 1f;
	private float			endWidthBase	= 1f;
	private float			timeBase		= 1f;

	void Start()
	{
		if(trailRenderer == null)
			trailRenderer = GetComponent<TrailRenderer>();

		if(trailRenderer != null)
		{
			// The width multipliers are reset to 1 here, but the time multiplier keeps its
			// serialized value.
			startWidth = 1;
			startWidthBase = trailRenderer.startWidth;
			endWidth = 1;
			endWidthBase = trailRenderer.endWidth;
			timeBase = trailRenderer.time;
		}
	}

	void Update()
	{
		if(trailRenderer == null) return;

		if(_startWidth != startWidth * startWidthBase)
		{
			_startWidth = startWidth * startWidthBase;
			trailRenderer.startWidth = _startWidth;
		}
		if(_endWidth != endWidth * endWidthBase)
		{
			_endWidth = endWidth * endWidthBase;
			trailRenderer.endWidth = _endWidth;
		}
		if(_time != time * timeBase)
		{
			_time = time * timeBase;
			trailRenderer.time = _time;
		}
	}
}
