/*
 * Creates a stage item through the three-argument CreateCorutine overload, passing the model's
 * AvatarItemID and UniqueNumber. It then initializes the StageItemPresenter on the resulting
 * transform with the model, and only then hands that transform to the caller's observer. OnRemove
 * unsubscribes the presenter of an item being removed.
 */
using System.Collections;
using System.Collections.Generic;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    // ステージアイテムの生成と破棄を管理する
    public class StageItemAvatarActivity : AvatarActivity
    {
        public IEnumerator CreateCorutine(IObserver<Transform> observer, StageItemModel stageItemModel)
        {
            Transform tr = null;
            bool isInstanted = false;
            // The subscription is tied to this component by AddTo(this). The loop below polls
            // every frame until the presenter has been initialized.
            Observable.FromMicroCoroutine<Transform>(avatarActivityObserver =>
                CreateCorutine(avatarActivityObserver, stageItemModel.AvatarItemID, stageItemModel.UniqueNumber))
                .Subscribe(transform =>
                {
                    tr = transform;
                    tr.GetComponent<StageItemPresenter>()
                        .Init(stageItemModel);

                    isInstanted = true;
                })
                .AddTo(this);

            while (!isInstanted)
            {
                yield return null;
            }

            observer.OnNext(tr);
            observer.OnCompleted();
        }

        protected override void OnRemove(Transform target)
        {
            target.GetComponent<StageItemPresenter>().Unsubsctibe();
        }
    }
}
