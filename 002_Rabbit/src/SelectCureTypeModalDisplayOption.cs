/*
 * Carries the cure-type modal's result callback, taking the new life value and the life update
 * time; SetCureCallback only stores it.
 */
using System;
using UnityEngine;

/// <summary>
/// 回復方法選択モーダルの表示オプション
/// </summary>
public class SelectCureTypeModalDisplayOption : ModalDisplayOption
{
	public SelectCureTypeModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}

	// 回復後のライフ, ライフ更新日時
	public Action<int, DateTime> cureCallback { get; private set; }

	public void SetCureCallback( Action<int, DateTime> cureCallback )
	{
		this.cureCallback = cureCallback;
	}
}
