/*
 * Shows one pudding item. Init loads the icon whose image name is built from the item id, sets the
 * name label and ties the check mark to IsSelected. A click calls ChangeItem on the model, so Init
 * must run before any click.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.PuddingFactory.Make
{
    public class PuddingItemPresenter : PrefabBehaviour
    {
        [SerializeField] private GameImageView _gameImageView;
        [SerializeField] private UILabel _itemName;
        [SerializeField] private GameObject _checkMark;

        private PuddingItemModel _puddingItemModel;

        public void Init(PuddingItemModel model)
        {
            _puddingItemModel = model;
            var ImageName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ICON], model.ItemId);
            _gameImageView.LoadImageName(ImageName, false); 

            _puddingItemModel.IsSelected.Subscribe(_checkMark.SetActive).AddTo(this);
            _itemName.text = _puddingItemModel.Name;
        }

        public void OnSelectPuddingItem()
        {
            _puddingItemModel.ChangeItem();
        }
    }
}
