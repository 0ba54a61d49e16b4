/*
 * Holds a category's display name and the music ID it belongs to; Select pushes that music ID to
 * OnCategoryChanged subscribers.
 */
using System;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class MusicCategoryModel
	{
		readonly int _musicID;
		readonly ReactiveProperty<string> _name;

		public IReadOnlyReactiveProperty<string> Name { get { return _name; } }

		readonly Subject<int> _onCategoryChanged = new Subject<int>();

		public IObservable<int> OnCategoryChanged { get { return _onCategoryChanged; } }

		public MusicCategoryModel(int musicID, string name)
		{
			_musicID = musicID;
			_name = new ReactiveProperty<string>(name);
		}

		public void Select()
		{
			_onCategoryChanged.OnNext(_musicID);
		}
	}
}
