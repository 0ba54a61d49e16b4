/*
 * Carries the data for a pick-up gacha character detail modal: the character ids to show, a center
 * count and a gacha group id. The given prefab path and false are passed to the base option.
 */
using UnityEngine;
using System.Collections.Generic;

//---------------------------------------------------------------------------------------
/**
* @file: GachaPickUpCharaDetailModalDisplayOption.cs
* @brief: ガチャ詳細画面の説明文オプション
* @date: 2018/01/05
* @detail：
	トレジャーガチャで実装したオプションをピックアップガチャ用に改修
	互換性を失ったため親クラスに「modal」とprefabPathを渡す必要がある
*
*/
//---------------------------------------------------------------------------------------
public class GachaPickUpCharaDetailModalDisplayOption : ModalDisplayOption
{
	/// <summary>
	/// 説明文のオプション
	/// </summary>
	public int centerCharaCount;

	/// <summary>
	/// ガチャグループの用途
	/// </summary>
	public int gachaGroupId;

	/// <summary>
	/// 説明文表示用に保持するビュー用の値
	/// </summary>
	public List<int> viewCharaIds = new List<int>();

	public GachaPickUpCharaDetailModalDisplayOption(string prefabPath, List<int> viewCharaIds, int centerCharaCount, int gachaGroupId)
		:
		base(prefabPath, false)
	{
		// Stores the caller's list reference, replacing the empty default, so later changes to
		// that list are seen here and a null argument leaves the field null.
		this.viewCharaIds = viewCharaIds;
		this.centerCharaCount = centerCharaCount;
		this.gachaGroupId = gachaGroupId;
	}
}
