using UniRx;
using System.Collections;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Model.Hall.Shop;

namespace Rabbit.Presenter.Hall.Shop
{
	/// <summary>
	/// プレビューアイテムPresenterインターフェース.
	/// </summary>
	public interface IPreviewItemPresenter : ICleaner
	{
		/// <summary>
		/// 初期化を行う.
		/// </summary>
		IEnumerator InitCoroutine(IObserver<ICleaner> observer, IPreviewItemModel previewItemModel);
	}
}
