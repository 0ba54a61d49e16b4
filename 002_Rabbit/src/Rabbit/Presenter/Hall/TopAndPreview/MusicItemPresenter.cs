/*
 * Binds one music list entry to a MusicItemModel. The jacket, title and artist are read once from
 * the first value of each stream. Selection state is followed for the object's lifetime, and a
 * click selects the item in the model.
 */
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class MusicItemPresenter : MonoBehaviour
    {
        [SerializeField]
        UIWidget _widget;
        [SerializeField]
        UILabel _name;
        [SerializeField]
        UILabel _artistNameLabel;
        [SerializeField]
        GameImageView _jacket;

        MusicItemModel _musicItemModel;

        public void Init(MusicItemModel musicItemModel)
        {
            _musicItemModel = musicItemModel;

            _musicItemModel.MusicID.First().Subscribe(e =>
            {
                _jacket.LoadJacketImage(e);
            });
            _musicItemModel.Name.First().Subscribe(e =>
            {
                _name.text = e;
            });
            _musicItemModel.ArtistName.First().Subscribe(e =>
            {
                _artistNameLabel.text = e;
            });
            _musicItemModel.IsSelected.Subscribe(isSelected =>
            {
                // The selected item is dimmed to alpha 0.3 and every other item is shown at full
                // alpha 1.
                _widget.alpha = !isSelected ? 1f : 0.3f;
            }).AddTo(this);
        }

        public void OnClickSelf()
        {
            _musicItemModel.Select();
        }
    }
}
