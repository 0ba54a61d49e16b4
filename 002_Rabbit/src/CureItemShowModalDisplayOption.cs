/*
 * Display option for the cure item selection modal, which carries a callback that receives the
 * chosen item ID.
 */
using System;
using UnityEngine;

/// <summary>
/// 回復アイテム選択モーダルの表示オプション
/// </summary>
public class CureItemShowModalDisplayOption : ModalDisplayOption
{
	public CureItemShowModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}

	// 選んだ回復アイテムID
	public Action<int> selectItemCallback { get; private set; }

	/// <summary>
	/// Until this is called, selectItemCallback stays null, and a later call replaces the earlier
	/// callback.
	/// </summary>
	public void SetSelectCureItemCallback( Action<int> selectItemCallback )
	{
		this.selectItemCallback = selectItemCallback;
	}
}
