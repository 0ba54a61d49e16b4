/*
 * Carries the recommended-sort modal's result callback, which SetSortCallback stores and
 * sortEndCallback exposes; this class never calls it.
 */
using System;
using UnityEngine;

/// <summary>
/// おすすめ並び替えモーダルの表示オプション
/// </summary>
public class RecommendedModalDisplayOption : ModalDisplayOption
{
	public RecommendedModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}

	// 優先, ソート
	public Action<APP_DEFINE.SORT.CARD_SORT_TYPE, APP_DEFINE.SORT.CARD_SORT_TYPE> sortEndCallback { get; private set; }

	public void SetSortCallback( Action<APP_DEFINE.SORT.CARD_SORT_TYPE, APP_DEFINE.SORT.CARD_SORT_TYPE> sortEndCallback )
	{
		this.sortEndCallback = sortEndCallback;
	}
}
