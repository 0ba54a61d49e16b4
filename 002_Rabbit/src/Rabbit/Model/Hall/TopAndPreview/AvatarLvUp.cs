/*
 * Holds an open flag for the level-up display and publishes animation requests. NotifyAnimation
 * splits the from and to levels into digit arrays, wraps them with the profile id in AvatarLvData
 * and emits the result to Animation subscribers.
 */
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class AvatarLvUp : IAvatarLvUp
    {
        private readonly ReactiveProperty<bool> _open = new ReactiveProperty<bool>();
        private readonly Subject<AvatarLvData> _animationSubject= new Subject<AvatarLvData>();

        public AvatarLvUp()
        {
        }

        public IReadOnlyReactiveProperty<bool> Open => _open;
        public IObservable<AvatarLvData> Animation => _animationSubject;

        public void SetOpen(bool open)
        {
            _open.Value = open;
        }

        public void NotifyAnimation(int charaProfileId, int lvFrom, int lvTo)
        {
            var from = CreateNumberArray(lvFrom);
            var to = CreateNumberArray(lvTo);
            var avatarLvData = new AvatarLvData(charaProfileId, from, to);
            _animationSubject.OnNext(avatarLvData);
        }

        /// <summary>
        /// 数字を1桁、2桁の配列に格納する
        /// </summary>
        private int[] CreateNumberArray(int numbers)
        {
            // Values below 10 give one digit, e.g. 7 gives [7]; otherwise tens and units, e.g. 42
            // gives [4, 2] and 123 gives [12, 3].
            if (numbers < 10)
            {
                return new [] { numbers % 10 };
            }

            return new[] { numbers / 10, numbers % 10 };
        }
    }
}
