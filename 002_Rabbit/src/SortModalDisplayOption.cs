/*
 * Holds up to three result callbacks for the sort modal: the full card sort with its filter and
 * chosen characters, the gallery's priority and sort, and the character sort. Each has its own
 * setter, and this class never invokes any of them.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ソートモーダルの表示オプション. option keys: "sortModalType", "priorityType", "sortType",
/// "filterType", "filterProfileIds".
/// </summary>
public class SortModalDisplayOption : ModalDisplayOption
{
	public SortModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}

	// 優先, ソート, 絞り込み, 絞り込みキャラ
	public Action<APP_DEFINE.SORT.CARD_SORT_TYPE, APP_DEFINE.SORT.CARD_SORT_TYPE, APP_DEFINE.SORT.CARD_FILTER_TYPE, ArrayList> sortEndCallback { get; private set; }

	// ギャラリー: 優先, ソート
	public Action<APP_DEFINE.SORT.CARD_SORT_TYPE, APP_DEFINE.SORT.CARD_SORT_TYPE> sortGalleryCallBack { get; private set; }

	// キャラ: ソート
	public Action<APP_DEFINE.SORT.CARD_SORT_TYPE> sortCharaCallback { get; private set; }

	/// <summary>
	/// Each setter replaces only its own callback; callbacks that were never set stay null.
	/// </summary>
	public void SetSortCallback( Action<APP_DEFINE.SORT.CARD_SORT_TYPE, APP_DEFINE.SORT.CARD_SORT_TYPE, APP_DEFINE.SORT.CARD_FILTER_TYPE, ArrayList> sortEndCallback )
	{
		this.sortEndCallback = sortEndCallback;
	}

	public void SetSortGalleryCallback( Action<APP_DEFINE.SORT.CARD_SORT_TYPE, APP_DEFINE.SORT.CARD_SORT_TYPE> sortGalleryCallBack )
	{
		this.sortGalleryCallBack = sortGalleryCallBack;
	}

	public void SetSortCharaCallback( Action<APP_DEFINE.SORT.CARD_SORT_TYPE> sortCharaCallback )
	{
		this.sortCharaCallback = sortCharaCallback;
	}
}
