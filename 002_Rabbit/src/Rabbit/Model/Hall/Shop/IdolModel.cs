/*
 * Chooses random motions for the shop idol preview. After Init, each signal on the run-animation
 * stream picks one of six named motions from master data and emits it on OnMotionChanged. The
 * spine resource is exposed read-only. UnSubscribe drops the subscription but still allows Init
 * again; OnDestroy ends it for good.
 */
namespace Rabbit.Model.Hall.Shop
{
    using System.Collections.Generic;
    using System.Linq;
    using UniRx;
    using Rabbit.Hall;

    public class IdolModel
    {
        /// <summary>
        /// Deferred LINQ query, so the master motion table is filtered again on every RunAnimation
        /// call rather than once in the constructor.
        /// </summary>
        private readonly IEnumerable<MstAvatarMotion> _motions;
        private readonly ReactiveProperty<SpineResource> _spineSource;
        private readonly IObservable<Unit> _onRunAnimation;

        private readonly Subject<MstAvatarMotion> _onMotionChanged = new Subject<MstAvatarMotion>();
        private readonly CompositeDisposable _dispoable = new CompositeDisposable();

        public IdolModel(SpineResource spineSource, IObservable<Unit> onRunAnimaion, IObservable<Unit> onStandbyAnimation)
        {
            _spineSource = new ReactiveProperty<SpineResource>(spineSource);
            _onRunAnimation = onRunAnimaion;

            //選択したときに再生されるモーション
            _motions = Cache.mst.AvatarMotion.Select(e => e.Value).Where(e =>
            {
                return e.FileName == "N04" ||
                e.FileName == "N07" ||
                e.FileName == "N08" ||
                e.FileName == "N09" ||
                e.FileName == "N13" ||
                e.FileName == "N14";
            });
        }

        public IReadOnlyReactiveProperty<SpineResource> SpineSource
        {
            get
            {
                return _spineSource;
            }
        }

        public IObservable<MstAvatarMotion> OnMotionChanged
        {
            get
            {
                return _onMotionChanged;
            }
        }

        /// <summary>
        /// Subscribes the run-animation stream so that each signal emits a new random motion;
        /// calling it twice without UnSubscribe makes two motions emit per signal.
        /// </summary>
        public void Init()
        {
            //アニメーション終了
            _onRunAnimation.Subscribe(_ =>
            {
                RunAnimation();

            }).AddTo(_dispoable);
        }

        /// <summary>
        /// Can also be called directly; Subject.OnNext delivers the motion to subscribers
        /// synchronously.
        /// </summary>
        public void RunAnimation()
        {
            _onMotionChanged.OnNext(_motions.Random());
        }

        public void UnSubscribe()
        {
            // Clear disposes the current subscriptions but keeps the container usable, so Init can
            // subscribe again.
            _dispoable.Clear();
        }

        public void OnDestroy()
        {
            // After Dispose, anything added later is disposed immediately, so Init no longer has
            // any effect.
            _dispoable.Dispose();
        }
    }
}
