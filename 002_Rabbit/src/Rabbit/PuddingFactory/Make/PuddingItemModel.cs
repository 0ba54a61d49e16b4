/*
 * Represents one selectable entry with a reactive checkmark and an event that reports its id on
 * selection.
 */
namespace Rabbit.PuddingFactory.Make
{
	using UniRx;

	public class PuddingItemModel
	{
		public PuddingItemModel(int id, string name, bool changeColor)
		{
			this.ItemId = id;
			this.Name = name;
			this.ChangeColor = changeColor;
		}

		public int ItemId { get; private set; }

		public string Name { get; private set; }

		public bool ChangeColor { get; private set; }

		public IReadOnlyReactiveProperty<bool> IsSelected => this._isSelected;

		public IObservable<int> SelectAsObservable => this._selectSubject;

		/// <summary>
		/// Ids below 100 always become checked, while ids of 100 or more toggle. The id is emitted
		/// on every call, even when the checkmark did not change.
		/// </summary>
		public void ChangeItem()
		{
			// メインパーツアイテムの場合はチェックマークを非表示にする事は無い。
			this._isSelected.Value = this.ItemId >= 100 ? !this._isSelected.Value : true;
			this._selectSubject.OnNext(this.ItemId);
		}

		public void ToggleCheckMark(bool isSelected)
		{
			// Forcing the notification refreshes the view even when the value is unchanged.
			this._isSelected.SetValueAndForceNotify(isSelected);
		}

		private readonly ReactiveProperty<bool> _isSelected = new ReactiveProperty<bool>();

		private readonly Subject<int> _selectSubject = new Subject<int>();
	}
}
