/*
 * Holds one save slot's number, new flag, editable name, update date and selection flag.
 * ToggleSelected does not change Selected itself. It raises OnSelectionChanged with this slot, and
 * the owning menu then sets the flags of all slots. Thumbnail builds a new coroutine-backed
 * observable on each access, and SlotLoader loads the texture again for each subscription.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class SlotModel
	{
		private readonly bool _newFlg;
		private readonly int _slotNumber;
		private ReactiveProperty<string> _name;
		private readonly ReactiveProperty<DateTime> _updateDate;
		private readonly ReactiveProperty<bool> _selected = new ReactiveProperty<bool>();
		private readonly Subject<SlotModel> _onSelectionChanged = new Subject<SlotModel>();

		public SlotModel(int slotNumber, bool newFlg, string name, DateTime updateDate)
		{
			_newFlg = newFlg;
			_slotNumber = slotNumber;
			_updateDate = new ReactiveProperty<DateTime>(updateDate);
			_name = new ReactiveProperty<string>(name);
		}

		public int SlotNumber
		{
			get { return _slotNumber; }
		}

		public bool NewFlg
		{
			get { return _newFlg; }
		}

		public IReactiveProperty<string> Name
		{
			get { return _name; }
		}

		public IReadOnlyReactiveProperty<DateTime> UpdateDate
		{
			get { return _updateDate; }
		}

		public IReactiveProperty<bool> Selected
		{
			get { return _selected; }
		}

		public IObservable<Texture2D> Thumbnail
		{
			get { return LoadThumbnail(); }
		}

		public IObservable<SlotModel> OnSelectionChangedAsObservable
		{
			get { return _onSelectionChanged; }
		}

		private IObservable<Texture2D> LoadThumbnail()
		{
			// FromCoroutine starts the SlotLoader coroutine only when subscribed, passing this
			// slot's number and a cancellation token that stops it on unsubscribe.
			return Observable.FromCoroutine<Texture2D>((observer, cancellationToken) => SlotLoader.LoadTextureCoroutine(observer, cancellationToken, _slotNumber));
		}

		public void ToggleSelected()
		{
			_onSelectionChanged.OnNext(this);
		}
	}
}
