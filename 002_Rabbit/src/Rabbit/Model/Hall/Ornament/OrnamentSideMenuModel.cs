/*
 * Holds the state of the ornament side menu. Category, sort key and sort order start from values
 * saved in AppKvsLocal, and each change to them asks AvatarItemListModel to rebuild the visible
 * items. Init must be called once to build the first list. The view can read the open state and a
 * sound id for each toggle. Animating returns the input guard's own reactive flag, so writing to
 * it changes the guard.
 */
using UniRx;

namespace Rabbit.Model.Hall.Ornament {
	public class OrnamentSideMenuModel : IOrnamentSideMenuModel {
		private readonly AvatarItemListModel _itemListModel;
		private readonly InputGuardModel _inputGuardModel;

		private readonly ReactiveProperty<CATEGORY> _category;
		private readonly ReactiveProperty<bool> _opened;

		private readonly ReactiveProperty<SORT> _sort;
		private readonly ReactiveProperty<SORT_ORDER> _sortOrder;
		/// <summary>
		/// This is written before or together with the open state, so a view that watches it can
		/// play the matching open or close sound.
		/// </summary>
		private readonly ReactiveProperty<APP_DEFINE.SE_ID> _toggleSe = new ReactiveProperty<APP_DEFINE.SE_ID>();

		public OrnamentSideMenuModel(AvatarItemListModel itemListModel, InputGuardModel inputGuardModel) {
			_itemListModel = itemListModel;
			_inputGuardModel = inputGuardModel;

			_category = new ReactiveProperty<CATEGORY>((CATEGORY) AppKvsLocal.instance.ornamentCategoryType);
			_opened = new ReactiveProperty<bool>(false);

			_sort = new ReactiveProperty<SORT>((SORT) AppKvsLocal.instance.ornamentSortType);
			_sortOrder = new ReactiveProperty<SORT_ORDER>((SORT_ORDER) AppKvsLocal.instance.ornamentSortOrderType);
		}

		public IReadOnlyReactiveProperty<CATEGORY> Category => _category;
		public IReadOnlyReactiveProperty<bool> Open => _opened;
		public IReadOnlyReactiveProperty<SORT> Sort => _sort;
		public IReadOnlyReactiveProperty<SORT_ORDER> SortOrder => _sortOrder;
		public ReactiveProperty<bool> Animating => _inputGuardModel.Guard;
		public IReadOnlyReactiveProperty<APP_DEFINE.SE_ID> ToggleSe => _toggleSe;

		/// <summary>
		/// Builds the first item list from the saved filter. Nothing else does this before the
		/// user's first change.
		/// </summary>
		public void Init() {
			_itemListModel.UpdataViewItem(_category.Value, _sort.Value, _sortOrder.Value);
		}

		/// <summary>
		/// This works as a two-tap toggle. When the menu is closed, a tap only opens it and the
		/// category passed in is ignored. When it is open, tapping the current category closes it,
		/// and tapping another category switches to it and rebuilds the list while the menu stays
		/// open. Example: closed on A, tap B, and the menu opens on A; tap B again, and the list is
		/// rebuilt for B.
		/// </summary>
		public void ChangeCategory(CATEGORY category) {
			if (_opened.Value == false) {
				_toggleSe.Value = APP_DEFINE.SE_ID.HALL_CATEGORY_OPEN;
				_opened.Value = true;
			} else {
				if (category == _category.Value) {
					_opened.Value = false;
					_toggleSe.Value = APP_DEFINE.SE_ID.HALL_CATEGORY_CLOSE;
					return;
				}
				_toggleSe.Value = APP_DEFINE.SE_ID.HALL_CATEGORY_CLOSE;
				_category.Value = category;

				_itemListModel.UpdataViewItem(_category.Value, _sort.Value, _sortOrder.Value);
			}
		}

		public void ForceClose() {
			// The value is forced out so observers still react when the menu is already closed.
			_opened.SetValueAndForceNotify(false);
		}

		public void SwitchSortOrder() {
			// The two orders swap. Any other value stays as it is, but the list is still rebuilt.
			switch (_sortOrder.Value) {
				case SORT_ORDER.ASCENDING:
					_sortOrder.Value = SORT_ORDER.DESCENDING;
					break;
				case SORT_ORDER.DESCENDING:
					_sortOrder.Value = SORT_ORDER.ASCENDING;
					break;
			}
			_itemListModel.UpdataViewItem(_category.Value, _sort.Value, _sortOrder.Value);
		}

		public void SwitchSort() {
			// The sort key cycles NEW_SALE, NEW_GET, RARE, OWN_NUM and back to NEW_SALE. A value
			// outside this cycle stays unchanged.
			switch (_sort.Value) {
				case SORT.NEW_SALE:
					_sort.Value = SORT.NEW_GET;
					break;
				case SORT.NEW_GET:
					_sort.Value = SORT.RARE;
					break;
				case SORT.RARE:
					_sort.Value = SORT.OWN_NUM;
					break;
				case SORT.OWN_NUM:
					_sort.Value = SORT.NEW_SALE;
					break;
			}
			_itemListModel.UpdataViewItem(_category.Value, _sort.Value, _sortOrder.Value);
		}
	}
}
