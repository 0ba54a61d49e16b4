using UnityEngine;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アイドル衣装リソースキャッシュのインターフェイス.
	/// </summary>
	public interface IHallCostumeResourceCache
	{
		/// <summary>
		/// アイドルのアイコン取得.
		/// </summary>
		/// <returns>アイドルのアイコン.</returns>
		Texture2D GetIdolIcon(int charaProfileId);

		/// <summary>
		/// 衣装のテクスチャ取得.
		/// </summary>
		/// <returns>衣装テクスチャ.</returns>
		Texture2D GetCostumeTexture(int avatarItemId);

		/// <summary>
		/// モーションのテクスチャ取得.
		/// </summary>
		/// <returns>モーションテクスチャ.</returns>
		Texture2D GetMotionTexture(int avatarItemId, int motionId);

		/// <summary>
		/// アイドルのアセットバンドル取得
		/// </summary>
		/// <returns>アイドルのアセットバンドル.</returns>
		AssetBundle GetIdolAssetBundle(int avatarItemId);

		/// <summary>
		/// アイドルのアセットバンドルエフェクト取得.
		/// </summary>
		/// <returns>エフェクトのアセットバンドル.</returns>
		AssetBundle GetIdolEffectAssetBundle(int effectResourceId);
	}

}
