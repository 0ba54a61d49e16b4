using System.Collections.Generic;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// アバター装飾アイコンを生成するファクトリーのインターフェイス.
	/// </summary>
	public interface IAvatarItemIconFactory
	{
		/// <summary>
		/// アイコンリストを生成.
		/// </summary>
		/// <param name="response">レスポンス.</param>
		/// <param name="isChangingFunc">変更中か確認する関数.</param>
		List<AvatarItemIconModel> Create(UserOrnamentIndexResponse response, System.Func<bool> isChangingFunc);
	}

}
