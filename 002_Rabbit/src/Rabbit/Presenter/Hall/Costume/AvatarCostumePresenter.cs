/*
 * Shows one costume cell: texture, worn and selected markers, and an owned or unowned tint, all
 * driven by the model. Subscriptions go into a local CompositeDisposable instead of the
 * GameObject, so Unsubscribe can drop them while the cell object lives on. A click only notifies
 * the model, which decides what changes.
 */
using System;
using Rabbit.Model.Hall.Costume;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Costume
{
    public class AvatarCostumePresenter : MonoBehaviour
    {
        [SerializeField]
        private UITexture _costumeTexture = null;

        [SerializeField]
        private GameObject _selectedIcon = null;

        [SerializeField]
        private GameObject _wearedIcon = null;

        [SerializeField]
        private UILabel _wearedIconLabel = null;

        [SerializeField]
        private BoxCollider _boxCollider = null;


        private IAvatarCostumeModel _avatarCostumeModel;
        /// <summary>
        /// Clear disposes the held subscriptions yet keeps the collection usable, so Init can be
        /// called again after Unsubscribe.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public void Init(IAvatarCostumeModel avatarCostumeModel)
        {
            _avatarCostumeModel = avatarCostumeModel;

            _avatarCostumeModel.CostumeTexture
                .Subscribe(e =>
                {
                    _costumeTexture.mainTexture = e;
                })
                .AddTo(_disposables);

            _avatarCostumeModel.Weared
                .Subscribe(e =>
                {
                    _selectedIcon.SetActive(e);
                    // Weared true shows _selectedIcon and dims the texture to gray; false restores
                    // white.
                    _costumeTexture.color = !e ? Color.white : Color.gray;
                })
                .AddTo(_disposables);

            _avatarCostumeModel.Se
                .Subscribe(e =>
                {
                    AppMgrs.audio.PlaySe(e);
                })
                .AddTo(_disposables);

            _avatarCostumeModel.Selected
                .Subscribe(e =>
                {
                    _wearedIcon.SetActive(e);
                    // Selected true shows _wearedIcon and disables the collider, so the cell
                    // cannot be clicked again while selected.
                    _boxCollider.enabled = !e;
                })
                .AddTo(_disposables);

            _avatarCostumeModel.Own
                .Where(e => !e)
                .Subscribe(e =>
                {
                    _costumeTexture.color = Color.black;
                })
                .AddTo(_disposables);

            _wearedIconLabel.text = MST_MESSAGE.HALL.BACKSTAGE_WEAR;
        }

        public void OnClickAvatarCostume()
        {
            _avatarCostumeModel.NotifySelected();
        }

        public void Unsubscribe()
        {
            _disposables.Clear();
        }
    }
}
