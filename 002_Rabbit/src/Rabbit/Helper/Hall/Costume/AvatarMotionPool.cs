/*
 * Builds the motion icons for one avatar item. CreateCoroutine walks the master unlock entries for
 * that item and works out from the user's item info whether each motion is unlocked. It loads each
 * image one at a time and wraps it in an AvatarMotionModel and a pooled AvatarMotionPresenter
 * whose Transform goes to OnCreate. When the loop ends OnCompleteCreate fires, and the observer
 * gets the model list unless a load failed or cancellation was requested. Reset hands Return to
 * OnReset subscribers so created Transforms can go back to the pool that Awake creates.
 */
namespace Rabbit.Helper.Hall.Costume
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Rabbit.Model.Hall;
    using Rabbit.Model.Hall.Common;
    using Rabbit.Model.Hall.Costume;
    using Rabbit.Presenter.Hall.Costume;
    using UniRx;
    using UniRx.Toolkit;
    using UnityEngine;

    public class AvatarMotionPool : MonoBehaviour, IAvatarMotionGenerator, IAvatarMotionFactory
    {
        [SerializeField]
        private GameObject _avatarMotionPrefab;

        /// <summary>
        /// 生成キューブジェクト
        /// </summary>
        private readonly Subject<Transform> _createSubject = new Subject<Transform>();

        /// <summary>
        /// 戻すキューブジェクト
        /// </summary>
        private readonly Subject<Action<Transform>> _resetSubject = new Subject<Action<Transform>>();

        /// <summary>
        /// 生成完了購読
        /// </summary>
        private readonly Subject<Unit> _completeSubject = new Subject<Unit>();

        /// <summary>
        /// プール
        /// </summary>
        private Pool _pool;

        /// <summary>
        /// 生成キューブジェクトオブザーバブル
        /// </summary>
        public IObservable<Transform> OnCreate
        {
            get
            {
                return this._createSubject;
            }
        }

        /// <summary>
        /// 戻すキューブジェクトオブザーバブル
        /// </summary>
        public IObservable<Action<Transform>> OnReset
        {
            get
            {
                return this._resetSubject;
            }
        }

        /// <summary>
        /// 生成完了オブザーバブル
        /// </summary>
        public IObservable<Unit> OnCompleteCreate
        {
            get
            {
                return this._completeSubject;
            }
        }

        /// <summary>
        /// 生成コルーチン
        /// </summary>
        /// <param name="observer">呼び出し元オブザーバー</param>
        /// <param name="cancellationToken">非同期で中断可能であるかどうか</param>
        /// <param name="avatarItemId">アバター装束ID</param>
        /// <param name="response">レスポンス</param>
        public IEnumerator CreateCoroutine(IObserver<List<AvatarMotionModel>> observer, CancellationToken cancellationToken, int avatarItemId, UserAvatarItemInfoResponse response)
        {
            var avatarMotionModels = new List<AvatarMotionModel>();

            // There is no release-date filter and no sort, so motions keep the master cache's
            // enumeration order; the lazy query runs when the foreach enumerates it.
            var mstAvatarUnlocks = Cache.mst.AvatarUnlock.Where(e => e.Value.AvatarItemId == avatarItemId)
                                            .Select(e => e.Value);
            var failed = false;

            foreach (var mstAvatarUnlock in mstAvatarUnlocks)
            {
                var loading = true;
                var unlock = false;
                // With no response every motion stays locked. Otherwise a motion unlocks when its
                // UnlockLevel is at most response.Lv or its MotionId is in MotionList; for
                // example, UnlockLevel 5 with Lv 3 is unlocked only if listed.
                if (response != null)
                {
                    unlock = mstAvatarUnlock.UnlockLevel <= response.Lv ||
                             response.MotionList.Contains(mstAvatarUnlock.MotionId);
                }

                // Formatted with MotionId first and avatarItemId second, so the pattern's
                // placeholders must follow that order.
                var path = string.Format(
                    APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_MOTION],
                    mstAvatarUnlock.MotionId,
                    avatarItemId);

                Action<ImageAccess, Texture2D> onSuccess =
                    (_, texture) =>
                {
                    var model = new AvatarMotionModel(
                        mstAvatarUnlock.MotionId,
                        unlock,
                        mstAvatarUnlock.UnlockLevel,
                        texture);
                    avatarMotionModels.Add(model);

                    var presenter = this._pool.Rent();
                    presenter.Init(model);
                    this._createSubject.OnNext(presenter.transform);
                    loading = false;
                };
                // The observer receives OnError naming the missing path, and the loop stops after
                // this item without delivering the list.
                Action<Access> onFail = (_) =>
                {
                    failed = true;
                    loading = false;
                    observer.OnError(new FileNotFoundException(path + "is not found."));
                };
                var imageAccess = new ImageAccess(path, onSuccess, onFail, false, false);
                AppMgrs.access.AccessSet(imageAccess, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);

                // Each load is awaited frame by frame before the next starts, so models are added
                // in the unlock entries' order.
                while (loading)
                {
                    yield return null;
                }

                if (failed)
                {
                    break;
                }
            }

            // Fires even after a failure or cancellation, while the observer's OnNext and
            // OnCompleted depend on neither having happened.
            this._completeSubject.OnNext(Unit.Default);
            if (!failed && !cancellationToken.IsCancellationRequested)
            {
                observer.OnNext(avatarMotionModels);
                observer.OnCompleted();
            }
        }

        /// <summary>
        /// リセット
        /// </summary>
        public void Reset()
        {
            // Rented presenters are not tracked here, so each OnReset subscriber must call the
            // Return it receives for every Transform it holds.
            this._resetSubject.OnNext(this.Return);
        }

        private void Awake()
        {
            this._pool = new Pool(this);
        }

        /// <summary>
        /// Public, so a single motion Transform can also be returned directly; it is unsubscribed
        /// and re-parented under this component before pooling.
        /// </summary>
        public void Return(Transform avatarMotion)
        {
            var motion = avatarMotion.GetComponent<AvatarMotionPresenter>();
            motion.Unsubscribe();
            avatarMotion.SetParent(this.transform);
            this._pool.Return(motion);
        }

        private class Pool : ObjectPool<AvatarMotionPresenter>
        {
            /// <summary>
            /// 親
            /// </summary>
            private readonly AvatarMotionPool _parent;

            public Pool(AvatarMotionPool parent)
            {
                this._parent = parent;
            }

            /// <summary>
            /// The prefab must carry an AvatarMotionPresenter on its root, or GetComponent yields
            /// null.
            /// </summary>
            protected override AvatarMotionPresenter CreateInstance()
            {
                return Instantiate(this._parent._avatarMotionPrefab).GetComponent<AvatarMotionPresenter>();
            }
        }
    }
}
