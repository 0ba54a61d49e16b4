using System.Collections.Generic;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// アバターのセットのインターフェイス.
	/// </summary>
	public interface IAvatarSetSerializer
	{
		/// <summary>
		/// JSONに変換.
		/// </summary>
		/// <returns>JSON化したアバターのセット.</returns>
		List<UserHallTopIndexResponse.AvatarSet.Body> ToBody();
	}
}
