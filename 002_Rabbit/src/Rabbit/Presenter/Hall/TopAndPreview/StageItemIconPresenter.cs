/*
 * Binds one stage item icon to its StageItemIconModel. Init reads the item image, name and rarity
 * once each. It keeps live subscriptions for sound, count, focus and the new flag, and it forwards
 * drag and long-press gestures from the event trigger to the model. The live subscriptions are
 * held in one CompositeDisposable. Unsubscribe clears that disposable and the model's own
 * subscriptions, leaving the disposable ready for another Init. Rarity is drawn as a row of icons
 * rented from the rare pool that Init receives.
 */
namespace Rabbit.Presenter.Hall.TopAndPreview
{
    using Rabbit.Helper.Hall.TopAndPreview;
    using Rabbit.Model.Hall.TopAndPreview;
    using System.Collections;
    using UniRx;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// ステージアイコンのプレゼンター.
    /// </summary>
    public class StageItemIconPresenter : MonoBehaviour
    {
        [SerializeField] private GameImageView _icon;
        [SerializeField] private BoxCollider _collider;
        [SerializeField] private UILabel _name;
        [SerializeField] private UIGrid _grid;
        [SerializeField] private GameObject _checkMark;
        [SerializeField] private GameObject _newMark;
        [SerializeField] private UILabel _count;
        [SerializeField] private UIDragScrollView _dragScrollView;
        [SerializeField] private AvatarIconEventTrigger _avatarIconEventTrigger;

        /// <summary>
        /// Holds every subscription that lasts beyond its first value. The First() streams complete
        /// on their own and are not added here.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        private StageItemIconModel _stageItemIconModel;

        private RarePool _rarePool;

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="stageItemIconModel">ステージアイコンのモデル</param>
        /// <param name="rarePool">レアプール</param>
        public void Init(StageItemIconModel stageItemIconModel, RarePool rarePool)
        {
            _stageItemIconModel = stageItemIconModel;
            _rarePool = rarePool;

            // First() takes only the current image, name and rarity, so later changes to these
            // values are not shown.
            _stageItemIconModel.CategoryData.First().Subscribe((e) => { this.OnCategoryDataChanged(e); });
            _stageItemIconModel.Name.First().Subscribe((e) => { _name.text = e; });

            _stageItemIconModel.Rare.First().Subscribe((e) =>
            {
                this.StartCoroutine(this.OnRareChangedCoroutine(e));
            });

            _stageItemIconModel.Se.SkipLatestValueOnSubscribe().Subscribe((e) => AppMgrs.audio.PlaySe(e)).AddTo(this._disposables);
            _stageItemIconModel.Count.Subscribe((e) => { this.OnCountChanged(e); }).AddTo(this._disposables);
            // The check mark follows focus. For a new item, the new mark is hidden while the icon
            // is focused and shown again when focus leaves.
            _stageItemIconModel.Focus.Subscribe((e) =>
            {
                _checkMark.SetActive(e);

                if (_stageItemIconModel.NewFlg.Value)
                {
                    _newMark.SetActive(!e);
                }
            }).AddTo(this._disposables);

            _stageItemIconModel.NewFlg.Subscribe((e) =>
            {
                _newMark.SetActive(e);
            }).AddTo(this._disposables);

            // UIDragScrollView is enabled only while the trigger reports scrolling, so drags reach
            // the scroll view only in that state.
            _avatarIconEventTrigger.OnScrollAsObservable.Subscribe((e) =>
            {
                _dragScrollView.enabled = e;
            }).AddTo(this._disposables);

            _avatarIconEventTrigger.OnDragUpAsObservable.Subscribe((e) =>
            {
                this.OnDragUpFromEventTrigger();
            }).AddTo(this._disposables);

            _avatarIconEventTrigger.OnDragAsObservable.Subscribe((e) =>
            {
                this.OnDragFromEventTrigger(e);
            }).AddTo(this._disposables);

            _avatarIconEventTrigger.OnDragEndAsObservable.Subscribe((_) =>
            {
                this.OnDragEndFromEventTrigger();
            }).AddTo(this._disposables);

            _avatarIconEventTrigger.OnLongPressAsObservable.Subscribe((_) =>
            {
                // Passes the icon's world-space x position to the model.
                _stageItemIconModel.OpenDetail(this.transform.position.x);
            }).AddTo(this._disposables);

            _stageItemIconModel.Init();
        }

        private void OnCategoryDataChanged(CategoryData categoryData)
        {
            var imageName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON], categoryData.AvatarItemId);
            _icon.LoadImageName(imageName, false);
        }

        private IEnumerator OnRareChangedCoroutine(int rare)
        {
            // Any old rare icons are returned to the pool, and one frame passes before new ones
            // are rented.
            if (_grid.GetChildList().Count > 0)
            {
                _grid.GetChildList().ForEach((e) =>
                {
                    _grid.RemoveChild(e);
                    _rarePool.Return(e);
                });
                yield return null;
            }

            // Rents one icon per rarity level, so rare 3 gives three icons and zero or less adds
            // none. Reposition waits one frame after the adds.
            for (var i = 0; i < rare; i++)
            {
                var rareIcon = _rarePool.Rent();
                _grid.AddChild(rareIcon);
                rareIcon.localScale = Vector3.one;
            }

            yield return null;
            _grid.Reposition();
        }

        private void OnCountChanged(int count)
        {
            // A count of zero tints the icon gray. Any other value, such as 5, shows it in white
            // with the label x5.
            if (count == 0)
            {
                _icon.texture.color = Color.gray;
            }
            else
            {
                _icon.texture.color = Color.white;
            }

            _count.text = $"x{count}";
        }

        private void OnDragUpFromEventTrigger()
        {
            _stageItemIconModel.StartMoveAvatar();
        }

        private void OnDragFromEventTrigger(Vector2 delta)
        {
            _stageItemIconModel.MoveAvatar(delta);
        }

        private void OnDragEndFromEventTrigger()
        {
            _stageItemIconModel.EndMoveAvatar();
        }

        /// <summary>
        /// 購読解除.
        /// </summary>
        public void Unsubscribe()
        {
            // Clear disposes the gathered subscriptions but keeps the CompositeDisposable usable
            // for a later Init.
            this._disposables.Clear();
            _stageItemIconModel.Unsubscribe();
        }
    }
}
