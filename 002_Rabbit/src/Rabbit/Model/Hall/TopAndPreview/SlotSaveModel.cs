/*
 * Backs the save confirmation for one slot, holding the slot number and the old and new names.
 * Save sends the slot number, new name and a thumbnail to the save observer passed in.
 * SelectChangeButton republishes the slot number and new name together with that same observer, so
 * a subscriber can carry on and complete the save later. Close only raises the close stream.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class SlotSaveModel
	{
		private readonly ReactiveProperty<int> _slotNumber;
		private readonly IObserver<Tuple<int, string, Texture2D>> _onSaveAvatarSetAsObserver;
		public readonly string OldName;
		public readonly string NewName;
		private readonly Subject<Unit> _onClose = new Subject<Unit>();
		private readonly Subject<Unit> _onAllClose = new Subject<Unit>();
		private readonly Subject<Tuple<int,string,IObserver<Tuple<int, string, Texture2D>>>> _onSelectChangeButton = new Subject<Tuple<int, string, IObserver<Tuple<int, string, Texture2D>>>>();
		
		public SlotSaveModel(int slotNumber,string oldName,string newName, IObserver<Tuple<int, string, Texture2D>> onSaveAvatarSetAsObserver)
		{
			_slotNumber = new ReactiveProperty<int>(slotNumber);
			OldName = oldName;
			NewName = newName;
			_onSaveAvatarSetAsObserver = onSaveAvatarSetAsObserver;
		}
	
		public IReadOnlyReactiveProperty<int> SlotNumber
		{
			get { return _slotNumber; }
		}

		public IObservable<Texture2D> Thumbnail
		{
			get { return LoadThumbnail(); }
		}

		public IObservable<Unit> OnCloseAsObservable
		{
			get { return _onClose; }
		}

		public IObservable<Unit> OnAllCloseAsObservable
		{
			get { return _onAllClose; }
		}

		public IObservable<Tuple<int,string,IObserver<Tuple<int, string, Texture2D>>>> OnChangeNameAsObservable
		{
			get { return _onSelectChangeButton; }
		}

		private IObservable<Texture2D> LoadThumbnail()
		{
			// The slot number is read when the coroutine starts, so it uses the current value, not
			// the value at construction.
			return Observable.FromCoroutine<Texture2D>((observer, cancellationToken) => SlotLoader.LoadTextureCoroutine(observer, cancellationToken, _slotNumber.Value));
		}

		public void Save(Texture2D currentThumbnail)
		{
			// Always sends NewName, never OldName, together with the thumbnail the caller
			// supplies.
			_onSaveAvatarSetAsObserver.OnNext(Tuple.Create(_slotNumber.Value, NewName, currentThumbnail));
		}

		public void SelectChangeButton()
		{
			
			// Forwards the save observer with the request, so whoever handles the name change can
			// finish the save through it.
			_onSelectChangeButton.OnNext(Tuple.Create(_slotNumber.Value,NewName,_onSaveAvatarSetAsObserver));
		}
		
		public void Close()
		{
			_onClose.OnNext(Unit.Default);
		}
	}
}
