using System.Collections.Generic;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// 楽曲情報カテゴリーモデル類を生成するファクトリークラスのインターフェイス
	/// </summary>
	public interface IMusicCategoryFactory
	{
		/// <summary>
		/// カテゴリーモデルの生成
		/// </summary>
		/// <returns>楽曲情報カテゴリーモデル類</returns>
		List<MusicCategoryModel> Create(List<int> musicIDs);
	}
}
