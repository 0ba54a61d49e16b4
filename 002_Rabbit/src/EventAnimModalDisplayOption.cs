/*
 * Carries the item to label and the callback to run when the event animation modal ends. Both
 * default to null, and the base receives an empty string and false.
 */
using System;
using UnityEngine;

/// <summary>
/// イベント演出モーダル用モーダル表示オプション.
/// </summary>
public class EventAnimModalDisplayOption : ModalDisplayOption
{
	/// <summary>アイテムデータ.</summary>
	public ItemApiData itemData;

	/// <summary>演出終了時コールバック.</summary>
	public Action endCallback;

	/// <summary>コンストラクタ.</summary>
	/// <param name="itemData">アイテムデータ</param>
	/// <param name="endCallback">演出終了時コールバック</param>
	public EventAnimModalDisplayOption(ItemApiData itemData = null, Action endCallback = null) : base(string.Empty, false)
	{
		this.itemData = itemData;
		this.endCallback = endCallback;
	}
}
