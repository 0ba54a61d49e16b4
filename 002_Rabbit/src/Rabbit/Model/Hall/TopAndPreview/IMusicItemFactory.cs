 using System.Collections.Generic;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// 楽曲情報アイテムモデル類を生成するファクトリークラスのインターフェイス
	/// </summary>
	public interface IMusicItemFactory
	{
		/// <summary>
		/// 楽曲情報アイテムモデル類の生成
		/// </summary>
		/// <returns>楽曲情報アイテムモデル類</returns>
		List<MusicItemModel> Create(List<int> musicIDs);
	}
}
