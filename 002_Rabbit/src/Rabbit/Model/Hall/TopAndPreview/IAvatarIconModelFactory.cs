using System.Collections.Generic;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// アバターアイコンのモデルのファクトリーのインターフェイス.
	/// </summary>
	public interface IAvatarIconModelFactory
	{
		/// <summary>
		/// アイドルアイコンのモデルを作成.
		/// </summary>
		/// <param name="response">ホールトップレスポンス.</param>
		/// <param name="avatarDetailModel">アバター詳細モデル.</param>
		/// <param name="stageModel">ステージ.</param>
		/// <param name="idolModels">アイドルモデルリスト.</param>
		List<IdolIconModel> CreateIdolIconModels(UserHallTopIndexResponse response, AvatarDetailModel avatarDetailModel, StageModel stageModel, List<IdolModel> idolModels);

		/// <summary>
		/// ステージアイテムアイコンのモデルを作成.
		/// </summary>
		/// <param name="response">ホールトップレスポンス.</param>
		/// <param name="avatarDetailModel">アバター詳細モデル.</param>
		/// <param name="stageModel">ステージ.</param>
		/// <param name="stageItemModels">ステージアイテムモデルリスト.</param>
		List<StageItemIconModel> CreateStageItemIconModels(UserHallTopIndexResponse response, AvatarDetailModel avatarDetailModel, StageModel stageModel, Dictionary<int, List<StageItemModel>> stageItemModels);

		/// <summary>
		/// エフェクト系アイコンのモデルを作成.
		/// </summary>
		/// <param name="response">ホールトップレスポンス.</param>
		/// <param name="backgroundModel">背景モデル.</param>
		/// <param name="stageWallModel">ステージ背景モデル.</param>
		/// <param name="stageRoofModel">ステージ天井モデル.</param>
		/// <param name="frameModel">枠モデル.</param>
		/// <param name="effectModel">エフェクトモデル.</param>
		/// <param name="stageStickerModel">ステージステッカーモデル.</param>
		/// <param name="avatarDetailModel">アバター詳細モデル.</param>
		List<NormalAvatarIconModel> CreateNormalAvatarIconModels(UserHallTopIndexResponse response, NormalAvatarModel backgroundModel, NormalAvatarModel stageWallModel, NormalAvatarModel stageRoofModel, NormalAvatarModel frameModel, NormalAvatarModel effectModel, NormalAvatarModel stageStickerModel, AvatarDetailModel avatarDetailModel);
	}
}
