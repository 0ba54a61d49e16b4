/*
 * Builds category and music item models from a list of music IDs and turns their events into list
 * indexes. A category change is reported as the matching item's index on
 * OnCategoryChangedAsObservable. A music change is passed to the shared SelectedMusicItemModel
 * through ChangeMusicBy. Init must run before any index-based method, because the item list stays
 * unset until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class MusicListModel
    {
        /// <summary>
        /// Writable flag exposed as it is; nothing in this class reads it.
        /// </summary>
        private readonly ReactiveProperty<bool> _active = new ReactiveProperty<bool>();
        public IReactiveProperty<bool> Active { get { return _active; } }

        private readonly List<int> _musicIDs;

        private readonly ReactiveProperty<List<MusicItemModel>> _musicItems = new ReactiveProperty<List<MusicItemModel>>();
        public IReadOnlyReactiveProperty<List<MusicItemModel>> MusicItems { get { return _musicItems; } }

        private readonly ReactiveProperty<List<MusicCategoryModel>> _musicCategories = new ReactiveProperty<List<MusicCategoryModel>>();
        public IReadOnlyReactiveProperty<List<MusicCategoryModel>> MusicCategories { get { return _musicCategories; } }

        private readonly Subject<int> _onCategoryChanged = new Subject<int>();
        public IObservable<int> OnCategoryChangedAsObservable { get { return _onCategoryChanged; } }

        private readonly IMusicCategoryFactory _musicCategoryFactory = new MusicCategoryFactory();
        private readonly IMusicItemFactory _musicItemFactory = new MusicItemFactory();

        /// <summary>
        /// Shared with other holders; SelectedMusicId reads that model's ID property directly.
        /// </summary>
        private readonly SelectedMusicItemModel _selectedMusicItemModel;
        public IReadOnlyReactiveProperty<int> SelectedMusicId { get { return _selectedMusicItemModel.MusicID; } }

        public MusicListModel(List<int> musicIDs, SelectedMusicItemModel selectedMusicItemModel)
        {
            _musicIDs = musicIDs;
            _selectedMusicItemModel = selectedMusicItemModel;
        }

        public void Init()
        {
            _musicCategories.Value = _musicCategoryFactory.Create(_musicIDs);
            // Each category emits a music ID, which OnCategoryChanged maps to a list index.
            _musicCategories.Value.ForEach(e => { e.OnCategoryChanged.Subscribe(OnCategoryChanged); });

            _musicItems.Value = _musicItemFactory.Create(_musicIDs);
            _musicItems.Value.ForEach(e => { e.OnMusicChanged.Subscribe(OnMusicChanged); });
        }

        public void ChangeMusicBy(int index)
        {
            // Indexes straight into the list, so an index outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            var musicItem = _musicItems.Value[index];
            _selectedMusicItemModel.SetMusicItem(musicItem);
        }

        public void SelectMusic(int index)
        {
            var musicItem = _musicItems.Value[index];
            // Only flags the item; the shared selection changes only through ChangeMusicBy.
            musicItem.SetSelected(true);
        }

        public void UnselectMusic(int index)
        {
            var musicItem = _musicItems.Value[index];
            musicItem.SetSelected(false);
        }

        private void OnCategoryChanged(int musicID)
        {
            // Single requires exactly one item with this ID and throws otherwise; e.g. with items
            // 10, 20 and 30, ID 20 gives index 1.
            var target = _musicItems.Value.Single(e => e.MusicID.Value == musicID);
            var index = _musicItems.Value.IndexOf(target);

            _onCategoryChanged.OnNext(index);
        }

        private void OnMusicChanged(int musicID)
        {
            var index = _musicItems.Value.IndexOf(
                            _musicItems.Value.Single(e => e.MusicID.Value == musicID));
            // Maps the ID to its index in the same way and makes that item the shared selection.
            ChangeMusicBy(index);
        }
    }
}
