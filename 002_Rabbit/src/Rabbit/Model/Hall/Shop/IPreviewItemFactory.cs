using System.Collections;
using System.Collections.Generic;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Shop
{
	/// <summary>
	/// プレビューアイテムモデル生成用ファクトリーのインターフェイス.
	/// </summary>
	public interface IPreviewItemFactory
	{
		/// <summary>
		/// プレビューアイテム生成.
		/// </summary>
		/// <returns>プレビューアイテム生成.</returns>
		IEnumerator CreateCorutine(IPreviewItemModel previewItemModel);

		/// <summary>
		/// プレビューモデル削除.
		/// </summary>
		void Remove(int avatarItemId);
	}
}
