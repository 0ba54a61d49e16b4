/*
 * Wraps an Animator so a caller can fire a trigger and get a callback when the animation reports
 * its end. isAction stays true from StartAnimation until OnEndAnimation.
 */
using UnityEngine;

/// <summary>
/// 探索イベント エリアアニメーションの管理
/// </summary>
public class TourEventAreaAnimController : ContentsBehaviour
{
	public Animator mainAnimator;
	public bool isAction;
	protected System.Action endAction;
	// =========================================
	#region public method

	public void Init( System.Action endAction )
	{
		this.endAction = endAction;

	}

	public void StartAnimation( string key )
	{
		isAction = true;

		mainAnimator.SetTrigger( key );
	}

	public void OnEndAnimation()
	{
		// endAction runs before isAction is cleared.
		if( endAction != null )
		{
			endAction();
		}

		isAction = false;
	}

	#endregion public method
}
