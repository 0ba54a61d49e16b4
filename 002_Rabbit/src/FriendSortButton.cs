/*
 * Sort button for the friend list. It shows its sort name and an active marker, and ButtonOn and
 * ButtonOff track whether it is selected.
 */
using UnityEngine;

using Message = MST_MESSAGE;

//==============================================================================
/// <summary>
/// フレンドソートボタンクラス
/// </summary>
//==============================================================================
public class FriendSortButton : ContentsBehaviour 
{
	/// <summary>ソートタイプ.</summary>
	public APP_DEFINE.FRIEND.FRIEND_SORT_TYPE sortType;
	/// <summary>アクティブオブジェクト.</summary>
	public GameObject objActive;
	/// <summary>ソート名ラベル.</summary>
	public UILabel lblSortName;
	
	
	/// <summary>選択処理を行っているかどうか.</summary>
	private bool isSelect;

	
	/// <summary>ボタンが押されているかどうか取得.</summary>
	public bool isButtonOn{
		get{ return isSelect; }
	}
	
	/// <summary>ソートボタンの初期化.</summary>
	public void InitFriendSort(APP_DEFINE.FRIEND.FRIEND_SORT_TYPE sortType)
	{
		// The label uses this button's own sortType. The argument is the chosen type, and only a
		// matching button is switched on. A button that doesn't match is not switched off here, so
		// ButtonOff is needed for that.
		UtilComponent.SetLabel(lblSortName, APP_DEFINE.FRIEND.sortNameDic[this.sortType]);

		if(this.sortType == sortType)
		{
			ButtonOn();
		}
	}
	
	/// <summary>ボタンを選択(アクティブにする).</summary>
	public void ButtonOn()
	{
		UtilComponent.SetActive(objActive, true);
		isSelect = true;
	}
	
	/// <summary>ボタンの選択解除(アクティブにしない).</summary>
	public void ButtonOff()
	{
		UtilComponent.SetActive(objActive, false);
		isSelect = false;
	}

}
