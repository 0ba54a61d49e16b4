/*
 * Routes creation of a hall ornament to one of seven AvatarActivity slots by category, and sends
 * removal and effect control to all of them. CreateCorutine starts the chosen activity's micro
 * coroutine through UniRx and subscribes; the callback stores the Transform it yields and sets a
 * flag. The outer coroutine polls that flag once per frame and, once it is set, passes the
 * Transform to the caller's observer and completes it. StageWall and Frame items are split further
 * by positionGroup. Subscriptions are tied to this component with AddTo, so destroying it ends any
 * pending creation.
 */
using System.Collections;
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall.Ornament
{
    public class AvatarItemManager : MonoBehaviour
    {
        /// <summary>
        /// Each field is one placement slot assigned in the inspector; the sticker slot also takes
        /// StageWall items below group 3 and Frame items in group 0.
        /// </summary>
        [SerializeField] private AvatarActivity _backgroundAcitivity;
        [SerializeField] private AvatarActivity _stageWallStickerAcitivity;
        [SerializeField] private AvatarActivity _stageWallFrontActivity;
        [SerializeField] private AvatarActivity _stageItemActivity;
        [SerializeField] private AvatarActivity _stageRoofActivity;
        [SerializeField] private AvatarActivity _frontFrameActivity;
        [SerializeField] private AvatarActivity _effectActivity;
        
        #region == Instance ==

        public IEnumerator CreateCorutine(IObserver<Transform> observer, int avatarItemId, Model.Hall.CATEGORY category,
            int positionGroup)
        {
            // Set by whichever subscription callback fires; the loop below waits on this flag
            // rather than on the inner stream.
            bool isInstanted = false;
            Transform tr = null;

            switch (category)
            {
                case Model.Hall.CATEGORY.Background:
                    Observable.FromMicroCoroutine<Transform>(activityObserver =>
                            _backgroundAcitivity.CreateCorutine(activityObserver, avatarItemId))
                        .Subscribe(transform =>
                        {
                            tr = transform;
                            isInstanted = true;
                        })
                        .AddTo(this);
                    break;
                case Model.Hall.CATEGORY.StageSticker:
                    Observable.FromMicroCoroutine<Transform>(activityObserver =>
                            _stageWallStickerAcitivity.CreateCorutine(activityObserver, avatarItemId))
                        .Subscribe(transform =>
                        {
                            tr = transform;
                            isInstanted = true;
                        })
                        .AddTo(this);
                    break;
                case Model.Hall.CATEGORY.StageWall:
                    // Groups 3 and above use the front wall slot: positionGroup 4 goes to
                    // _stageWallFrontActivity, positionGroup 2 to the sticker slot.
                    if (positionGroup >= 3)
                    {
                        Observable.FromMicroCoroutine<Transform>(activityObserver =>
                                _stageWallFrontActivity.CreateCorutine(activityObserver, avatarItemId))
                            .Subscribe(transform =>
                            {
                                tr = transform;
                                isInstanted = true;
                                // Front-wall items are moved to the layer of the parent they were
                                // placed under, using SetLayer.
                                tr.gameObject.SetLayer(tr.parent.gameObject.layer);
                            })
                            .AddTo(this);
                    }
                    else
                    {
                        Observable.FromMicroCoroutine<Transform>(activityObserver =>
                                _stageWallStickerAcitivity.CreateCorutine(activityObserver, avatarItemId))
                            .Subscribe(transform =>
                            {
                                tr = transform;
                                isInstanted = true;
                            })
                            .AddTo(this);
                    }

                    break;
                case Model.Hall.CATEGORY.StageItem:
                    Observable.FromMicroCoroutine<Transform>(activityObserver =>
                            _stageItemActivity.CreateCorutine(activityObserver, avatarItemId))
                        .Subscribe(transform =>
                        {
                            tr = transform;
                            isInstanted = true;
                        })
                        .AddTo(this);
                    break;

                case Model.Hall.CATEGORY.StageRoof:
                    Observable.FromMicroCoroutine<Transform>(activityObserver =>
                            _stageRoofActivity.CreateCorutine(activityObserver, avatarItemId))
                        .Subscribe(transform =>
                        {
                            tr = transform;
                            isInstanted = true;
                        })
                        .AddTo(this);
                    break;

                case Model.Hall.CATEGORY.Frame:
                    // Only group 0 frames share the wall sticker slot; any other group, such as 1
                    // or 2, goes to the front frame slot.
                    if (positionGroup == 0)
                    {
                        Observable.FromMicroCoroutine<Transform>(activityObserver =>
                                _stageWallStickerAcitivity.CreateCorutine(activityObserver, avatarItemId))
                            .Subscribe(transform =>
                            {
                                tr = transform;
                                isInstanted = true;
                            })
                            .AddTo(this);
                    }
                    else
                    {
                        Observable.FromMicroCoroutine<Transform>(activityObserver =>
                                _frontFrameActivity.CreateCorutine(activityObserver, avatarItemId))
                            .Subscribe(transform =>
                            {
                                tr = transform;
                                isInstanted = true;
                            })
                            .AddTo(this);
                    }

                    break;
                case Model.Hall.CATEGORY.Effect:
                    Observable.FromMicroCoroutine<Transform>(activityObserver =>
                            _effectActivity.CreateCorutine(activityObserver, avatarItemId))
                        .Subscribe(transform =>
                        {
                            tr = transform;
                            isInstanted = true;
                        })
                        .AddTo(this);
                    break;
            }

            // Polls once per frame until a callback has stored the Transform; the result is
            // emitted only here, never from inside the callbacks.
            while (!isInstanted)
            {
                yield return null;
            }

            // OnCompleted follows straight away because each call produces exactly one Transform.
            observer.OnNext(tr);
            observer.OnCompleted();
        }

        /// <summary>
        /// No category is passed, so each of the seven slots is asked to remove the id.
        /// </summary>
        public void Remove(int avatarItemId)
        {
            _backgroundAcitivity.Remove(avatarItemId);
            _stageWallStickerAcitivity.Remove(avatarItemId);
            _stageItemActivity.Remove(avatarItemId);
            _stageRoofActivity.Remove(avatarItemId);
            _frontFrameActivity.Remove(avatarItemId);
            _effectActivity.Remove(avatarItemId);
            _stageWallFrontActivity.Remove(avatarItemId);
        }

        /// <summary>
        /// Forwards the same flag to all seven slots, so effects are switched for every layer at
        /// once.
        /// </summary>
        public void ActiveEffect(bool valid)
        {
            _backgroundAcitivity.ActiveEffect(valid);
            _stageWallStickerAcitivity.ActiveEffect(valid);
            _stageItemActivity.ActiveEffect(valid);
            _stageRoofActivity.ActiveEffect(valid);
            _frontFrameActivity.ActiveEffect(valid);
            _effectActivity.ActiveEffect(valid);
            _stageWallFrontActivity.ActiveEffect(valid);
        }

        /// <summary>
        /// Clears effects on the same seven slots that Remove and ActiveEffect use.
        /// </summary>
        public void ClearEffect()
        {
            _backgroundAcitivity.ClearEffect();
            _stageWallStickerAcitivity.ClearEffect();
            _stageItemActivity.ClearEffect();
            _stageRoofActivity.ClearEffect();
            _frontFrameActivity.ClearEffect();
            _effectActivity.ClearEffect();
            _stageWallFrontActivity.ClearEffect();
        }

        #endregion
    }
}
