/*
 * Asks AvatarCache for the asset of the model's AvatarItemID and instantiates it in the load
 * callback. The callback also initializes the instance's StageItemPresenter with the model. The
 * coroutine then emits the instance's transform and completes.
 */
using System.Collections;
using Rabbit.Hall;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;
using UnityEngine;
using UniRx;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    // ステージに乗るビーイング・装具を生成する
    public class StageItemGenerator
    {
        public IEnumerator GenerateCorutine(IObserver<Transform> observer, StageItemModel stageItemModel)
        {
            var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, stageItemModel.AvatarItemID);
            var assetName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM_NAME, stageItemModel.AvatarItemID);
            GameObject instance = null;

            bool loading = true;
            System.Action<GameObject> onLoad = assetBundle =>
            {
                instance = Object.Instantiate(assetBundle);

                instance.GetComponent<StageItemPresenter>()
                    .Init(stageItemModel);

                loading = false;
            };

            // The callback clears loading, and the loop below polls once per frame until it does,
            // so the observer receives exactly one transform.
            AvatarCache.GetInstance().GetAvatar(stageItemModel.AvatarItemID, onLoad);

            while (loading)
            {
                yield return null;
            }
            observer.OnNext(instance.transform);
            observer.OnCompleted();
        }
    }
}
