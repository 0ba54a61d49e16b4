/*
 * Mirrors the currently chosen shop item into two reactive properties for a detail view. After
 * Init, each ItemModel from the change stream sets the count and the data. A null item resets them
 * to count 0 and the placeholder ItemData.
 */
namespace Rabbit.Model.Hall.Shop
{
    using UniRx;

    public class ItemDetailModel
    {
        private IObservable<ItemModel> _onChangeItem;

        private readonly ReactiveProperty<ItemData> _itemData = new ReactiveProperty<ItemData>();
        private readonly ReactiveProperty<int> _itemCount = new ReactiveProperty<int>();

        private readonly CompositeDisposable _disposable = new CompositeDisposable();

        public ItemDetailModel(IObservable<ItemModel> onChangeItem){
            _onChangeItem = onChangeItem;
        }

        public IReadOnlyReactiveProperty<ItemData> ItemData {
            get{
                return _itemData;
            }
        }

        public IReadOnlyReactiveProperty<int> ItemCount
        {
            get
            {
                return _itemCount;
            }
        }

        public void Init(){
            _onChangeItem.Subscribe(e => {
                // A null item means nothing is selected; the placeholder supplies "-" as the name
                // and the no-shop message as the description.
                if(e == null){
                    _itemCount.Value = 0;
                    _itemData.Value = new ItemData(Unit.Default);
                }else {
                    // The count is set before the data, so ItemData subscribers already see the
                    // new count.
                    _itemCount.Value = e.ItemCount;
                    _itemData.Value = e.ItemData;
                }
            }).AddTo(_disposable);
        }

        public void UnSubscribe(){
            // Uses Dispose, not Clear, so a later Init has its subscription disposed at once.
            _disposable.Dispose();
        }
    }
}
