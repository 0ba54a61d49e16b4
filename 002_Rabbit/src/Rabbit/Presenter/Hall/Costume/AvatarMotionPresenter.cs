/*
 * Shows one avatar motion cell with lock state, unlock level and motion texture read once from the
 * model in Init. Only the sound stream is subscribed, held in a local CompositeDisposable that
 * Unsubscribe clears, and a click asks the model to play the motion.
 */
using System;
using Rabbit.Model.Hall.Costume;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Costume
{
    public class AvatarMotionPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel _unlockLv = null;

        [SerializeField]
        private GameObject _lock = null;

        [SerializeField]
        private GameObject _unlock = null;

        [SerializeField]
        private UITexture _unlockMotionTexture = null;

        [SerializeField]
        private string _unlockLvFormat = null;

        private IAvatarMotionModel _avatarMotionModel;

        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public void Init(IAvatarMotionModel avatarMotionModel)
        {
            _avatarMotionModel = avatarMotionModel;

            // The lock and unlock objects are set as opposites, so exactly one is visible; later
            // changes to Unlock are not reflected.
            _lock.SetActive(!avatarMotionModel.Unlock);
            _unlock.SetActive(avatarMotionModel.Unlock);
            // _unlockLvFormat is set in the inspector and takes the unlock level as its first
            // argument.
            _unlockLv.text = string.Format(_unlockLvFormat, avatarMotionModel.UnlockLv);
            _unlockMotionTexture.mainTexture = avatarMotionModel.MotionTexture;

            _avatarMotionModel.Se
                .Subscribe(e =>
                {
                    AppMgrs.audio.PlaySe(e);
                })
                .AddTo(_disposables);

        }

        public void OnClickMotion()
        {
            _avatarMotionModel.Play();
        }

        public void Unsubscribe()
        {
            // Disposes the sound subscription while keeping the collection usable for another
            // Init.
            _disposables.Clear();
        }
    }
}
