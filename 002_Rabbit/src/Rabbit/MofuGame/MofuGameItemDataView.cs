/*
 * Shows one row of the item list and reports presses of its use button. Init fills the image,
 * name, description and quantity, chooses the usable or unusable state, and then activates the
 * row; OnUseButton emits the item given to Init.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.MofuGame
{
	/// <summary>
	/// モフアイテムリストのアイテム一覧
	/// </summary>
	public class MofuGameItemDataView : BaseDataView
	{
		[SerializeField] GameImageView itemImage;
		[SerializeField] UILabel itemNameLabel;
		[SerializeField] UILabel descriptionLabel;
		[SerializeField] UILabel quantityLabel;
		[SerializeField] UILabel useTextLabel;
		[SerializeField] UILabel unUseTextLabel;
		[SerializeField] GameObject shadow;

		Subject<MstEventMofuItem> onUseItemSubject = new Subject<MstEventMofuItem> ();
		public IObservable<MstEventMofuItem> OnUseItem { get { return onUseItemSubject; } }
	
		MstEventMofuItem mEventMofuItem;

		public void Init (MstEventMofuItem mEventMofuItem, int quantity)
		{
			this.mEventMofuItem = mEventMofuItem;

			// The image view is optional, but the labels are not null-checked.
			if (null != itemImage) {
				itemImage.LoadItemImage (mEventMofuItem.ItemId);
			}

			itemNameLabel.SetLabel (mEventMofuItem.Name);
			descriptionLabel.SetLabel (mEventMofuItem.Description);
			quantityLabel.SetLabel (string.Format ("×{0}", quantity));

			// 在庫数処理
			if (quantity <= 0) {
				// Zero or negative stock shows the shadow, the unusable caption and a red
				// quantity; the use caption is set only when stock is positive.
				shadow.SafeActive (true);
				unUseTextLabel.SetLabel (MST_MESSAGE.MOFU_GAME.MOFU_ITEM_LIST_UN_USE_BUTTON);
				quantityLabel.SetColor (Color.red);
			} else {
				useTextLabel.SetLabel (MST_MESSAGE.MOFU_GAME.MOFU_ITEM_LIST_USE_BUTTON);
			}

			gameObject.SetActive (true);
		}

		public void OnUseButton ()
		{
			onUseItemSubject.OnNext (mEventMofuItem);
		}

	}
}
