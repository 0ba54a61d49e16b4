using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using Rabbit.Helper.Hall;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// プレビューモデルのインターフェイス.
	/// </summary>
	public interface IPreviewModel
	{
		/// <summary>
		/// アイテム選択変更.
		/// </summary>
		/// <param name="avatarItemId">アバターアイテムID.</param>
		void ChangeSelectItem(int avatarItemId);
	}
}
