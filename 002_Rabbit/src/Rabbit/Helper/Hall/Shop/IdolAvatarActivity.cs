/*
 * Spawns a shop preview idol from its Spine resource under this activity's _root. The resource
 * arrives through an AvatarCache callback. Inside that callback the idol model is built with the
 * preview's play and stop motion callbacks, the prefab is cloned and initialised, named, parented
 * and put on _root's layer, and the observer receives the Transform and completion.
 */
using System.Linq;
using System.Collections;
using UniRx;
using UnityEngine;
using Rabbit.Model.Hall.Shop;

namespace Rabbit.Helper.Hall.Shop
{
    public class IdolAvatarActivity : AvatarActivity
    {
        [SerializeField] private GameObject _prefab;
        [SerializeField] private SkeletonDataAssetGenerator _skeletonDataAssetGenerator;
        [SerializeField] private MotionEffectGenerator _motionEffectGenerator;

        public IEnumerator CreateCorutine(IObserver<Transform> observer, IPreviewItemModel previewItemModel)
        {
            var itemData = previewItemModel.ItemData;
            Rabbit.Hall.AvatarCache.GetInstance().GetAvatar<Rabbit.Hall.SpineResource>(itemData.AvatarItemId, resource =>
            {
                var idolModel = new Model.Hall.Shop.IdolModel(resource, previewItemModel.OnPlayMotion, previewItemModel.OnStopMotion);
                var avatarGo = Instantiate(_prefab);
                var transform = avatarGo.transform;
                idolModel.Init();
                avatarGo.GetComponent<Presenter.Hall.Shop.IdolPresenter>().Init(idolModel, _skeletonDataAssetGenerator, _motionEffectGenerator);

                var modelName = string.Format("{0}_{1}", itemData.AvatarItemId, 0);
                avatarGo.name = modelName;
                transform.SetParent(_root, false);
                avatarGo.layer = _root.gameObject.layer;
                
                // Passing true includes inactive children, so every descendant ends up on the
                // root's layer.
                avatarGo.GetComponentsInChildren<Transform>(true).Foreach(e => e.gameObject.layer = _root.gameObject.layer);
                
                observer.OnNext(transform);
                observer.OnCompleted();
            });
            // Waits one frame and ends without waiting for the callback, so the observer may be
            // notified after the coroutine has finished.
            yield return null;
        }
    }
}
