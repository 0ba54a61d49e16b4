/*
 * Binds one item entry's labels, image and icons to the reactive values of an IItemModel.
 * Initialize subscribes each view setter to a model stream and ties every subscription to this
 * GameObject's lifetime. Only after that does it call the model's own Initialize, so values the
 * model pushes during setup already reach the view. Count labels turn red while the model reports
 * a shortage, the opened flag swaps the count labels for an opened marker, and the SP flag
 * replaces the item image with an icon. Taps and count updates go back to the model through OnItem
 * and UpdateHaveCount.
 */
using System;
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.RabbitNote.Map
{
    using Model.RabbitNote.Map;

    public class ItemPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel lblItemName;
        [SerializeField]
        private UILabel lblItemNeedCount;
        [SerializeField]
        private UILabel lblItemHaveCount;
        [SerializeField]
        private UILabel lblOpened;
        [SerializeField]
        private GameImageView imgItem;
        [SerializeField]
        private GameObject objSpIcon;
        [SerializeField]
        private GameObject objShadow;
        [SerializeField]
        private GameObject objOpened;

        /// <summary>
        /// Kept after Initialize so the setters can ask IsShortage and so OnItem and
        /// UpdateHaveCount can forward to it; all of these need Initialize to have run first.
        /// </summary>
        private IItemModel itemModel;

        public void Initialize(IItemModel itemModel)
        {
            this.itemModel = itemModel;
            this.itemModel.NeedCount
                .Subscribe(cnt => SetNeedCount(cnt))
                .AddTo(gameObject);

            this.itemModel.HaveCount
                .Subscribe(cnt => SetHaveCount(cnt))
                .AddTo(gameObject);

            // Ids of zero or below are filtered out, so no image load is attempted for them and
            // the previous image stays.
            this.itemModel.ItemId
                .Where(id => id > 0)
                .Subscribe(id => SetImage(id))
                .AddTo(gameObject);

            // Null or empty names are skipped, leaving the label's earlier text in place.
            this.itemModel.ItemName
                .Where(s => !string.IsNullOrEmpty(s))
                .Subscribe(s => SetItemName(s))
                .AddTo(gameObject);

            this.itemModel.IsDisplayShadow
                .Subscribe(flg => ActivateShadow(flg))
                .AddTo(gameObject);

            this.itemModel.IsDisplayOpened
                .Subscribe(flg => ActivateOpened(flg))
                .AddTo(gameObject);

            this.itemModel.IsSp
                .Subscribe(isSp => SetSP(isSp))
                .AddTo(gameObject);

            this.itemModel.Initialize();
            // Set once, since the opened label's text does not depend on any model value.
            lblOpened.text = MST_MESSAGE.RABBIT_NOTE.OPENED;
        }

        public void UpdateHaveCount(int haveCount)
        {
            // The label is not touched here; it changes only if the model then pushes a new
            // HaveCount value.
            itemModel.UpdateHaveCount(haveCount);
        }

        private void SetNeedCount(int needCount)
        {
            // An unassigned label is tolerated: the update is skipped instead of throwing.
            if (lblItemNeedCount == null)
            {
                return;
            }

            lblItemNeedCount.text = string.Format(MST_MESSAGE.RABBIT_NOTE.UNIT_ITEM, needCount);
            // Only this label is recoloured here; the have-count label gets its colour in
            // SetHaveCount, from the same shortage check.
            lblItemNeedCount.color = !itemModel.IsShortage() ? Color.white : Color.red;
        }

        private void SetHaveCount(int haveCount)
        {
            if (lblItemHaveCount == null)
            {
                return;
            }

            lblItemHaveCount.text = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_HAVE_COUNT, haveCount);
            lblItemHaveCount.color = !itemModel.IsShortage() ? Color.white : Color.red;
        }

        private void SetImage(int itemId)
        {
            imgItem.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL;
            imgItem.LoadItemImage(itemId);
        }

        private void SetItemName(string name)
        {
            lblItemName.text = name;
        }

        private void ActivateShadow(bool isActive)
        {
            // Skips SetActive when the shadow is already in the requested state.
            if (objShadow.activeSelf.Equals(isActive))
            {
                return;
            }

            objShadow.SetActive(isActive);
        }

        private void ActivateOpened(bool isActive)
        {
            // The opened marker and the count labels are mutually exclusive; unlike the count
            // setters, this needs both count labels to be assigned.
            objOpened.SetActive(isActive);
            lblItemHaveCount.gameObject.SetActive(!isActive);
            lblItemNeedCount.gameObject.SetActive(!isActive);
        }

        public void OnItem()
        {
            itemModel.OnSelect();
        }

        public void SetSP(bool isSp)
        {
            imgItem.gameObject.SetActive(!isSp);
            objSpIcon.SetActive(isSp);

            // Only entering SP changes the name label; leaving SP keeps whatever text it has until
            // ItemName emits again.
            if (isSp)
            {
                lblItemName.text = MST_MESSAGE.RABBIT_NOTE.SP;
            }
        }
    }
}
