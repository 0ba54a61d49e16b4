/*
 * Scales this object from the pinch state at AppMgrs.touch.pinch and snaps the scale to the
 * fit-width or fit-height rate when it is close. Update copies savePinchRate into currentRate when
 * the pinch moved enough, applies it only within pinchMin to pinchMax, and then runs CheckFit. A
 * snap writes the fitted rate back to savePinchRate, so the next pinch starts from it.
 */
using UnityEngine;
using DG.Tweening;

public class ScreenPinchComponent : PrefabBehaviour 
{
	public UIPanel	targetPanel;
	private float	currentRate		= 0;
	public float	pinchMax		= 2.0f;
	public float	pinchMin		= 0.5f;
	public bool		pinchEnable		= true;
	public bool		isFitCenter		= true;
	public bool		isFitWidth		= true;
	public bool		isFitHeight		= true;

	public void Update()
	{
		if(!pinchEnable)return;
		if(AppMgrs.touch.pinch.pinchFlg)
		{
			// A frame counts only when both the change from the current scale and the raw pinch
			// rate lie strictly between minRate and maxRate.
			if(AppMgrs.touch.pinch.minRate < Mathf.Abs(currentRate - AppMgrs.touch.pinch.pinchRate)
				&& Mathf.Abs(currentRate - AppMgrs.touch.pinch.pinchRate) < AppMgrs.touch.pinch.maxRate
				&& AppMgrs.touch.pinch.minRate < AppMgrs.touch.pinch.pinchRate
				&& AppMgrs.touch.pinch.pinchRate < AppMgrs.touch.pinch.maxRate)
			{
				currentRate = AppMgrs.touch.pinch.savePinchRate;
				if(pinchMin <= currentRate && currentRate <= pinchMax)
				{
					SetLocalScaleFromCurrentRate();
					CheckFit();
				}
			}
		}
	}

	private void FitWidth()
	{
		if(isFitWidth && Mathf.Abs(AppMgrs.touch.pinch.fitWidthRate - currentRate) < AppMgrs.touch.pinch.fitRate)
		{
			currentRate = AppMgrs.touch.pinch.fitWidthRate;
			AppMgrs.touch.pinch.savePinchRate = currentRate;
			SetLocalScaleFromCurrentRate();
		}
	}

	private void FitHeight()
	{
		if(isFitHeight && Mathf.Abs(AppMgrs.touch.pinch.fitHeightRate - currentRate) < AppMgrs.touch.pinch.fitRate)
		{
			currentRate = AppMgrs.touch.pinch.fitHeightRate;
			AppMgrs.touch.pinch.savePinchRate = currentRate;
			SetLocalScaleFromCurrentRate();
		}
	}

	private void FitCenter()
	{
		// Recentering happens only when the scale is below both fit rates plus minRate, and it is
		// repeated through WaitFitCenter.
		if(isFitCenter && currentRate < (AppMgrs.touch.pinch.fitHeightRate + AppMgrs.touch.pinch.minRate) && currentRate < (AppMgrs.touch.pinch.fitWidthRate + AppMgrs.touch.pinch.minRate))
		{
			targetPanel.clipOffset = Vector2.zero;
			targetPanel.transform.localPosition = Vector3.zero;
			CallbackWaitForFrame(WaitFitCenter, 1);
		}
	}

	private void WaitFitCenter()
	{
		targetPanel.clipOffset = Vector2.zero;
		targetPanel.transform.localPosition = Vector3.zero;
	}

	private void SetLocalScaleFromCurrentRate()
	{
		this.transform.localScale = new Vector3(currentRate, currentRate, this.transform.localScale.z);
	}

	public void CheckFit()
	{
		// Only the closer fit target is tried; with width 1.0, height 1.5 and rate 1.1, width
		// wins, and the scale snaps only if that gap is under fitRate.
		if(Mathf.Abs(AppMgrs.touch.pinch.fitWidthRate - currentRate) < Mathf.Abs(AppMgrs.touch.pinch.fitHeightRate - currentRate))
		{
			FitWidth();
		}
		else
		{
			FitHeight();
		}
		FitCenter();
	}

	public void AllReset()
	{
		currentRate = 0;
		AppMgrs.touch.pinch.AllReset();
	}
}
