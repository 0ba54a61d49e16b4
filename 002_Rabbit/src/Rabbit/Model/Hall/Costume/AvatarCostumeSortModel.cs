/*
 * Holds the costume list's sort key and direction, loaded from local storage by Init, and steps
 * them on user input. SwitchSort and SwitchSortOrder each play a sound, update the displayed name
 * or direction and fire OnSortChanged. After that, both refuse further input until AllowSorting is
 * called once the sort has been applied.
 */
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
  /// <summary>
  /// アバターソートモデル.
  /// </summary>
  public class AvatarCostumeSortModel : IAvatarCostumeSortModel
  {
    /// <summary>
    /// SE発火.
    /// </summary>
    private readonly Subject<APP_DEFINE.SE_ID> _se = new Subject<APP_DEFINE.SE_ID>();
    public IObservable<APP_DEFINE.SE_ID> Se { get { return _se; } }

    /// <summary>
    /// アバターソート種別.
    /// </summary>
    private SORT_COSTUME _sort;

    /// <summary>
    /// アバターソートオーダー.
    /// </summary>
    private SORT_ORDER _sortOrder;

    /// <summary>
    /// ソート変更コールバック.
    /// </summary>
    private readonly Subject<Unit> _sortSubject = new Subject<Unit>();

    public IObservable<Unit> OnSortChanged { get { return _sortSubject; } }

    /// <summary>
    /// ソート名.
    /// </summary>
    private readonly ReactiveProperty<string> _sortName = new ReactiveProperty<string>();

    public IReadOnlyReactiveProperty<string> SortName { get { return _sortName; } }

    /// <summary>
    /// 昇順降順.
    /// </summary>
    private readonly ReactiveProperty<bool> _descending = new ReactiveProperty<bool>();

    public IReadOnlyReactiveProperty<bool> IsSortOrderDescending { get { return _descending; } }

    /// <summary>
    /// 現在のソート.
    /// </summary>
    public SORT_COSTUME Sort { get { return _sort; } }

    /// <summary>
    /// 降順かどうか.
    /// </summary>
    public bool Descending { get { return this._descending.Value; } }

    /// <summary>
    /// ソート連打している時に押せないようにするフラグ.
    /// </summary>
    private bool _isSorting;

    /// <summary>
    /// Sort初期化.
    /// </summary>
    public void Init()
    {
      // Negative stored values are clamped to 0 before the cast to the enums.
      _sort = (SORT_COSTUME)(AppKvsLocal.instance.costumeSortType < 0 ? 0 : AppKvsLocal.instance.costumeSortType);
      _sortOrder = (SORT_ORDER)(AppKvsLocal.instance.costumeSortOrderType < 0 ? 0 : AppKvsLocal.instance.costumeSortOrderType);

      // MAX marks the end of the sort kinds and has no name entry, so a stored MAX falls back to
      // NEW.
      if (this._sort == SORT_COSTUME.MAX)
      {
        this._sort = SORT_COSTUME.NEW;
      }

      _sortName.Value = HallConfing.COSTUME_SORT_NAME[this._sort];
      _descending.Value = this._sortOrder == SORT_ORDER.DESCENDING;
      // Clears the lock so the first switch after Init is accepted.
      _isSorting = false;
    }

    /// <summary>
    /// ソート切り替え.
    /// </summary>
    public void SwitchSort()
    {
      // Ignores repeated presses while a previous change is still being applied; the lock is
      // lifted only by AllowSorting.
      if (_isSorting)
      {
        return;
      }
      _isSorting = true;

      _se.OnNext(APP_DEFINE.SE_ID.DONE);

      // Steps to the next enum value and wraps from the last real kind back to NEW, skipping the
      // MAX sentinel.
      _sort = _sort + 1;
      if (_sort == SORT_COSTUME.MAX)
      {
        _sort = SORT_COSTUME.NEW;
      }

      _sortName.Value = HallConfing.COSTUME_SORT_NAME[_sort];

      // Listeners re-sort on this signal and are expected to call AllowSorting when done, or
      // further switches stay ignored.
      _sortSubject.OnNext(Unit.Default);
    }

    /// <summary>
    /// ソートオーダー切り替え.
    /// </summary>
    public void SwitchSortOrder()
    {
      if (_isSorting)
      {
        return;
      }
      _isSorting = true;

      _se.OnNext(APP_DEFINE.SE_ID.DONE);
      // Any order other than DESCENDING becomes DESCENDING, so the two values alternate.
      if (_sortOrder == SORT_ORDER.DESCENDING)
      {
        _sortOrder = SORT_ORDER.ASCENDING;
      }
      else
      {
        _sortOrder = SORT_ORDER.DESCENDING;
      }

      _descending.Value = _sortOrder == SORT_ORDER.DESCENDING;

      _sortSubject.OnNext(Unit.Default);
    }

    /// <summary>
    /// ソート処理の完了後、再びソートを許可する.
    /// </summary>
    public void AllowSorting()
    {
      // Lifts the lock set by either switch method.
      _isSorting = false;
    }
  }
}
