/*
 * Unity component that builds the preview for a shop item. It disables touch and picks one of
 * eight serialized activity components by category, and by position group for walls and frames. It
 * runs that activity's creation coroutine as an observable and waits frame by frame until a
 * transform is emitted. Then it wires the model's play and stop motion streams to that activity's
 * effects and enables touch again. The chosen activity is kept so Remove can delete the item and
 * clear every subscription; OnDestroy disposes them for good.
 */
using UnityEngine;

namespace Rabbit.Model.Hall.Shop
{
    using System.Collections;
    using UniRx;
    using Rabbit.Helper;
    using Rabbit.Helper.Hall;
    using Rabbit.Helper.Hall.Shop;

    public class PreviewItemFactory : MonoBehaviour, IPreviewItemFactory
    {
        [SerializeField]
        private IdolAvatarActivity _idolAvatarActivity;

        [SerializeField]
        private AvatarActivity _backgroundAvatarActivity;

        [SerializeField]
        private AvatarActivity _stageWallStickerAvatarActivity;

        [SerializeField]
        private AvatarActivity _stageWallFrontAvatarActivity;

        [SerializeField]
        private AvatarActivity _stageItemAvatarActivity;

        [SerializeField]
        private AvatarActivity _stageRoofAvatarActivity;

        [SerializeField]
        private AvatarActivity _frontFrameAvatarActivity;

        [SerializeField]
        private AvatarActivity _effectAvatarActivity;

        /// <summary>
        /// Activity of the last preview whose creation emitted; Remove and the motion handlers act
        /// on it.
        /// </summary>
        private AvatarActivity _avatarActivity;

        /// <summary>
        /// Holds both the creation and the motion subscriptions; Remove clears it so the next
        /// preview can reuse it.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public IEnumerator CreateCorutine(IPreviewItemModel previewItemModel)
        {
            //タッチを禁止
            previewItemModel.SetTouchEnabled(false);

            var itemData = previewItemModel.ItemData;
            // Captured by each creation callback and polled by the wait loop below.
            var isActivity = false;
            // A category with no case here, or a creation that never emits, leaves isActivity
            // false, so the coroutine keeps yielding and touch stays disabled.
            switch ((CATEGORY)itemData.Category)
            {
                case CATEGORY.Background:
                    Observable.FromMicroCoroutine<Transform>(activityObserver => _backgroundAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                    .Subscribe(tr =>
                    {
                        _avatarActivity = _backgroundAvatarActivity;
                        isActivity = true;

                    }).AddTo(_disposables);
                    break;
                case CATEGORY.StageSticker:
                    Observable.FromMicroCoroutine<Transform>(activityObserver => _stageWallStickerAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                    .Subscribe(tr =>
                    {
                        _avatarActivity = _stageWallStickerAvatarActivity;
                        isActivity = true;

                    }).AddTo(_disposables);
                    break;
                // Wall items with position group 3 or above use the front-wall activity; lower
                // groups share the sticker activity.
                case CATEGORY.StageWall:
                    //前面のものはPositionGroupが３以上のものだけ
                    if (itemData.PositionGroup >= 3)
                    {
                        Observable.FromMicroCoroutine<Transform>(activityObserver => _stageWallFrontAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                        .Subscribe(tr =>
                        {
                            _avatarActivity = _stageWallFrontAvatarActivity;
                            isActivity = true;
                            // Only front-wall items copy their parent's layer onto the spawned
                            // object.
                            tr.gameObject.SetLayer(tr.parent.gameObject.layer);
                        }).AddTo(_disposables);
                    }
                    else
                    {
                        Observable.FromMicroCoroutine<Transform>(activityObserver => _stageWallStickerAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                        .Subscribe(tr =>
                        {
                            _avatarActivity = _stageWallStickerAvatarActivity;
                            isActivity = true;
                        }).AddTo(_disposables);
                    }
                    break;

                case CATEGORY.Idol:
                    // The idol activity gets the whole preview model rather than just the avatar
                    // item id.
                    Observable.FromMicroCoroutine<Transform>(activityObserver => _idolAvatarActivity.CreateCorutine(activityObserver, previewItemModel))
                    .Subscribe(tr =>
                    {
                        _avatarActivity = _idolAvatarActivity;
                        isActivity = true;
                    }).AddTo(_disposables);
                    break;

                case CATEGORY.StageItem:
                    Observable.FromMicroCoroutine<Transform>(activityObserver => _stageItemAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                    .Subscribe(tr =>
                    {
                        _avatarActivity = _stageItemAvatarActivity;
                        isActivity = true;
                    }).AddTo(_disposables);
                    break;

                case CATEGORY.StageRoof:
                    Observable.FromMicroCoroutine<Transform>(activityObserver => _stageRoofAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                    .Subscribe(tr =>
                    {
                        _avatarActivity = _stageRoofAvatarActivity;
                        isActivity = true;
                    }).AddTo(_disposables);
                    break;

                case CATEGORY.Frame:
                    // A frame with position group 0 goes to the sticker activity; any other group
                    // goes to the front-frame activity.
                    if(itemData.PositionGroup == 0)
                    {
                        Observable.FromMicroCoroutine<Transform>(activityObserver => _stageWallStickerAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                        .Subscribe(tr =>
                        {
                            _avatarActivity = _stageWallStickerAvatarActivity;
                            isActivity = true;
                        }).AddTo(_disposables);

                    } else
                    {
                        Observable.FromMicroCoroutine<Transform>(activityObserver => _frontFrameAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                        .Subscribe(tr =>
                        {
                            _avatarActivity = _frontFrameAvatarActivity;
                            isActivity = true;
                        }).AddTo(_disposables);
                    }
                    break;

                case CATEGORY.Effect:
                    Observable.FromMicroCoroutine<Transform>(activityObserver => _effectAvatarActivity.CreateCorutine(activityObserver, itemData.AvatarItemId, 0))
                    .Subscribe(tr =>
                    {
                        _avatarActivity = _effectAvatarActivity;
                        isActivity = true;
                    }).AddTo(_disposables);
                    break;
            }

            //pauseModelなのでyield returnで交互に処理
            while (!isActivity)
            {
                // Yields one frame per check until a creation callback has set the flag.
                yield return null;
            }

            // Motion handlers are attached only after creation, so play or stop events sent
            // earlier are not handled.
            previewItemModel.OnPlayMotion.Subscribe(_ =>
            {
                _avatarActivity.ActiveEffect(true);
            }).AddTo(_disposables);

            previewItemModel.OnStopMotion.Subscribe(_ =>
            {
                // On stop, effects are turned off first and then cleared.
                _avatarActivity.ActiveEffect(false);
                _avatarActivity.ClearEffect();
            }).AddTo(_disposables);

            //タッチを許可
            previewItemModel.SetTouchEnabled(true);
        }

        /// <summary>
        /// Removes the item through the last activity and drops all subscriptions. _avatarActivity
        /// is not reset, so a second call reaches the same activity again.
        /// </summary>
        public void Remove(int avatarItemId)
        {
            if (_avatarActivity != null)
            {
                _avatarActivity.Remove(avatarItemId);
            }

            _disposables.Clear();
        }

        /// <summary>
        /// Unity calls this when the component is destroyed; after Dispose, any later AddTo
        /// disposes the new subscription at once.
        /// </summary>
        void OnDestroy()
        {
            _disposables.Dispose();
        }
    }
}
