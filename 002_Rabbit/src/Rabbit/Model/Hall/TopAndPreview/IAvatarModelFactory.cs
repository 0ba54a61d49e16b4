using System.Collections.Generic;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// アバターのモデルファクトリーのインターフェイス.
	/// </summary>
	public interface IAvatarModelFactory
	{
		/// <summary>
		/// アイドルのモデルを作成.
		/// </summary>
		/// <returns>アバターファクトリー.</returns>
		List<IdolModel> CreateIdols(UserHallTopIndexResponse response, IInputGuardModel inputGuardModel, IAvatarLvUp avatarLvUp, IUserHallTopYellRepository yellRepository);

		/// <summary>
		/// ステージアイテムのモデルを作成.
		/// </summary>
		Dictionary<int, List<StageItemModel>> CreateStageItemLists(UserHallTopIndexResponse response);

		/// <summary>
		/// 背景のモデル作成.
		/// </summary>
		/// <returns>背景の情報.</returns>
		NormalAvatarModel CreateNormalAvatar();

		/// <summary>
		/// ステージ背景のモデル作成.
		/// </summary>
		/// <returns>ステージ背景の情報.</returns>
		StageWallModel CreateStageWall();

		/// <summary>
		/// ステージ天井のモデル作成.
		/// </summary>
		/// <returns>ステージ天井の情報.</returns>
		StageRoofModel CreateStageRoof();

		/// <summary>
		/// エフェクトのモデル作成.
		/// </summary>
		/// <returns>エフェクトの情報.</returns>
		EffectModel CreateEffect();
	}
}
