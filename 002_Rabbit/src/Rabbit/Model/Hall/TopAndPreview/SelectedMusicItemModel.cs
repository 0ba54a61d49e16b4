/*
 * Keeps the currently selected music's ID, name and artist as observables that views can follow.
 */
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class SelectedMusicItemModel
    {
        private readonly ReactiveProperty<int> _musicID = new ReactiveProperty<int>();
        public IReadOnlyReactiveProperty<int> MusicID { get { return _musicID; } }

        private readonly ReactiveProperty<string> _name = new ReactiveProperty<string>();
        public IReadOnlyReactiveProperty<string> Name { get { return _name; } }

        private readonly ReactiveProperty<string> _artistName = new ReactiveProperty<string>();
        public IReadOnlyReactiveProperty<string> ArtistName { get { return _artistName; } }

        public void SetMusicItem(MusicItemModel other)
        {
            // Each value is forced through, so picking the same music again still notifies the
            // subscribers of all three properties.
            _musicID.SetValueAndForceNotify(other.MusicID.Value);
            _name.SetValueAndForceNotify(other.Name.Value);
            _artistName.SetValueAndForceNotify(other.ArtistName.Value);
        }
    }
}
