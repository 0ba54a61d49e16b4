/*
 * Shows the name, description and image of each item pushed on the given stream, for as long as
 * this component lives.
 */
using Rabbit.MofuGame.Treasure.Model;
using UniRx;
using UnityEngine;

namespace Rabbit.MofuGame.Treasure.Presenter
{
    public class ItemDetailPresenter : BaseDataView
    {
        [SerializeField] private GameImageView imageView;
        [SerializeField] private UILabel name;
        [SerializeField] private UILabel description;

        public void Init(IObservable<ItemModel> onChangeItem)
        {
            onChangeItem
                .Subscribe(model =>
                {
                    if (model != null)
                    {
                        name.SetLabel(model.EventMofuItem.Name);
                        description.SetLabel(model.EventMofuItem.Description);
                        imageView.LoadItemImage(model.EventMofuItem.ItemId);                        
                    }
                    else
                    {
                        // A null item only replaces the description with the empty-treasure
                        // message; the name and image keep their previous values.
                        description.SetLabel(MST_MESSAGE.MOFU_GAME.MOFU_TREASURE_EMPTY);
                    }
                })
                .AddTo(this);
        }
    }
}
