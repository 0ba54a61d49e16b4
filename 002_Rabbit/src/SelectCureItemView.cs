/*
 * Lets the player choose how many cure items of one kind to use. Init sets the cap from the
 * missing stamina and the item's cure amount, fills the name, effect and event term labels, and
 * starts the count at 1. OnLeft and OnRight step the count within 1 and that cap through
 * SetSelectCount, which also flags when the cure would pass max stamina. OnCure hands the master
 * data and count to the callback.
 */
using System;
using UnityEngine;

public class SelectCureItemView : PrefabBehaviour
{
	[SerializeField] private GameImageView imageView;
	[SerializeField] private UILabel haveCountLabel;
	[SerializeField] private UILabel nameLabel;
	[SerializeField] private UILabel termLabel;
	[SerializeField] private UIGrid nameRepositionGrid;
	[SerializeField] private UILabel selectCountLabel;
	[SerializeField] private UILabel cureLabel;
	[SerializeField] private GameObject rightButtonObj;
	[SerializeField] private GameObject rightShadowObj;
	[SerializeField] private GameObject leftButtonObj;
	[SerializeField] private GameObject leftShadowObj;
	[SerializeField] private GameObject oaverObj;
	[SerializeField] private UILabel overLabel;

	private Action<MstCureItemData, int> callback;
	private UserCureItemData userCureItemData;

	private int maxSelectCount;
	private int currentSelectCount;

	private int maxStamina;
	/// <summary>
	/// Read through this delegate on each check, so the over flag uses the current stamina.
	/// </summary>
	private Func<int> getStamina;

	public void Init( UserCureItemData _userCureItemData, int _maxStamina, Func<int> _getStamina, Action<MstCureItemData, int> _callback )
	{
		callback = _callback;
		userCureItemData = _userCureItemData;
		maxStamina = _maxStamina;
		getStamina = _getStamina;

		int overStamina = maxStamina - getStamina();
		// The cap is the number of items needed to fill the gap, rounded up and limited to the
		// owned count: max 100, current 70 and 20 per item give ceil(1.5) = 2, or 1 if only one is
		// owned.
		int maxCount = Mathf.CeilToInt( ( float )overStamina / ( float )CalculatingFormula.CureLifeParam( userCureItemData.mstCureItemData ) );
		maxSelectCount = maxCount >= userCureItemData.itemCount ? userCureItemData.itemCount : maxCount;

		MstCureItemData cureItemData = userCureItemData.mstCureItemData;

		UtilComponent.SetLabel( cureLabel, MST_MESSAGE.ITEM.SELECT_CURE_VIEW_CURE );
		UtilComponent.SetLabel( overLabel, MST_MESSAGE.ITEM.SELECT_CURE_VIEW_OVER_LIFE );

		imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CURE;
		imageView.LoadImage( cureItemData.itemId );

		UtilComponent.SetLabel( haveCountLabel, string.Format( MST_MESSAGE.ITEM.SELECT_CURE_VIEW_COUNT_FORMAT, userCureItemData.itemCount ) );

		string effectValue = string.Empty;
		switch( cureItemData.cureType )
		{
			case APP_DEFINE.ITEM.CURE_TYPE.MAX:
				effectValue = MST_MESSAGE.ITEM.SELECT_CURE_VIEW_ALL_CURE;
				break;
			case APP_DEFINE.ITEM.CURE_TYPE.FIXED:
			case APP_DEFINE.ITEM.CURE_TYPE.PERCENT:
				effectValue = string.Format( MST_MESSAGE.ITEM.SELECT_CURE_VIEW_CURE_FORMAT, CalculatingFormula.CureLifeParam( cureItemData ) );
				break;
		}
			
		UtilComponent.SetLabel( nameLabel, string.Format( MST_MESSAGE.ITEM.SELECT_CURE_VIEW_NAME_FORMAT,cureItemData.itemName, effectValue ) );

		// Event items show the event's close date as a time limit; others hide the term label.
		if( cureItemData.eventId > 0 )
		{
			UtilComponent.SetActive( termLabel, true );
			MstEventData eventData = Cache.mst.mstEventData[ cureItemData.eventId];
			string timeLimit = DateTimeExtension.ConvertFromLanguage( eventData.closeDate ).ToString( MST_MESSAGE.FORMAT.DATE_FORMAT_SHORT );
			UtilComponent.SetLabel( termLabel, string.Format( MST_MESSAGE.ITEM.SELECT_CURE_VIEW_TERM_FORMAT, timeLimit ) );
		}
		else
		{
			UtilComponent.SetActive( termLabel, false );
		}


		// Runs after the labels and term visibility change so the grid lays out the current
		// contents.
		nameRepositionGrid.Reposition();

		bool isCureAll = cureItemData.cureType == APP_DEFINE.ITEM.CURE_TYPE.MAX;
		UtilComponent.SetActive( rightButtonObj, !isCureAll );
		UtilComponent.SetActive( leftButtonObj, !isCureAll );

		// Full-cure items fix the count at 1 with the arrows and over marker hidden; fixed and
		// percent items go through SetSelectCount.
		switch( cureItemData.cureType )
		{
			case APP_DEFINE.ITEM.CURE_TYPE.MAX:
				currentSelectCount = 1;
				UtilComponent.SetLabel( selectCountLabel, 1 );
				UtilComponent.SetActive( oaverObj, false );
				break;

			case APP_DEFINE.ITEM.CURE_TYPE.FIXED:
			case APP_DEFINE.ITEM.CURE_TYPE.PERCENT:
				SetSelectCount( 1 );
				break;
		}
	}

	private void SetSelectCount( int count )
	{
		currentSelectCount = count;
		UtilComponent.SetLabel( selectCountLabel, count );
		// The shadows mark the ends of the range, at 1 and at the cap.
		UtilComponent.SetActive( leftShadowObj, count == 1 );
		UtilComponent.SetActive( rightShadowObj, count == maxSelectCount );

		int cureStamina = CalculatingFormula.CureLifeParam( userCureItemData.mstCureItemData ) * count;
		// With 20 per item, 2 selected and 70 of 100 stamina, 110 exceeds 100 so the over marker
		// shows.
		bool isOver = ( cureStamina + getStamina() ) > maxStamina;
		UtilComponent.SetActive( oaverObj, isOver );
	}

	public void OnRight()
	{
		if( currentSelectCount < maxSelectCount )
		{
			SetSelectCount( currentSelectCount + 1 );
		}
	}

	public void OnLeft()
	{
		if( currentSelectCount > 1 )
		{
			SetSelectCount( currentSelectCount - 1 );
		}
	}

	public void OnCure()
	{
		if( callback != null )
		{
			callback( userCureItemData.mstCureItemData, currentSelectCount );
		}
	}
}
