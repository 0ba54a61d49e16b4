/*
 * Shows a full-cure choice: the held count is the user's paidCoinSum, the name joins
 * MELODY_STAR_NAME with the full-cure text, and the needed count is shown as passed in. OnCure
 * only runs the stored callback, when one is set.
 */
using System;
using UnityEngine;

public class SelectStellaView : PrefabBehaviour
{
	[SerializeField] private UILabel haveCountLabel;
	[SerializeField] private UILabel nameLabel;
	[SerializeField] private UILabel needCountLabel;
	[SerializeField] private UILabel cureLabel;

	private Action callback;

	public void Init( int _needCount, Action _callback )
	{
		callback = _callback;

		UtilComponent.SetLabel( cureLabel, MST_MESSAGE.ITEM.SELECT_CURE_VIEW_CURE );
		UtilComponent.SetLabel( haveCountLabel, string.Format( MST_MESSAGE.ITEM.SELECT_CURE_VIEW_COUNT_FORMAT, Cache.user.param.paidCoinSum ) );
		UtilComponent.SetLabel( nameLabel, string.Format( MST_MESSAGE.ITEM.SELECT_CURE_VIEW_NAME_FORMAT, MST_MESSAGE.ITEM.MELODY_STAR_NAME, MST_MESSAGE.ITEM.SELECT_CURE_VIEW_ALL_CURE ) );
		UtilComponent.SetLabel( needCountLabel, _needCount );
	}

	public void OnCure()
	{
		if( callback != null )
		{
			callback();
		}
	}
}
