/*
 * Holds the state of a slot-rename dialog: the slot number, the old and new names, and an observer
 * for saving an avatar set that is passed in from outside. Close and Decide each clear and dispose
 * the shared disposable collection, push one event on their own subject and then complete it.
 * Subscribers to OnCloseAsObservable or OnDecideAsObservable therefore see at most one value
 * before completion. Decide sends whatever OldName and NewName hold at that moment, so NewName
 * must be written before Decide is called.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class SlotInputNameModel
    {
        private readonly int _slotNumber;
        
        private readonly IObserver<Tuple<int, string, Texture2D>> _onSaveAvatarSetAsObserver;

        private readonly IUserHallEditRepository _editRepository;

        private readonly Subject<Unit> _onClose = new Subject<Unit>();
        /// <summary>
        /// Carries the tuple (slot number, old name, new name) in that order, built by Decide.
        /// </summary>
        private readonly Subject<Tuple<int, string, string>> _onDecide = new Subject<Tuple<int, string, string>>();

        private CompositeDisposable _disposables = new CompositeDisposable();

        /// <summary>
        /// The save observer is only stored and handed out through OnSaveAvatarSetAsObserver;
        /// nothing in this class calls it.
        /// </summary>
        public SlotInputNameModel(int number,string oldName, string newName, IObserver<Tuple<int, string,Texture2D>> onSaveAvatarSetAsObserver)
        {
            _slotNumber = number;
            OldName = oldName;
            NewName = newName;
            _onSaveAvatarSetAsObserver = onSaveAvatarSetAsObserver;
        }

        /// <summary>
        /// 変更前スロットの名前
        /// </summary>
        public string OldName { get; set; }

        /// <summary>
        /// 新しいスロットの名前
        /// </summary>
        public string NewName { get; set; }

        /// <summary>
        /// スロット番号
        /// </summary>
        public int SlotNumber
        {
            get { return _slotNumber; }
        }


        public IObservable<Unit> OnCloseAsObservable
        {
            get { return _onClose; }
        }
        /// <summary>
        /// スロットを決定したタイミングのObserver
        /// </summary>
        public IObservable<Tuple<int, string, string>> OnDecideAsObservable
        {
            get { return _onDecide; }
        }
        public IObserver<Tuple<int, string, Texture2D>> OnSaveAvatarSetAsObserver
        {
            get { return _onSaveAvatarSetAsObserver; }
        }
        /// <summary>
        /// 閉じるボタンを押したときに行う処理
        /// </summary>
        public void Close()
        {
            // Runs before the event is pushed, so anything added to the collection is released
            // before subscribers react to the close.
            _disposables.Clear(); _disposables.Dispose();
            _onClose.OnNext(Unit.Default);
            _onClose.OnCompleted();
        }

        /// <summary>
        /// 決定した時に行う処理
        /// </summary>
        public void Decide()
        {
          
            _disposables.Clear(); _disposables.Dispose();
            _onDecide.OnNext(Tuple.Create(_slotNumber,OldName,NewName));
            _onDecide.OnCompleted();
        }
    }
}
