/*
 * Drives an idol's display through reactive outputs: the skeleton asset with its item id and
 * silhouette flag, the motion file name with a flag, effect ids, sound-effect ids and wear events.
 * The motion setters choose a row from the motion master cache, at random for the random, jump and
 * standby cases and by id for unlock. Rows with a non-zero effect resource go through SetEffect,
 * which emits the motion first and then the effect id. Motions are pushed with
 * SetValueAndForceNotify, so repeating the same motion still notifies subscribers.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
    public class IdolModel : IIdolModel
    {
        /// <summary>
        /// Copied from the last SetSkeletonDataAsset call. Only SetRandomMotion reads it, and uses
        /// it to skip effects while the idol shows as a silhouette.
        /// </summary>
        private bool _silhouette;

        private readonly ReactiveProperty<Tuple<int, Rabbit.Hall.SpineResource, bool>> _skeletonDataAssset = new ReactiveProperty<Tuple<int, Rabbit.Hall.SpineResource, bool>>();

        public IReadOnlyReactiveProperty<Tuple<int, Rabbit.Hall.SpineResource, bool>> SkeletonDataAsset
        {
            get { return _skeletonDataAssset; }
        }

        private readonly ReactiveProperty<Tuple<string, bool>> _motion = new ReactiveProperty<Tuple<string, bool>>();

        public IReadOnlyReactiveProperty<Tuple<string, bool>> Motion
        {
            get { return _motion; }
        }

        private readonly Subject<int> _effect = new Subject<int>();

        public IObservable<int> Effect
        {
            get { return _effect; }
        }

        private readonly Subject<APP_DEFINE.SE_ID> _se = new Subject<APP_DEFINE.SE_ID>();

        public IObservable<APP_DEFINE.SE_ID> Se
        {
            get { return _se; }
        }

        private readonly Subject<Unit> _wear = new Subject<Unit>();

        public IObservable<Unit> OnWear
        {
            get { return _wear; }
        }

        public void SetSkeletonDataAsset(int avatarItemId, Rabbit.Hall.SpineResource spineResource, bool silhouette)
        {
            _silhouette = silhouette;
            _skeletonDataAssset.Value = Tuple.Create(avatarItemId, spineResource, silhouette);
        }

        public void SetRandomMotion()
        {
            _se.OnNext(APP_DEFINE.SE_ID.DONE);

            // Rows whose situation is in this list are never picked as random motions.
            var excludedSituations = new List<int>
            {
                5,
                13,
                14,
                15
            };

            var mstAvatarMotion =
                Cache.mst.AvatarMotion.Where(e => !excludedSituations.Contains(e.Value.Situation)).Random().Value;

            // A row with an effect goes through SetEffect only when the idol is not a silhouette.
            // A silhouette gets the same motion file without the effect.
            if (mstAvatarMotion.EffectResourceId != 0 && !_silhouette)
            {
                SetEffect(mstAvatarMotion);
                return;
            }

            // The flag is false here and in SetEffect; only SetUnlockMotion sends true, and only
            // for rows without an effect.
            _motion.SetValueAndForceNotify(Tuple.Create(mstAvatarMotion.FileName, false));
        }

        public void SetJumpMotion()
        {
            // Chooses among rows with motion category 1 and situation 5; situation 5 is one the
            // random motion excludes.
            var mstAvatarMotion = Cache.mst.AvatarMotion.Where(e => e.Value.MotionCategory == 1)
                .Where(e => e.Value.Situation == 5).Random().Value;

            if (mstAvatarMotion.EffectResourceId != 0)
            {
                SetEffect(mstAvatarMotion);
                return;
            }

            _motion.SetValueAndForceNotify(Tuple.Create(mstAvatarMotion.FileName, false));
        }

        public void SetStandbyMotion()
        {
            var mstAvatarMotion = Cache.mst.AvatarMotion
                .Where(e => e.Value.Situation == 3).Random().Value;

            if (mstAvatarMotion.EffectResourceId != 0)
            {
                SetEffect(mstAvatarMotion);
                return;
            }

            _motion.SetValueAndForceNotify(Tuple.Create(mstAvatarMotion.FileName, false));
        }

        public void SetUnlockMotion(int motionId)
        {
            _se.OnNext(APP_DEFINE.SE_ID.DONE);
            
            // Single throws unless exactly one master row has this motion id.
            var mstAvatarMotion = Cache.mst.AvatarMotion.Single(e => e.Value.MotionID == motionId).Value;

            // A row with an effect goes through SetEffect, which sends the motion with false
            // instead of the true used below.
            if (mstAvatarMotion.EffectResourceId != 0)
            {
                SetEffect(mstAvatarMotion);
                return;
            }

            _motion.SetValueAndForceNotify(Tuple.Create(mstAvatarMotion.FileName, true));
        }

        private void SetEffect(MstAvatarMotion mstAvatarMotion)
        {
            // The motion is forced out before the effect id, so subscribers see the new motion
            // first.
            _motion.SetValueAndForceNotify(Tuple.Create(mstAvatarMotion.FileName, false));
            _effect.OnNext(mstAvatarMotion.EffectResourceId);
        }

        public void Wear()
        {
            // The sound id is emitted before the wear event.
            _se.OnNext(APP_DEFINE.SE_ID.DONE);
            _wear.OnNext(Unit.Default);
        }
    }
}
