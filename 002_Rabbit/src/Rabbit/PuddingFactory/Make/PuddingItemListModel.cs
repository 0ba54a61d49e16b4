/*
 * Builds the list of selectable item models for the current category, rebuilding it whenever
 * CategoryListModel reports a change. Category 0 lists four fixed main parts. Any other category
 * lists the already-released master items of that category, sorted by SortNo. Each item's
 * selection handler unchecks the previous choice and restores the saved colour from
 * Cache.kvsLocal.PuddingFactory. It then pushes that colour to the palette and emits a main-part
 * id or a PuddingParts for PuddingModel. SetColorPalletModel must be called before any category
 * change or selection, since both builders use the palette.
 */
namespace Rabbit.PuddingFactory.Make
{
	using System.Collections.Generic;
	using System.Linq;
	using UniRx;

	public class PuddingItemListModel
	{
		/// <summary>
		/// Fixed main-part ids in this order. The switch in GeneratePuddingMainItems maps each id
		/// back to its position, so the two must stay in step.
		/// </summary>
		public PuddingItemListModel(CategoryListModel model)
		{
			this._puddingMainPartsList = new List<PuddingMainParts>();
			this._puddingMainPartsList.Add(
				new PuddingMainParts(
					4,
					MST_MESSAGE.PUDDING_FACTORY.PARTS_SKIN));
			this._puddingMainPartsList.Add(
				new PuddingMainParts(
					6,
					MST_MESSAGE.PUDDING_FACTORY.PARTS_LINE));
			this._puddingMainPartsList.Add(
				new PuddingMainParts(
					7,
					MST_MESSAGE.PUDDING_FACTORY.PARTS_EYE));
			this._puddingMainPartsList.Add(
				new PuddingMainParts(
					8,
					MST_MESSAGE.PUDDING_FACTORY.PARTS_CARAMEL));

			model.OnCategoryChangeAsObservable.Subscribe(
				(categoryId) =>
				{
					// カテゴリーIDが0の場合は、パーツ用のカテゴリー
					if (categoryId == 0)
					{
						this.GeneratePuddingMainItems();
						return;
					}

					this.GeneratePuddingItems(categoryId);
				})
			.AddTo(this._disposable);
		}

		public UniRx.IReadOnlyReactiveProperty<List<PuddingItemModel>> PuddingItemModels => this._puddingItemModels;

		public UniRx.IObservable<PuddingParts> OnSelectItemSubjectAsObservable => this._onSelectItemSubject;

		public UniRx.IObservable<int> OnSelectMainPuddingSubjectAsObservable => this._onSelectMainPuddingSubject;

		/// <summary>
		/// Keeps the palette's latest colour in _currentHexColor. The selection handlers then
		/// include that colour in the parts they emit.
		/// </summary>
		public void SetColorPalletModel(ColorPalletModel model)
		{
			this._colorPalletModel = model;
			this._colorPalletModel.SelectedColorAsObservable.Subscribe(
				(e) =>
				{
					this._currentHexColor = e;
				})
			   .AddTo(this._disposable);
		}

		public void GeneratePuddingMainItems()
		{
			this._puddingItemModelList.Clear();
			// Shared by every handler created in this pass and reset on each rebuild, so it tracks
			// the last selected main part within the current list only.
			int previousMainPartsIndex = -1;

			foreach (var mainPartsItem in this._puddingMainPartsList)
			{
				var model = new PuddingItemModel(
					mainPartsItem.ItemId,
					mainPartsItem.ItemName,
					true);
				model.SelectAsObservable.Subscribe(
					(partId) =>
					{
						// Turns the part id into its list position; for example, id 7 gives 2. Ids
						// outside the four give -1.
						var i = -1;

						switch (partId)
						{
							case 4:
								i = 0;
								break;
							case 6:
								i = 1;
								break;
							case 7:
								i = 2;
								break;
							case 8:
								i = 3;
								break;
							default:
								break;
						}

						// Reselecting the current main part stops here, with no colour reload and
						// no event.
						if (previousMainPartsIndex >= 0 && previousMainPartsIndex == i)
						{
							return;
						}

						// 現在選択しているパーツメインが切り替わった場合。
						if (previousMainPartsIndex >= 0 && previousMainPartsIndex != i)
						{
							this._puddingItemModelList[previousMainPartsIndex].ToggleCheckMark(false);
						}

						// Saved entries map item-id strings to hex colours. If no entry matches,
						// _currentHexColor keeps whatever value it already had.
						var localPuddingFactoryData = Cache.kvsLocal.PuddingFactory;
						if (localPuddingFactoryData != null)
						{
							foreach (System.Collections.Generic.KeyValuePair<object, object> tempEntry in localPuddingFactoryData)
							{
								if (model.ItemId.Equals(int.Parse((string)tempEntry.Key)))
								{
									this._currentHexColor = (string)(AppData)tempEntry.Value;
								}
							}
						}

						this._colorPalletModel.ForceChangeColor(this._currentHexColor);

						previousMainPartsIndex = i;

						this._onSelectMainPuddingSubject.OnNext(partId);
					}).AddTo(this._disposable);
				this._puddingItemModelList.Add(model);
			}

			// メインパーツはカラーパレットはすべて無効。
			this._colorPalletModel.ForceColorPalletActivate(false);

			// The same list instance is reused, so a plain Value assignment would compare equal
			// and not notify; forcing makes the view rebuild.
			this._puddingItemModels.SetValueAndForceNotify(this._puddingItemModelList);
		}

		public void GeneratePuddingItems(int categoryId)
		{
			this._puddingItemModelList.Clear();

			List<MstPuddingFactoryItem> selectedCategoryItemList =
				Cache.mst.PuddingFactoryItem.Values
					.Where(
						e => e.CategoryId.Equals(categoryId)
							 && AppDateTime.IsPast(e.ReleaseDate))
					.OrderBy(e => e.SortNo)
					.ToList();

			int previousItemIndex = -1;
			bool changeColorFlg = false;
			// Starts at white, so a category with no saved item shows white on the palette.
			this._currentHexColor = "#FFFFFF";
			foreach (MstPuddingFactoryItem tempMstItem in selectedCategoryItemList)
			{
				var model = new PuddingItemModel(
					tempMstItem.ItemId,
					tempMstItem.ItemName,
					tempMstItem.ChangeColor);
				model.SelectAsObservable.Subscribe(
					(itemId) =>
					{
						// 一つのカテゴリ内で前回選択アイテムから選択アイテムが切り替わった場合。
						var i = selectedCategoryItemList.IndexOf(tempMstItem);
						// Unlike main parts, reselecting the same item still emits, which lets
						// PuddingModel toggle it off.
						if (previousItemIndex >= 0 && previousItemIndex != i)
						{
							this._puddingItemModelList[previousItemIndex].ToggleCheckMark(false);
						}

						previousItemIndex = i;

						var localPuddingFactoryData = Cache.kvsLocal.PuddingFactory;
						if (localPuddingFactoryData != null)
						{
							foreach (System.Collections.Generic.KeyValuePair<object, object> tempEntry in localPuddingFactoryData)
							{
								if (model.ItemId.Equals(int.Parse((string)tempEntry.Key)))
								{
									this._currentHexColor = (string)(AppData)tempEntry.Value;
								}
							}
						}

						this._colorPalletModel.ForceChangeColor(this._currentHexColor);

						// Items that cannot change colour always emit white, whatever the palette
						// holds.
						var hexColor = Cache.mst.PuddingFactoryItem[itemId].ChangeColor
							? this._currentHexColor
							: "#FFFFFF";

						this._onSelectItemSubject.OnNext(new PuddingParts(itemId, hexColor));
					}).AddTo(this._disposable);

				// The initial checkmarks come from saved data. Without saved data, every model
				// keeps its default unchecked state.
				if (Cache.kvsLocal.PuddingFactory != null)
				{
					bool isChecking = false;

					var localPuddingFactoryData = Cache.kvsLocal.PuddingFactory;
					foreach (System.Collections.Generic.KeyValuePair<object, object> tempEntry in localPuddingFactoryData)
					{
						if (model.ItemId.Equals(int.Parse((string)tempEntry.Key)))
						{
							isChecking = true;
							this._currentHexColor = (string)(AppData)tempEntry.Value;
						}
					}

					// If several saved items belong to this category, the last in SortNo order
					// decides the previous index, the palette activation and the colour.
					if (isChecking)
					{
						previousItemIndex = selectedCategoryItemList.IndexOf(tempMstItem);
						changeColorFlg = tempMstItem.ChangeColor;
					}

					model.ToggleCheckMark(isChecking);
				}

				this._puddingItemModelList.Add(model);
			}

			// The palette is enabled only when the checked item allows colour changes; with
			// nothing checked it stays disabled.
			this._colorPalletModel.ForceColorPalletActivate(changeColorFlg);
			this._colorPalletModel.ForceChangeColor(this._currentHexColor);

			this._puddingItemModels.SetValueAndForceNotify(this._puddingItemModelList);
		}

		public void Unsubscribe()
		{
			this._disposable.Clear();
			this._disposable.Dispose();
		}

		public struct PuddingMainParts
		{
			public PuddingMainParts(int id, string name)
			{
				this.ItemId = id;
				this.ItemName = name;
			}

			public int ItemId { get; private set; }

			public string ItemName { get; private set; }
		}

		private readonly ReactiveProperty<List<PuddingItemModel>> _puddingItemModels = new ReactiveProperty<List<PuddingItemModel>>();

		private readonly Subject<PuddingParts> _onSelectItemSubject = new Subject<PuddingParts>();

		private readonly Subject<int> _onSelectMainPuddingSubject = new Subject<int>();

		private readonly List<PuddingMainParts> _puddingMainPartsList = new List<PuddingMainParts>();

		private readonly List<PuddingItemModel> _puddingItemModelList = new List<PuddingItemModel>();

		private readonly CompositeDisposable _disposable = new CompositeDisposable();

		private ColorPalletModel _colorPalletModel;

		/// <summary>
		/// Written by the palette subscription and by every selection handler, so whichever ran
		/// last decides the colour that is emitted.
		/// </summary>
		private string _currentHexColor;
	}
}
