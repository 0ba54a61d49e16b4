/*
 * Builds costume icons for one character. CreateCoroutine filters the master avatar item cache to
 * that character's released items and sorts them. It then loads each icon image one at a time
 * through the shared loader, wrapping it in an AvatarCostumeModel and a pooled
 * AvatarCostumePresenter whose Transform is pushed to OnCreate. OnCreateCompleted fires when the
 * loop ends, and the caller's observer receives the finished list. Reset pushes the private Return
 * method through OnReset, so whoever holds the created Transforms can hand each one back; Awake
 * must run first because it creates the pool.
 */
namespace Rabbit.Helper.Hall.Costume
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Rabbit.Model.Hall;
    using Rabbit.Model.Hall.Costume;
    using Rabbit.Presenter.Hall.Costume;
    using UniRx;
    using UniRx.Toolkit;
    using UnityEngine;

    /// <summary>
    /// アバター装束プール
    /// </summary>
    public class AvatarCostumePool : MonoBehaviour, IAvatarCostumeFactory, IAvatarCostumeGenerator
    {
        [SerializeField]
        private GameObject _avatarCostumePrefab;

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
        /// Created in Awake. Rent reuses a returned presenter, or builds a new one through
        /// Pool.CreateInstance when none is free.
        /// </summary>
        private Pool _pool;

        public IObservable<Transform> OnCreate
        {
            get
            {
                return this._createSubject;
            }
        }

        public IObservable<Action<Transform>> OnReset
        {
            get
            {
                return this._resetSubject;
            }
        }

        public IObservable<Unit> OnCreateCompleted
        {
            get
            {
                return this._completeSubject;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Awake()
        {
            this._pool = new Pool(this);
        }

        /// <summary>
        /// 生成コルーチン
        /// </summary>
        /// <param name="observer">呼び出し元オブザーバー</param>
        /// <param name="cancellationToken">非同期で中断可能であるか</param>
        /// <param name="charaProfileId">キャラクタプロフィールID</param>
        /// <param name="response">レスポンス</param>
        /// <param name="sort">ソート条件</param>
        /// <param name="descending">降順であるかどうか</param>
        /// <param name="IsChanging">表示切替中かどうか</param>
        /// <returns>IEnumerator</returns>
        public IEnumerator CreateCoroutine(IObserver<List<AvatarCostumeModel>> observer, CancellationToken cancellationToken, int charaProfileId, HallBackstageGetCostumeResponse response, SORT_COSTUME sort, bool descending, Func<bool> IsChanging)
        {
            var avatarCostumeModels = new List<AvatarCostumeModel>();
            // Only this character's items whose ReleaseDate is not after AppDateTime.Now are
            // listed; ToList gives the in-place Sort a List to work on.
            var mstAvatarItems = Cache.mst.AvatarItem.Where(e => e.Value.CharaProfileID == charaProfileId)
                                    .Where(e => e.Value.ReleaseDate <= AppDateTime.Now)
                                    .Select(e => e.Value).ToList();

            // ソート
            this.Sort(mstAvatarItems, sort, descending);
            // Shared with every onFail closure; once set, the loop stops after the current item
            // and the model list is never delivered.
            var failed = false;

            foreach (var mstAvatarItem in mstAvatarItems)
            {
                // Cleared by onSuccess or onFail. A failed load stops the remaining loads after
                // the observer has received OnError.
                var loading = true;
                var avatarItemId = mstAvatarItem.AvatarItemID;
                // Ownership comes from the response's item list, and an item missing from it is
                // built with own false.
                var own = response.UserAvatarItemInfo.Any(e => e.AvatarItemID == avatarItemId);
                var weared = false;
                var path = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON], avatarItemId);
                Action<ImageAccess, Texture2D> onSuccess =
                    (_, texture) =>
                {
                    // Worn state is looked up only for owned items, so an unowned item always gets
                    // weared false.
                    if (own)
                    {
                        weared = response.CharaWearInfo.Any(e => e.AvatarItemId == avatarItemId);
                    }

                    var model = new AvatarCostumeModel(
                        avatarItemId,
                        charaProfileId,
                        texture,
                        weared,
                        false,
                        own,
                        IsChanging
                        );
                    avatarCostumeModels.Add(model);
                    // The presenter is initialised before its Transform is published, so OnCreate
                    // subscribers get a configured object.
                    var presenter = this._pool.Rent();
                    presenter.Init(model);
                    this._createSubject.OnNext(presenter.transform);
                    loading = false;
                };
                Action<Access> onFail = (a) =>
                {
                    failed = true;
                    loading = false;
                    // The error reaches the observer at once, before OnCreateCompleted fires, and
                    // no OnNext or OnCompleted follows it.
                    observer.OnError(new FileNotFoundException());
                };
                var imageAccess = new ImageAccess(path, onSuccess, onFail, false, false);
                AppMgrs.access.AccessSet(imageAccess, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);

                // Yields a frame at a time until the loader calls back, so icons load strictly one
                // after another and the model list keeps the sorted order.
                while (loading)
                {
                    yield return null;
                }

                // The break comes only after the wait, so the failing item's callback has finished
                // before the loop ends.
                if (failed)
                {
                    break;
                }
            }

            // Completion is announced to OnCreateCompleted even when cancelled. The caller's
            // observer only gets the list if no load failed and no cancellation was requested.
            this._completeSubject.OnNext(Unit.Default);
            if (!failed && !cancellationToken.IsCancellationRequested)
            {
                observer.OnNext(avatarCostumeModels);
                observer.OnCompleted();
            }
        }

        /// <summary>
        /// リセット
        /// </summary>
        public void Reset()
        {
            // The pool keeps no list of rented presenters, so objects come back only when an
            // OnReset subscriber invokes the Return it receives for each Transform.
            this._resetSubject.OnNext(this.Return);
        }

        /// <summary>
        /// 返却
        /// </summary>
        /// <param name="avatarCostume">アバター装束</param>
        private void Return(Transform avatarCostume)
        {
            var costume = avatarCostume.GetComponent<AvatarCostumePresenter>();
            // Subscriptions are released before pooling, and SetParent moves the icon out of
            // whatever container held it and back under this component.
            costume.Unsubscribe();
            avatarCostume.SetParent(this.transform);
            this._pool.Return(costume);
        }

        /// <summary>
        /// ソート
        /// </summary>
        /// <param name="target">ソート対象リスト</param>
        /// <param name="sort">ソート条件</param>
        /// <param name="descending">降順であるか</param>
        private void Sort(List<MstAvatarItem> target, SORT_COSTUME sort, bool descending)
        {
            // Any other SORT_COSTUME value leaves the master order unchanged.
            switch (sort)
            {
                case SORT_COSTUME.NEW:
                    target.Sort((a, b) => this.SortByNew(a, b, descending));
                    break;
                case SORT_COSTUME.RARE:
                    target.Sort((a, b) => this.SortByRare(a, b, descending));
                    break;
            }
        }

        /// <summary>
        /// 新着順にソート
        /// </summary>
        /// <param name="a">装束ID a</param>
        /// <param name="b">装束ID b</param>
        /// <param name="descending">降順であるか</param>
        /// <returns>並べ替えた値</returns>
        private int SortByNew(MstAvatarItem a, MstAvatarItem b, bool descending)
        {
            var ma = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == a.AvatarItemID).Value;
            var mb = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == b.AvatarItemID).Value;

            // Items are compared by ReleaseDate, and ties fall back to AvatarItemID. For example,
            // equal dates with ids 12 and 30 give -18, so 12 comes first in ascending order and
            // last when descending negates the result to 18.
            var ret = ma.ReleaseDate.CompareTo(mb.ReleaseDate);
            if (ret == 0)
            {
                ret = ma.AvatarItemID - mb.AvatarItemID;
            }

            return descending ? -ret : ret;
        }

        /// <summary>
        /// レア度順にソート
        /// </summary>
        /// <param name="a">装束ID a</param>
        /// <param name="b">装束ID b</param>
        /// <param name="descending">降順であるか</param>
        /// <returns>並べ替えた値</returns>
        private int SortByRare(MstAvatarItem a, MstAvatarItem b, bool descending)
        {
            var ma = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == a.AvatarItemID).Value;
            var mb = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == b.AvatarItemID).Value;

            // Same scheme on Rare: rarities 3 and 5 give -2, so rarity 3 sorts first unless
            // descending flips the sign.
            var ret = ma.Rare - mb.Rare;
            if (ret == 0)
            {
                ret = ma.AvatarItemID - mb.AvatarItemID;
            }

            return descending ? -ret : ret;
        }

        /// <summary>
        /// Subclasses the UniRx ObjectPool only to say how a new presenter is made when no returned
        /// one is available.
        /// </summary>
        private class Pool : ObjectPool<AvatarCostumePresenter>
        {
            private readonly AvatarCostumePool _parent;

            /// <summary>
            /// 初期化
            /// </summary>
            /// <param name="parent">親</param>
            public Pool(AvatarCostumePool parent)
            {
                this._parent = parent;
            }

            protected override AvatarCostumePresenter CreateInstance()
            {
                // The prefab must carry an AvatarCostumePresenter on its root, or GetComponent
                // yields null.
                return Instantiate(this._parent._avatarCostumePrefab).GetComponent<AvatarCostumePresenter>();
            }
        }
    }
}
