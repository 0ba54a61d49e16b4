/*
 * Carries the pick-up selection modal's result callback, which receives the chosen button's
 * pick-ups; SetPickUpDataCallback only stores it, and this class never calls it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スカウトのピックアップ選択モーダルの表示オプション
/// </summary>
public class ScoutPickUpSelectModalDisplayOption : ModalDisplayOption
{
	public ScoutPickUpSelectModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}

	// 選んだボタンのピックアップ一覧
	public Action<List<MstScoutPickUpData>> pickUpDataCallback { get; private set; }

	public void SetPickUpDataCallback( Action<List<MstScoutPickUpData>> pickUpDataCallback )
	{
		this.pickUpDataCallback = pickUpDataCallback;
	}
}
