using System.Collections.Generic;
using UnityEngine;

namespace Rabbit.Model.Hall.Shop
{
	/// <summary>
	/// ショップアイテムモデル生成用ファクトリーのインターフェイス. 
	/// </summary>
	public interface IItemFactory
	{
		/// <summary>
		/// ショップアイテムモデルリスト生成.
		/// </summary>
		/// <returns>ショップアイテムモデルリスト.</returns>
		List<ItemModel> Create(UserShopIndexResponse response);
	}
}
