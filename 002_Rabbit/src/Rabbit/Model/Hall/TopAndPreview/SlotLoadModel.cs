/*
 * Backs a slot-load dialog: it keeps a slot number as a reactive property and builds a thumbnail
 * stream for that slot on demand. On Load it forwards the slot number to the observer given at
 * construction. Close emits on the close subject without completing it, so it can fire more than
 * once.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public  class SlotLoadModel
    {
        private readonly ReactiveProperty<int> _slotNumber;

        private readonly IObserver<int> _onLoadAvatarSetAsObserver;

        private readonly Subject<Unit> _onClose = new Subject<Unit>();

        private readonly Subject<Unit> _onAllClose = new Subject<Unit>();

        public SlotLoadModel(int slotNumber, IObserver<int> onLoadAvatarSetAsObserver)
        {
            _slotNumber = new ReactiveProperty<int>(slotNumber);
            _onLoadAvatarSetAsObserver = onLoadAvatarSetAsObserver;
        }

        public IReadOnlyReactiveProperty<int> SlotNumber 
        {
            get { return _slotNumber; }
        }

        /// <summary>
        /// Each read returns a new cold observable. The texture coroutine starts only on
        /// subscription and reads the slot number then, so every subscriber triggers its own load.
        /// </summary>
        public IObservable<Texture2D> Thumbnail
        {
            get
            {
                return LoadThumbnail();
            }
            
        }

        public IObservable<Unit> OnCloseAsObservable 
        {
            get { return _onClose; }
        }

        public IObservable<Unit> OnAllCloseAsObservable 
        {
            get { return _onAllClose; }
        }
        private IObservable<Texture2D> LoadThumbnail()
        {
            return Observable.FromCoroutine<Texture2D>(
                (observer, cancellationToken) =>
                    SlotLoader.LoadTextureCoroutine(observer, cancellationToken, _slotNumber.Value));
        }

        /// <summary>
        /// ロードを決定したときに行う処理
        /// </summary>
        public void Load()
        {
            _onLoadAvatarSetAsObserver.OnNext(_slotNumber.Value);
        }

        /// <summary>
        /// 閉じるボタンを押したときに行われる処理
        /// </summary>
        public void Close()
        {
            _onClose.OnNext(Unit.Default);
        }
    }
}
