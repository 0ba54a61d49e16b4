/*
 * Drives the ornament detail panel from an AvatarItemDetailModel. Labels follow the model's
 * streams, rarity stars and attribute icons are rebuilt from pools inside coroutines, and the
 * count and sell handlers call back into the model. Finishing an attribute rebuild clears the
 * model's IsChanging flag. The item id is cached from its stream so OnSell can pass it along with
 * the count shown in the label.
 */
namespace Rabbit.Presenter.Hall.Ornament
{
	using System.Collections;
	using System.Linq;
	using Rabbit.Helper.Hall;
	using Rabbit.Helper.Hall.Ornament;
	using Rabbit.Model.Hall;
	using Rabbit.Model.Hall.Ornament;
	using UniRx;
	using UnityEngine;

	public class AvatarItemDetailPresenter : MonoBehaviour
	{
		[SerializeField]
		UILabel _lblname;

		[SerializeField]
		UILabel _lbldescription;

		[SerializeField]
		UIGrid _rareGrid;

		[SerializeField]
		UITable _attributeTable;

		[SerializeField]
		UILabel _lblCount;

		[SerializeField]
		UIInput _countInput;

		[SerializeField]
		UILabel _lblSellPrice;

		[SerializeField]
		UILabel _lblSellButton;

		[SerializeField]
		UILabel _lblOwnCount;

		[SerializeField]
		GameObject _objShadow;

		[SerializeField]
		GameObject _objSellCount;

		AvatarItemDetailModel _itemDetailModel;
		RareIconPool _rareIconPool;
		AttributeIconPool _attributeIconPool;

		int _avatarItemId;

		public void Init(AvatarItemDetailModel itemDetailModel, RareIconPool rareIconPool, AttributeIconPool attributeIconPool)
		{
			this._itemDetailModel = itemDetailModel;
			this._rareIconPool = rareIconPool;
			this._attributeIconPool = attributeIconPool;

			this._lblSellButton.text = MST_MESSAGE.HALL.BACKSTAGE_ORNAMENT_LEAVE;

			this._itemDetailModel.AvatarItemId.Subscribe(e => this._avatarItemId = e).AddTo(this);
			this._itemDetailModel.Name.Subscribe(e => this._lblname.text = e).AddTo(this);
			this._itemDetailModel.Description.Subscribe(e => this._lbldescription.text = e).AddTo(this);
			this._itemDetailModel.ItemCount.Subscribe(e => this._lblCount.text = e + "").AddTo(this);
			// "#,0" adds thousands separators, so 12345 becomes "12,345" before it is placed into
			// the game coin unit format.
			this._itemDetailModel.TotalSellPrice.Subscribe(e => this._lblSellPrice.text = string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.GAME_COIN], e.ToString("#,0"))).AddTo(this);
			this._itemDetailModel.IsAvailableForSell.Subscribe(e =>
			{
				// When IsAvailableForSell is true, the shadow is shown and the price and count
				// widgets are hidden. When it is false, the reverse applies.
				this._objShadow.SetActive(e);
				this._lblSellPrice.gameObject.SetActive(!e);
				this._objSellCount.SetActive(!e);
			}).AddTo(this);
			this._itemDetailModel.OwnCount.Subscribe(e => this._lblOwnCount.text = string.Format(MST_MESSAGE.HALL.ORNAMENT_OWN_FORMAT, e)).AddTo(this);
			// Each Rare value starts its own coroutine that rebuilds the stars.
			this._itemDetailModel.Rare.Subscribe(e => this.StartCoroutine(this.CreateRareChangedCoroutine(e))).AddTo(this);
			// Null lists are skipped. SelectMany runs one rebuild coroutine per list, and the
			// single value it emits sets IsChanging to false.
			this._itemDetailModel.ViewAttributeModels.Where(e => e != null).SelectMany(e => Observable.FromCoroutine<Unit>(observer => CreateAttributeIconCoroutine(e, observer))).Subscribe(_ => itemDetailModel.IsChanging = false).AddTo(this);

			this._itemDetailModel.SelectCheckSubject.Subscribe(message => OpenSelectCancelModal(message)).AddTo(this);
		}

		IEnumerator CreateRareChangedCoroutine(int rare)
		{
			// Old stars are removed and returned to the pool, and one frame passes before new ones
			// are rented. This only happens when the grid had children.
			if (this._rareGrid.GetChildList().Count > 0)
			{
				this._rareGrid.GetChildList().ForEach(e =>
				{
					this._rareGrid.RemoveChild(e);
					this._rareIconPool.Return(e);
				});
				yield return null;
			}

			// One star is rented per rarity point, so rare 3 gives three children, and 0 or a
			// negative value gives none.
			for (int i = 0; i < rare; i++)
			{
				var trans = this._rareIconPool.Rent();
				this._rareGrid.AddChild(trans);
				trans.localScale = Vector3.one;
			}

			// The grid is hidden for one frame and then shown again. Reposition runs two frames
			// after that, once the new children have passed through those frames.
			this._rareGrid.gameObject.SetActive(false);

			yield return null;

			this._rareGrid.gameObject.SetActive(true);

			yield return null;
			yield return null;
			this._rareGrid.Reposition();
		}

		IEnumerator CreateAttributeIconCoroutine(System.Collections.Generic.List<AttributeIconModel> attributeModels, UniRx.IObserver<Unit> observer)
		{
			// Existing icons go back to the pool here without RemoveChild, unlike the stars in the
			// rarity grid.
			this._attributeTable.GetChildList().ForEach(_attributeIconPool.Return);
			yield return null;

			attributeModels.Foreach(e =>
			{
				var trans = this._attributeIconPool.Rent(e);
				trans.SetParent(this._attributeTable.transform, false);
				trans.localScale = Vector3.one;
				this._attributeTable.Reposition();
			});

			this._attributeTable.gameObject.SetActive(false);

			yield return null;

			this._attributeTable.gameObject.SetActive(true);

			yield return null;
			this._attributeTable.Reposition();
			// Emitting exactly one value and then completing makes the SelectMany in Init fire
			// once per rebuild.
			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}

		void OpenSelectCancelModal(string message)
		{
			var dialog = DialogManager.Show<MessageDialogController>();
			dialog.SetMessage(message);
		}

		#region
		public void OnSubmitCount(string txt)
		{
			int selectCount;
			// If the text does not parse, selectCount stays 0. The model settles the final count,
			// and the input is then overwritten with ItemCount so it shows the settled value.
			int.TryParse(txt, out selectCount);
			this._itemDetailModel.SetSelectCount(selectCount);
			this._countInput.value = this._itemDetailModel.ItemCount.Value + "";
		}

		public void OnCountUp()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
			this._itemDetailModel.ChangeSelectCount(true);
		}

		public void OnCountDown()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
			this._itemDetailModel.ChangeSelectCount(false);
		}

		public void OnSell()
		{
			// The count sent for sale is read back from the label, which mirrors ItemCount.
			this._itemDetailModel.CheckSell(this._avatarItemId, int.Parse(this._lblCount.text));
		}
		#endregion
	}
}
