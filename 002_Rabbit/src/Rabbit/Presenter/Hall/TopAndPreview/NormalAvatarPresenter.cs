/*
 * Mirrors a dictionary of avatars from the model into the scene. Each added key spawns an avatar
 * through AvatarActivity, each removed key deletes it, and particle toggles are forwarded.
 */
using DG.Tweening;
using Rabbit.Helper.Hall;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class NormalAvatarPresenter : MonoBehaviour
    {
        [SerializeField]
        private AvatarActivity _avatarActivity;

        private NormalAvatarModel _normalAvatarModel;

        public void Init(NormalAvatarModel normalAvatarModel)
        {
            _normalAvatarModel = normalAvatarModel;

            _normalAvatarModel.Avatars.ObserveAdd().Subscribe(e =>
            {
                // The creation coroutine runs as a micro coroutine; the empty subscriber only
                // starts it, and AddTo(this) ends it together with this object.
                Observable.FromMicroCoroutine<Transform>(activityObserver => _avatarActivity.CreateCorutine(activityObserver, e.Key))
                          .Subscribe(tr => { })
                          .AddTo(this);
            }).AddTo(this);

            _normalAvatarModel.Avatars.ObserveRemove().Subscribe(e => _avatarActivity.Remove(e.Key)).AddTo(this);
            _normalAvatarModel.OnActiveParticleAsObservable.Subscribe(_avatarActivity.ActiveEffect).AddTo(this);
        }
    }
}
