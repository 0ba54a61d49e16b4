/*
 * Shows one treasure item cell. Owned items show their image on the active background and can be
 * pressed. Unowned items show the mask image on the inactive background, with their buttons
 * disabled. A press toggles the selected flag and reports the item. The next update tick shows the
 * selection effect from that flag, then clears it.
 */
using System;
using Rabbit.MofuGame.Treasure.Model;
using UniRx;
using UnityEngine;

namespace Rabbit.MofuGame.Treasure.Presenter
{
    public class ItemPresenter : MonoBehaviour
    {
        [SerializeField] private GameImageView imageView;
        [SerializeField] private GameObject selectedEffect;
        [SerializeField] private GameObject isNew;
        [SerializeField] private GameImageView mask;
        [SerializeField] private MonoBehaviour[] buttons;
        [SerializeField] private  UISprite back;
        [SerializeField] private  Color activeColor;
        [SerializeField] private  Color inactiveColor;

        private IObserver<ItemModel> onSelectedObserver;
        private ItemModel itemModel;
        private bool isSelected;

        public void Init(IObserver<ItemModel> _onSelectedObserver, IObservable<Unit> onUpdateAsObservable,ItemModel model, bool _isSelected)
        {
            onSelectedObserver = _onSelectedObserver;
            itemModel = model;
            isNew.SafeActive(model.IsNew);
            
            if (model.Has)
            {
                imageView.LoadItemImage(model.EventMofuItem.ItemId);
                back.color = activeColor;
            }
            else
            {
                mask.LoadItemImage(model.EventMofuItem.ItemId);
                back.color = inactiveColor;
            }
            foreach (var button in buttons)
            {
                button.enabled = model.Has;
            }

            // On each tick the effect follows the flag, which is then cleared; the next tick hides
            // the effect unless the item is pressed again.
            onUpdateAsObservable.Subscribe(_ =>
            {
                selectedEffect.SafeActive(isSelected);
                isSelected = false;
            }).AddTo(this);
            // Set after the subscription, so an initially selected item shows its effect on the
            // first tick.
            this.isSelected = _isSelected;
        }

        public void OnSelected()
        {
            // Unowned items ignore presses even if called directly.
            if (!itemModel.Has)
            {
                return;
            }
            
            isSelected = !isSelected;
            onSelectedObserver.OnNext(itemModel);
        }
    }
}
