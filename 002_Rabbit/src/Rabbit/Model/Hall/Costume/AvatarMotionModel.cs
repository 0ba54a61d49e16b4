/*
 * Holds one avatar motion's id, unlock state, unlock level and texture. Play announces the motion
 * through two subjects: first the motion id on OnMotion, then a DONE sound-effect id on Se.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.Costume
{
    public class AvatarMotionModel : IAvatarMotionModel
    {
        private readonly int _motionId;
        private readonly bool _unlock;
        private readonly int _unlockLv;
        private readonly Texture2D _motionTexture;
        private readonly Subject<APP_DEFINE.SE_ID> _se = new Subject<APP_DEFINE.SE_ID>();
        private readonly Subject<int> _motionSubject = new Subject<int>();

        public AvatarMotionModel(int motionId, bool unlock, int unlockLv, Texture2D motionTexture)
        {
            _motionId = motionId;
            _unlock = unlock;
            _unlockLv = unlockLv;
            _motionTexture = motionTexture;
        }

        public int MotionId
        {
            get { return _motionId; }
        }

        public bool Unlock
        {
            get { return _unlock; }
        }

        public int UnlockLv
        {
            get { return _unlockLv; }
        }

        public Texture2D MotionTexture
        {
            get { return _motionTexture; }
        }

        public IObservable<int> OnMotion
        {
            get { return _motionSubject; }
        }

        public IObservable<APP_DEFINE.SE_ID> Se
        {
            get { return _se; }
        }

        public void Play()
        {
            // The motion id goes out before the sound id, so OnMotion subscribers react first.
            // Subjects keep no value, so anyone who subscribes after Play misses both.
            _motionSubject.OnNext(_motionId);
            _se.OnNext(APP_DEFINE.SE_ID.DONE);
        }
    }
}
