/*
 * Shows one avatar item tile. The selection highlight follows IsSelect, and the first UserItemData
 * value rebuilds the rarity stars before the name and image are set. Subscriptions go into a
 * private CompositeDisposable rather than onto the GameObject. This lets a pooled tile be unbound
 * with UnSubscribe and bound again with Init, while OnDestroy disposes it for good.
 */
namespace Rabbit.Presenter.Hall.Ornament
{
	using Rabbit.Helper.Hall.Ornament;
	using Rabbit.Model.Hall.Ornament;
	using UniRx;
	using UnityEngine;

	public class AvatarItemIconPresenter : MonoBehaviour
	{
		readonly CompositeDisposable _dispoable = new CompositeDisposable();

		[SerializeField]
		GameImageView _gameImageView;

		[SerializeField]
		UILabel _lblname;

		[SerializeField]
		GameObject _objSelect;

		[SerializeField]
		UIGrid _rareGrid;

		AvatarItemIconModel _itemModel;
		RareIconPool _rareIconPool;

		public void Init(AvatarItemIconModel itemModel, RareIconPool rareIconPool)
		{
			this._itemModel = itemModel;
			this._rareIconPool = rareIconPool;

			this._itemModel.IsSelect.Subscribe(Selected).AddTo(this._dispoable);
			// Only the first item data is used. The result selector passes that item data on, so
			// the name and image are set only after the star coroutine emits.
			this._itemModel.UserItemData.First().SelectMany(e => Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) => this.ChangeRareCoroutine(observer, cancellationToken, e.Rare)), (a, b) => a).Subscribe(e =>
			{
				this._lblname.text = e.Name;
				this.SetItemImage(e.Category);
			}).AddTo(this._dispoable);
		}

		System.Collections.IEnumerator ChangeRareCoroutine(UniRx.IObserver<Unit> observer, UniRx.CancellationToken cancellationToken, int rare)
		{
			if (this._rareGrid.GetChildList().Count > 0)
			{
				this._rareGrid.GetChildList().ForEach(e =>
				{
					this._rareGrid.RemoveChild(e);
					this._rareIconPool.Return(e);
				});
			}

			for (int i = 0; i < rare; i++)
			{
				var trans = this._rareIconPool.Rent();
				this._rareGrid.AddChild(trans);
				trans.GetComponent<UIWidget>().MarkAsChanged();
				trans.localScale = Vector3.one;
				// Rented stars are marked changed and moved onto the tile's own layer.
				trans.gameObject.layer = this.transform.gameObject.layer;
			}

			yield return null;

			this._rareGrid.gameObject.SetActive(false);

			yield return null;

			this._rareGrid.gameObject.SetActive(true);

			// If the subscription was cancelled, no value is sent, so the name and image are never
			// set. Completion is still signalled either way.
			if (!cancellationToken.IsCancellationRequested)
			{
				observer.OnNext(Unit.Default);
			}

			observer.OnCompleted();
		}

		void Selected(bool isSelect)
		{
			if (this._objSelect == null)
			{
				return;
			}

			this._objSelect.SetActive(isSelect);
		}

		void SetItemImage(Rabbit.Model.Hall.CATEGORY categoryData)
		{
			// The icon file name is built from the current item's AvatarItemID using the hall
			// avatar item icon format.
			string path = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON], this._itemModel.UserItemData.Value.AvatarItemID);

			this._gameImageView.LoadImageName(path);
		}

		#region
		public void OnSelectItem()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
			this._itemModel.ChangeSelectForTap();
		}
		#endregion

		public void UnSubscribe()
		{
			// Clear disposes the current subscriptions but leaves the container usable for a later
			// Init. Dispose in OnDestroy does not allow that.
			this._dispoable.Clear();
		}

		void OnDestroy()
		{
			this._dispoable.Dispose();
		}
	}
}
