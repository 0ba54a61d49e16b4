using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rabbit.Model.Hall.Common;
using Rabbit.Model.Hall.Costume;
using Rabbit.Presenter.Hall.Costume;
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall.Costume
{
    /// <summary>
    /// Builds one icon per idol that has category 1 avatar items, then a trailing dummy icon.
    /// </summary>
    public class IdolIconFactory : MonoBehaviour, IIdolIconFactory, IIdolIconGenerator
    {
        [SerializeField] private GameObject _idolIconPrefab;
        [SerializeField] private GameObject _idolIconPrefabDummy;

        private readonly Subject<Transform> _createSubject = new Subject<Transform>();

        public IObservable<Transform> OnCreate
        {
            get { return _createSubject; }
        }

        public IEnumerator CreateCoroutine(IObserver<List<IdolIconModel>> observer,
            CancellationToken cancellationToken, List<UserAvatarItemInfoResponse> userAvatarItemInfo)
        {
            List<IdolIconModel> idolIconModels = new List<IdolIconModel>();

            // Profile ids are de-duplicated and sorted, so icons are created in ascending id
            // order.
            IEnumerable<int> charaProfileIds =
                Cache.mst.AvatarItem.Where(e => e.Value.Category == 1)
                    .Select(e => e.Value.CharaProfileID).Distinct().OrderBy(e => e);

            foreach (var charaProfileId in charaProfileIds)
            {
                var loading = true;
                // Each owned item is looked up in the master with Single, which throws if an owned
                // id is missing from the master or appears twice.
                var own = userAvatarItemInfo
                    .Select(e => Cache.mst.AvatarItem.Single(l => l.Value.AvatarItemID == e.AvatarItemID))
                    .Any(e => e.Value.CharaProfileID == charaProfileId);
                var path = string.Format(
                    APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_IDOL_ICON],
                    charaProfileId);

                // This callback both records the model and adds the icon; clearing loading lets
                // the loop move on to the next id.
                Action<ImageAccess, Texture2D> onSuccess = (_, texture) =>
                {
                    var idolIconModel = new IdolIconModel(charaProfileId, own, texture);
                    idolIconModels.Add(idolIconModel);
                    var idolIconPresenter = Instantiate(_idolIconPrefab).GetComponent<IdolIconPresenter>();
                    idolIconPresenter.Init(idolIconModel);
                    idolIconPresenter.name = idolIconModel.CharaProfileId.ToString();
                    _createSubject.OnNext(idolIconPresenter.transform);
                    loading = false;
                };
                Action<Access> onFail = _ => observer.OnError(new FileNotFoundException(path + " is not found."));

                var imageAccess = new ImageAccess(path, onSuccess, onFail, false, false);

                AppMgrs.access.AccessSet(imageAccess, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);

                // Images load one at a time: the coroutine waits each frame until the current
                // callback has run.
                while (loading)
                {
                    yield return null;
                }
            }

            var dummyObj = Instantiate(_idolIconPrefabDummy);
            // The dummy is named int.MaxValue, so it sorts after every real profile id when
            // ordered by name.
            dummyObj.name = int.MaxValue.ToString();
            _createSubject.OnNext(dummyObj.transform);


            // Results are skipped after cancellation, but the icons that were already created stay
            // in place.
            if (!cancellationToken.IsCancellationRequested)
            {
                observer.OnNext(idolIconModels);
                observer.OnCompleted();
            }
        }
    }
}
