/*
 * Shows the selected music's jacket, title and artist from a SelectedMusicItemModel, updating only
 * on values that change after Init, because the current ones are skipped.
 */
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class SelectedMusicItemPresenter : MonoBehaviour
    {
        [SerializeField]
        private UIPanel _root;

        [SerializeField]
        private UILabel _name;

        [SerializeField]
        private UILabel _artistNameLabel;

        [SerializeField]
        private GameImageView _jacket;

        public void Init(SelectedMusicItemModel selectedMusicItemModel)
        {
            // Shifts the root by its clip region's x offset. The shift adds up, so calling Init
            // twice moves the root twice.
            var pos = _root.transform.localPosition;
            pos.x += _root.finalClipRegion.x;
            _root.transform.localPosition = pos;

            selectedMusicItemModel.MusicID.SkipLatestValueOnSubscribe().Subscribe(_jacket.LoadJacketImage).AddTo(this);
            selectedMusicItemModel.Name.SkipLatestValueOnSubscribe().Subscribe(e => _name.text = e).AddTo(this);
            selectedMusicItemModel.ArtistName.SkipLatestValueOnSubscribe().Subscribe(e => _artistNameLabel.text = e).AddTo(this);
        }
    }
}
