/*
 * Holds the current pudding as a reactive map from layer depth to PuddingParts, and saves it to
 * Cache.kvsLocal.PuddingFactory after each change. Init either loads the saved map or resets it to
 * the defaults, then subscribes to item selections, main-part selections, palette colours and
 * category changes. SelectedItemDepth picks the layer the palette recolours, and 0 means none.
 * Unsubscribe releases the subscriptions.
 */
namespace Rabbit.PuddingFactory.Make
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UniRx;
	using UnityEngine;

	public class PuddingModel
	{
		public PuddingModel(
			PuddingItemListModel puddingItemListModel,
			ColorPalletModel colorPalletModel,
			CategoryListModel categoryListModel)
		{
			this._puddingItemListModel = puddingItemListModel;
			this._colorPalletModel = colorPalletModel;
			this._categoryListModel = categoryListModel;
			this.SelectedItemDepth = 0;
		}

		public int SelectedItemDepth { get; private set; }

		public UniRx.IReadOnlyReactiveDictionary<int, PuddingParts> PuddingPartsDictionary => this._puddingPartsDictionary;

		public UniRx.IReadOnlyReactiveProperty<Color> SelectedColor => this._selectedColor;

		public UniRx.IObservable<Unit> ResetPuddingAsObservable => this._resetPuddingSubjet;

		/// <summary>
		/// Subscriptions are made here rather than in the constructor, so no events are handled
		/// before Init.
		/// </summary>
		public void Init(int categoryId)
		{
			if (Cache.kvsLocal.PuddingFactory == null)
			{
				this.ResetPudding();
			}
			else
			{
				this.Load(categoryId);
			}

			this._puddingItemListModel.OnSelectItemSubjectAsObservable.Subscribe(
				(puddingParts) =>
				{
					this.VerifyChangeItem(puddingParts.ItemId, puddingParts.HexColor);

					this.Save();
				})
			   .AddTo(this._disposable);

			this._puddingItemListModel.OnSelectMainPuddingSubjectAsObservable.Subscribe(
				this.EditMainParts)
			   .AddTo(this._disposable);

			// Writes the colour into the part at SelectedItemDepth, so an entry must exist at that
			// depth. If the string fails to parse, newColor stays at the default all-zero Color.
			this._colorPalletModel.SelectedColorAsObservable.Subscribe(
				(e) =>
				{
					// 下層パーツが選択されている時だけ色を変えられるようにする
					if (this.SelectedItemDepth > 0)
					{
						this._puddingPartsDictionary[this.SelectedItemDepth].HexColor = e;
						ColorUtility.TryParseHtmlString(e, out var newColor);
						this._selectedColor.SetValueAndForceNotify(newColor);

						this.Save();
					}
				})
			   .AddTo(this._disposable);

			this._categoryListModel.OnCategoryChangeAsObservable.Subscribe(
				(e) =>
				{
					// The depth becomes the raw category id, not that category's LayerDepth.
					this.SelectedItemDepth = e;
				})
			.AddTo(this._disposable);
		}

		/// <summary>
		/// Toggles an item at its category's layer depth. For an item at LayerDepth 3 that is
		/// already present, depth 3 is removed, the palette is disabled and the depth stays 0. An
		/// item not yet present replaces whatever was at depth 3 and makes 3 the selected depth.
		/// </summary>
		private void VerifyChangeItem(int itemId, string hexColor = "#FFFFFF")
		{
			// Reset first, so a removal or an unknown id leaves no layer for the palette to edit.
			this.SelectedItemDepth = 0;

			if (!Cache.mst.PuddingFactoryItem.ContainsKey(itemId))
			{
				AppDebug.LogError("PuddingFactoryItem does not contain this id:" + itemId);
				return;
			}

			var categoryId = Cache.mst.PuddingFactoryItem[itemId].CategoryId;
			var depth = Cache.mst.PuddingFactoryCategory[categoryId].LayerDepth;

			// 一度チェックをしているアイテムの場合
			if (this._puddingPartsDictionary.Values.Any(e => e.ItemId.Equals(itemId)))
			{
				this._puddingPartsDictionary.Remove(depth);

				// アイテム選択解除されたパーツなので、カラーパレットを無効にする
				this._colorPalletModel.ForceColorPalletActivate(false);
			}

			// まだチェックされていないアイテムの場合
			else
			{
				// すでにキーが存在する場合は古いものから削除
				if (this._puddingPartsDictionary.ContainsKey(depth))
				{
					this._puddingPartsDictionary.Remove(depth);
				}

				this._puddingPartsDictionary.Add(
					depth,
					new PuddingParts(itemId, hexColor));

				// 選択レイヤー深度を入れておく
				var isChangeColor = Cache.mst.PuddingFactoryItem[itemId].ChangeColor;
				this.SelectedItemDepth = depth;

				// 色を変更できないアイテムであれば、カラーパレットを白にする
				if (!isChangeColor)
				{
					this._selectedColor.Value = Color.white;
				}
			}
		}

		/// <summary>
		/// Main-part ids are used directly as depths, matching Load, which stores ids missing from
		/// the master items at their own number. Any other id leaves the depth unchanged.
		/// </summary>
		public void EditMainParts(int mainPartsId)
		{
			// 選択されているメインパーツによって、カラーパレットの操作対象になるパーツを変更
			switch (mainPartsId)
			{
				case 4:
					this.SelectedItemDepth = 4;
					break;
				case 6:
					this.SelectedItemDepth = 6;
					break;
				case 7:
					this.SelectedItemDepth = 7;
					break;
				case 8:
					this.SelectedItemDepth = 8;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Rebuilds the map from the default items, keyed by their LayerDepth, then saves it.
		/// </summary>
		public void ResetPudding()
		{
			this._puddingPartsDictionary.Clear();
			foreach (MstPuddingFactoryDefaultItem mstItem in Cache.mst.PuddingFactoryDefaultItem)
			{
				this._puddingPartsDictionary.Add(mstItem.LayerDepth, new PuddingParts(mstItem));
			}

			this.Save();
		}

		/// <summary>
		/// Saves only item id and colour; depths are not stored but are recomputed by Load from the
		/// master data.
		/// </summary>
		private void Save()
		{
			var serializeData = this._puddingPartsDictionary
				.Select(e => e.Value)
				.ToDictionary(
					e => e.ItemId.ToString(),
					e => e.HexColor as object);

			TreeData data = new TreeData(serializeData);
			Cache.kvsLocal.PuddingFactory = data;
		}

		/// <summary>
		/// Items found in the master data take their category's LayerDepth, and become the selected
		/// depth when that category equals categoryId. Unknown ids use the id itself as the depth;
		/// for example, id 6 goes to depth 6.
		/// </summary>
		private void Load(int categoryId)
		{
			var puddingData = Cache.kvsLocal.PuddingFactory;

			foreach (System.Collections.Generic.KeyValuePair<object, object> tempEntry in puddingData)
			{
				var itemId = int.Parse((string)tempEntry.Key);
				var hexColor = (string)(AppData)tempEntry.Value;
				var tempDepth = -1;

				if (Cache.mst.PuddingFactoryItem.ContainsKey(itemId))
				{
					var tempMstItem = Cache.mst.PuddingFactoryItem[itemId];
					var tempMstCategory = Cache.mst.PuddingFactoryCategory[tempMstItem.CategoryId];
					tempDepth = tempMstCategory.LayerDepth;

					if (categoryId == tempMstCategory.CategoryId)
					{
						this.SelectedItemDepth = tempDepth;
					}
				}
				else
				{
					// メインパーツだったら指定のアイテム番号を割り振る
					tempDepth = itemId;
				}

				this._puddingPartsDictionary.Add(tempDepth, new PuddingParts(itemId, hexColor));
			}
		}

		public void Unsubscribe()
		{
			this._disposable.Clear();
			this._disposable.Dispose();
		}

		private readonly PuddingItemListModel _puddingItemListModel;

		private readonly ColorPalletModel _colorPalletModel;

		private readonly CategoryListModel _categoryListModel;

		private readonly ReactiveDictionary<int, PuddingParts> _puddingPartsDictionary = new ReactiveDictionary<int, PuddingParts>();

		private readonly ReactiveProperty<Color> _selectedColor = new ReactiveProperty<Color>();

		private readonly Subject<Unit> _resetPuddingSubjet = new Subject<Unit>();

		private readonly CompositeDisposable _disposable = new CompositeDisposable();
	}
}
