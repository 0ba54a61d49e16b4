/*
 * Moves this object along targetList one point at a time, spending moveTimeOneItem seconds per
 * segment or, with isFlatSpeed, moveTimeOneItem per unit of distance. MoveStart begins at the
 * segment from targetList[0] to targetList[1], Update interpolates and advances through SetTarget,
 * and EndMoving fires endDelegate after the last point. After the end, waitingEnd counts down the
 * longest trail time. A MoveStart during that countdown, or while still moving, first resets the
 * trails and the position.
 */
using UnityEngine;
using System.Collections;

public class MoveToTarget : ContentsBehaviour {
	
	public Transform[]			targetList;
	public float				moveTimeOneItem = 0.5f;
	private float				nowOneTime = 0.5f;
	public UITweener.Style		playStyle;
	public bool					isFlatSpeed;

	public bool					isActive;
	private float				waitingEnd;
	public TrailRenderer[]		trails;
	private float[]				defaultStartWidth;
	private float[]				defaultEndWidth;
	private float[]				defaultTimes;

	private int					nowIndex;
	private float				nowPassTime;
	private Vector3				nextPosition;
	private Vector3				prePosition;

	public EventDelegate		endDelegate;

	public void Update()
	{
		if (isActive)
		{
			// The rate is read before this frame's time is added, so a segment snaps one frame
			// late; with 0.5 s segments and 0.2 s frames the rates run 0, 0.4, 0.8, 1.2, snapping
			// on the fourth frame.
			float positionRate = nowPassTime / nowOneTime;	
			nowPassTime += Time.deltaTime;

			Vector3 nowPosition = nextPosition;
			if(positionRate >= 1){
				positionRate = 1;
				transform.position = nextPosition;
				nowIndex++;
				
				SetTarget(nowIndex);
				
			}else{
				nowPosition = nextPosition * positionRate + prePosition * (1 - positionRate);
				transform.position = nowPosition;
			}
		}else if(waitingEnd >= 0){
			waitingEnd -= Time.deltaTime;
		}
	}

	public void MoveStart(EventDelegate evDelegate = null)
	{
		// On this restart path the reset clears isActive and waitingEnd, then calls MoveStart
		// again, which passes this check the second time.
		if(isActive || waitingEnd > 0){
			ResetPosition(evDelegate);
			return;
		}

		if(evDelegate != null){
			endDelegate = evDelegate;
		}

		if(targetList.Length == 0){
			return;
		}
		
		// With a single point, SetTarget(1) is already past the end, so the move finishes at once.
		nowIndex = 1;
		nowPassTime = 0;
		isActive = true;
		SetTarget(nowIndex);
		// A zero per-item time jumps straight to the last point and ends the move without any
		// frame of movement.
		if(isActive && moveTimeOneItem == 0){
			if(targetList.Length > 0)
				transform.position = targetList[targetList.Length - 1].position;
			EndMoving();
		}
	}

	private void ResetPosition(EventDelegate evDelegate = null){
		// リセット
		if(trails.Length > 0)
		{
			StartCoroutine(ResetTrailRendererIE(evDelegate));
		}
		else
		{
			isActive = false;
			MoveStart(evDelegate);
		}
	}


	/// <summary>
	/// Zeroes the trail widths and times while the object jumps to targetList[0], then restores
	/// them 0.1 s later; the original trail values are captured only on the first call.
	/// </summary>
	protected IEnumerator ResetTrailRendererIE(EventDelegate evDelegate = null)
	{
		bool isFirst = false;
		isActive = false;
		if(defaultTimes == null || defaultTimes.Length == 0)
		{
			isFirst = true;
			
			defaultTimes = new float[trails.Length];
			defaultStartWidth = new float[trails.Length];
			defaultEndWidth = new float[trails.Length];
		}
		
		for(int i = 0; i < trails.Length; i++)
		{
			if(isFirst)
			{
				defaultStartWidth[i] = trails[i].startWidth;
				defaultEndWidth[i] = trails[i].endWidth;
				defaultTimes[i] = trails[i].time;
			}
			
			trails[i].startWidth = 0;
			trails[i].endWidth = 0;
			trails[i].time = 0;
		}
		yield return null;
		transform.position = targetList[0].position;
		yield return new WaitForSeconds(0.1f);
		for(int i = 0; i < trails.Length; i++)
		{
			trails[i].time = defaultTimes[i];
			trails[i].startWidth = defaultStartWidth[i];
			trails[i].endWidth = defaultEndWidth[i];
		}
		waitingEnd = 0;
		MoveStart(evDelegate);
	}

	private void SetTarget(int index){
		if(index >= targetList.Length){
			EndMoving();
			return;
		}
		nowPassTime = 0;
		if(index == 0){
			prePosition = transform.position;
		}else{
			prePosition = targetList[index - 1].position;
		}
		nextPosition = targetList[index].position;

		if(isFlatSpeed){
			float distance = Vector3.Distance(nextPosition, prePosition);
			// For example, 0.5 times a 4-unit segment gives a 2 s segment.
			nowOneTime = moveTimeOneItem * distance;
		}else{
			nowOneTime = moveTimeOneItem;
		}

	}

	private void EndMoving()
	{
		isActive = false;
		nowIndex = 0;
		waitingEnd = 0;
		foreach(var endObj in trails)
		{
			// waitingEnd ends up as the longest trail time.
			if(waitingEnd <= endObj.time)
			{
				waitingEnd = endObj.time;
			}
		}

		if(endDelegate != null){
			endDelegate.Execute();
		}
		
	}

}
