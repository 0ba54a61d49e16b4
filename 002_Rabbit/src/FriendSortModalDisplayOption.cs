/*
 * Extends the base modal options with one callback that receives a FRIEND_SORT_TYPE value; the
 * constructor forwards the prefab path and continuity flag unchanged to the base.
 */
using System;
using UnityEngine;

public class FriendSortModalDisplayOption : ModalDisplayOption
{
	// ***************************************************
	// public method
	// ***************************************************

	public FriendSortModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}


	
	// ***************************************************
	// public method for set
	// ***************************************************

	// フレンドソートタイプ
	public Action<APP_DEFINE.FRIEND.FRIEND_SORT_TYPE> friendSortEndCallback { get; private set; }
	
	/// <summary>
	/// Overwrites any earlier callback; because the setter is private, friendSortEndCallback stays
	/// null until this runs.
	/// </summary>
	public void SetFriendSortCallback( Action<APP_DEFINE.FRIEND.FRIEND_SORT_TYPE> friendSortEndCallback )
	{
		this.friendSortEndCallback = friendSortEndCallback;
	}
}
