/*
 * Drives a save-slot menu by keeping at most one slot selected and publishing load or save
 * requests for that slot. Init must run first: it subscribes to each slot's selection-change
 * stream, and those subscriptions are the only way selection changes. Selected turns true when any
 * slot is selected. CheckLoad and CheckSave push the selected slot number, plus the observer given
 * to the constructor, to their subscribers. Close drops the slot subscriptions and completes the
 * close stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class SlotMenuModel
	{
		private readonly List<SlotModel> _slots;
		private readonly ReactiveProperty<bool> _selected = new ReactiveProperty<bool>();
		private readonly Subject<Tuple<int, IObserver<int>>> _onCheckLoad = new Subject<Tuple<int, IObserver<int>>>();
		private readonly Subject<Tuple<int, string,IObserver<Tuple<int, string, Texture2D>>>> _onCheckSave = new Subject<Tuple<int, string, IObserver<Tuple<int, string, Texture2D>>>>();
		private readonly Subject<Unit> _onClose = new Subject<Unit>();
		private readonly CompositeDisposable _disposables = new CompositeDisposable();

		private readonly IObserver<Tuple<int, string, Texture2D>> _onSaveAvatarSetObserver;
		private readonly IObserver<int> _onLoadAvatarSetObserver;
	
		public SlotMenuModel(List<SlotModel> slots, IObserver<Tuple<int, string, Texture2D>> onSaveAvatarSetObserver, IObserver<int> onLoadAvatarSetObserver)
		{
			_slots = slots;
			_onSaveAvatarSetObserver = onSaveAvatarSetObserver;
			_onLoadAvatarSetObserver = onLoadAvatarSetObserver;
		}

		public List<SlotModel> Slots
		{
			get { return _slots; }
		}

		public IReadOnlyReactiveProperty<bool> Selected
		{
			get { return _selected; }
		}

		public IObservable<Tuple<int, IObserver<int>>> OnCheckLoadAsObservable
		{
			get { return _onCheckLoad; }
		}

		public IObservable<Tuple<int, string, IObserver<Tuple<int, string, Texture2D>>>> OnCheckSaveAsObservable
		{
			get { return _onCheckSave; }
		}

		public IObservable<Unit> OnCloseAsObservable
		{
			get { return _onClose; }
		}

		public void Init()
		{
			_slots.ForEach(e => {
				e.OnSelectionChangedAsObservable.Subscribe(OnSelectionChanged).AddTo(_disposables);
			});
		}

		public void CheckLoad()
		{
			// Single throws unless exactly one slot is selected, so call this only while Selected
			// is true.
			var slotNumber = _slots.Single(e => e.Selected.Value).SlotNumber;
			_onCheckLoad.OnNext(Tuple.Create(slotNumber, _onLoadAvatarSetObserver));
		}

		public void CheckSave()
		{
			// The name is read by index slotNumber - 1, so slots must be listed in order and
			// numbered from 1. For example, slot 3 reads _slots[2].
			var slotNumber = _slots.Single(e => e.Selected.Value).SlotNumber;
			UnityEngine.Debug.Log("slotNumber" + slotNumber);
			//selectedフラグのついたものをセーブする
			_onCheckSave.OnNext(Tuple.Create(slotNumber, _slots[slotNumber-1].Name.Value,_onSaveAvatarSetObserver));
		}
		
		public void Close()
		{	
			// Clearing then disposing ends every slot subscription made by Init. OnCompleted then
			// ends the close stream, so later selection toggles have no effect.
			_disposables.Clear();
			_disposables.Dispose();
			_onClose.OnNext(Unit.Default);
			_onClose.OnCompleted();
		}

		private void OnSelectionChanged(SlotModel selectedSlot)
		{
			// Example: with slots 1 to 3 and slot 2 selected, pressing 2 leaves none selected,
			// while pressing 3 selects only 3.
			_slots.ForEach(e =>
			{
				if (e.SlotNumber == selectedSlot.SlotNumber)
				{
					//押したスロット、安易に反転させればOK
					e.Selected.Value = !e.Selected.Value;
				}
				else
				{
					//押していないスロットはすべてfalseに
					e.Selected.Value = false;
				}
			});
			//ボタンの有効化
			_selected.Value = _slots.Any(e => e.Selected.Value);
		}


	}
}
