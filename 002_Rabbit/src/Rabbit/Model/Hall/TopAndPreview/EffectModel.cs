/*
 * Extends NormalAvatarModel with signals for an effect. PlayOneShot sets Animating and notifies
 * OneShot, EndEffect clears it and notifies OnStop, and Clear notifies OnClear without touching
 * Animating. Mode is a plain stored value, Active is a writable flag that starts true, and Empty
 * reports whether the inherited _avatars collection has no entries.
 */
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class EffectModel : NormalAvatarModel
    {
        private MODE _mode;
        private readonly ReactiveProperty<bool> _active = new ReactiveProperty<bool>(true);
        private readonly Subject<Unit> _oneShot = new Subject<Unit>();
        private readonly Subject<Unit> _onStop = new Subject<Unit>();
        private readonly Subject<Unit> _clearSubject = new Subject<Unit>();

        public EffectModel()
        {
        }

        public bool Animating { get; private set; }
               
        public MODE Mode => _mode;
        public IReactiveProperty<bool> Active => _active;

        public IObservable<Unit> OneShot => _oneShot;
        public IObservable<Unit> OnStop => _onStop;
        public IObservable<Unit> OnClear => _clearSubject;

        public bool Empty()
        {
            return _avatars.Count == 0;
        }

        public void PlayOneShot()
        {
            Animating = true;
            _oneShot.OnNext(Unit.Default);
        }

        public void EndEffect()
        {
            Animating = false;
            _onStop.OnNext(Unit.Default);
        }
        public void Clear()
        {
            _clearSubject.OnNext(Unit.Default);
        }
        
        public void SetMode(MODE mode)
        {
            _mode = mode;
        }
    }
}
