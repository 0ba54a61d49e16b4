/*
 * Reactive view of one music list entry: ID, title, artist name and a selected flag that starts
 * false. Select only reports the ID through OnMusicChanged; the highlight changes through
 * SetSelected, so keeping a single entry selected is left to whoever subscribes.
 */
using System;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class MusicItemModel
	{
		readonly ReactiveProperty<int> _musicID;
		readonly ReactiveProperty<string> _name;
		readonly ReactiveProperty<string> _artistName;
		readonly ReactiveProperty<bool> _selected;

		public IReadOnlyReactiveProperty<int> MusicID { get { return _musicID; } }
		public IReadOnlyReactiveProperty<string> Name { get { return _name; } }
		public IReadOnlyReactiveProperty<string> ArtistName { get { return _artistName; } }
		public IReadOnlyReactiveProperty<bool> IsSelected { get { return _selected; } }

		readonly Subject<int> _onMusicChanged = new Subject<int>();

		public IObservable<int> OnMusicChanged { get { return _onMusicChanged; } }

		public MusicItemModel(int musicID, string name, string artistName)
		{
			_musicID = new ReactiveProperty<int>(musicID);
			_name = new ReactiveProperty<string>(name);
			_artistName = new ReactiveProperty<string>(artistName);
			_selected = new ReactiveProperty<bool>();
		}

		/// <summary>
		/// Does not touch IsSelected; a caller must call SetSelected to show the highlight.
		/// </summary>
		public void Select()
		{
			_onMusicChanged.OnNext(_musicID.Value);
		}

		public void SetSelected(bool selected)
		{
			// Setting the same value again raises no new notification, because UniRx
			// ReactiveProperty skips equal values.
			_selected.Value = selected;
		}
	}
}
