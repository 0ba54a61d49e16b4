/*
 * Shows the player's ornament list and drives selling. Each list change rebuilds the grid from
 * pooled icons, and the count label follows the model. Sell requests pass through one or two
 * confirmation dialogs before ApiSellItem is called, and the model's SoldSubject then opens a
 * result dialog. Repositioning stays true while the grid is being rebuilt.
 */
namespace Rabbit.Presenter.Hall.Ornament
{
	using System.Collections;
	using System.Collections.Generic;
	using Rabbit.Helper.Hall.Ornament;
	using Rabbit.Model.Hall.Ornament;
	using UniRx;
	using UnityEngine;

	public class AvatarItemListPresenter : MonoBehaviour
	{
		/// <summary>
		/// Items whose rarity is at least this value get an extra rarity check dialog before the
		/// sell dialog.
		/// </summary>
		readonly int VIEW_RARE_COUNT = 3;

		[SerializeField]
		UILabel _lblUserItemCount;

		[SerializeField]
		UIScrollView _scrollView;

		[SerializeField]
		UIGrid _grid;

		AvatarItemListModel _itemListModel;
		AvatarItemPool _itemPool;

		public void Init(AvatarItemListModel itemListModel, AvatarItemPool itemPool, RareIconPool rareIconPool)
		{
			this._itemListModel = itemListModel;
			this._itemPool = itemPool;

			this._itemListModel.SellCheckSubject.Subscribe(sellItem =>
			{
				this.OpenSellCheckModal(sellItem, rareIconPool);
			}).AddTo(this);

			this._itemListModel.SoldSubject.Subscribe(getGoid =>
			{
				this.OpenSoldModal(getGoid);
			}).AddTo(this);

			this._itemListModel.ViewItemList.Subscribe(e =>
			{
				this.StartCoroutine(this.OnListChangedCoroutine(e));
			}).AddTo(this);

			this._itemListModel.UserItemCount.Subscribe(e =>
			{
				// UserItemMaxCount is read only when the count changes, so a change to the maximum
				// alone does not refresh the label.
				this.SetUserItemCount(e, this._itemListModel.UserItemMaxCount);
			}).AddTo(this);
		}

		IEnumerator OnListChangedCoroutine(List<AvatarItemIconModel> itemModels)
		{
			// This is set true before clearing and false at the end, so observers can see that a
			// rebuild spanning several frames is in progress.
			this._itemListModel.Repositioning.Value = true;

			this._grid.GetChildList().ForEach(e =>
			{
				this._grid.RemoveChild(e);
				this._itemPool.Return(e);
			});

			yield return null;

			// List作成
			itemModels.ForEach(e =>
			{
				var trans = this._itemPool.Rent(e);
				this._grid.AddChild(trans.transform);
				trans.transform.localScale = Vector3.one;
			});

			// 再配置
			yield return null;
			this._grid.gameObject.SetActive(false);
			yield return null;
			this._grid.gameObject.SetActive(true);

			// 元の位置に戻す
			this._scrollView.ResetPosition();

			this._itemListModel.Repositioning.Value = false;
		}

		/// <summary>
		/// For example, rare 3 opens the rarity dialog, whose decide button opens the normal sell
		/// dialog with args[0] cast back to SellItem. Rare 2 goes straight to the sell dialog.
		/// </summary>
		void OpenSellCheckModal(SellItem sellItem, RareIconPool rareIconPool)
		{
			// 装飾品のレア度判別
			if (sellItem.UserItemData.Rare >= VIEW_RARE_COUNT)
			{
				var dialog = DialogManager.Show<HallOrnamentRarityCheckDialogController>();
				dialog.SetData(sellItem, rareIconPool)
					.SetDecideButton(MST_MESSAGE.COMMON.DONE,
									APP_DEFINE.SE_ID.DONE,
									(args) =>
									{
										this.OpenSellModal((SellItem)args[0]);
									})
					.SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
			}
			else
			{
				this.OpenSellModal(sellItem);
			}
		}

		void OpenSellModal(SellItem sellItem)
		{
			// The message gets the owned count, the count left after the sale, and the total
			// price. For example, owning 10 and selling 4 at 50 each gives 10, 6 and 200. Only the
			// Yes button calls ApiSellItem.
			DialogManager.Show<ButtonStandardDialogController>()
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
				.SetMessage(string.Format(MST_MESSAGE.HALL.HALL_ORNAMENT_SELL_CHECK, sellItem.UserItemData.Count, sellItem.UserItemData.Count - sellItem.SellCount, sellItem.SellCount * sellItem.UserItemData.SellPrice))
				.SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ =>
				{
					this._itemListModel.ApiSellItem(sellItem);
				});
		}

		void OpenSoldModal(int getCoin)
		{
			var dialog = DialogManager.Show<MessageDialogController>();

			// The coin total is read from the user cache at the moment the dialog opens.
			dialog.SetMessage(string.Format(MST_MESSAGE.HALL.HALL_ORNAMENT_SOLD, getCoin, Cache.user.param.gameCoin));
		}

		void SetUserItemCount(int userItemCount, int maxCount)
		{
			string countFormat = "{0}/{1}";

			// For example, 50 of 50 gives "[FF0000]50[-]/50" using NGUI color tags, while 12 of 50
			// gives plain "12/50".
			if (userItemCount >= maxCount)
			{
				countFormat = "[FF0000]{0}[-]/{1}";
			}

			this._lblUserItemCount.text = string.Format(countFormat, userItemCount, maxCount);
		}
	}
}
