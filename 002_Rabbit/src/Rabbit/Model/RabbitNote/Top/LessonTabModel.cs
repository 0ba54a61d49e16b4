using UniRx;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// ページリストのモデル.
	/// </summary>
	public interface IPageTabListModel
	{
		/// <summary>
		/// 現在のボードID.
		/// </summary>
		ReactiveProperty<int> BoardId { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize(int firstViewBoardId, IPageDetailModel pageDetailModel);

		/// <summary>
		/// タブの追加.
		/// </summary>
		void AddPageTabModel(int boardId, IPageTabModel tabModel);

		/// <summary>
		/// タブの選択.
		/// </summary>
		void SelectTab(int boardId);
		
		/// <summary>
		/// リセット.
		/// </summary>
		void Reset();
	}

	/// <summary>
	/// タブモデル.
	/// </summary>
	public interface IPageTabModel
	{
		/// <summary>
		/// タブの色.
		/// </summary>
		ReactiveProperty<UnityEngine.Color> TabColor { get; }

		/// <summary>
		/// 選択されているタブかどうか.
		/// </summary>
		ReactiveProperty<bool> IsSelect { get; }
		
		/// <summary>
		/// タブの名前.
		/// </summary>
		ReactiveProperty<string> TabName { get; }

		/// <summary>
		/// labelの表示位置.
		/// </summary>
		ReactiveProperty<int> LabelDepth { get; }

		/// <summary>
		/// spriteの表示位置.
		/// </summary>
		ReactiveProperty<int> SpriteDepth { get; }

		/// <summary>
		/// iconの表示位置.
		/// </summary>
		ReactiveProperty<int> IconDepth { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();

		/// <summary>
		/// 選択
		/// </summary>
		/// <param name="isSelect">選択中かどうか.</param>
		void Select(bool isSelect);

		/// <summary>
		/// 選択外のタブの色.
		/// </summary>
		/// <param name="isEvenNumber">偶数かどうか.</param>
		void SetUnSelectColor(bool isEvenNumber);

		/// <summary>
		/// depthセット.
		/// </summary>
		/// <param name="tabIndex">リスト番号.</param>
		/// <param name="totalPageTabCount">合計.</param>
		/// <param name="isSelect">選択中かどうか.</param>
		void SetDepth(int tabIndex, int totalPageTabCount, bool isSelect);
	}
}
