/*
 * Wraps the position of an avatar item that has motion and pairs it with a play flag the view can
 * observe; the position is set once at construction, and the flag starts false.
 */
using UniRx;

namespace Rabbit.Model.Hall.Ornament
{
    public class AnimationAvatarItemModel : IAvatarItemModel
    {
        private readonly ReactiveProperty<AvatarPosition> _avatarData;
        private ReactiveProperty<bool> _isActiveMotion;

        public IReadOnlyReactiveProperty<AvatarPosition> AvatarData { get { return _avatarData; } }
        public IReadOnlyReactiveProperty<bool> IsActiveMotion { get { return _isActiveMotion; } }

        public AnimationAvatarItemModel(AvatarPosition avatarData)
        {
            _avatarData = new ReactiveProperty<AvatarPosition>(avatarData);
            _isActiveMotion = new ReactiveProperty<bool>(false);
        }

        /// <summary>
        /// Sets the play flag outright; setting the value it already has raises no notification.
        /// </summary>
        public void ChangePlayintAnimation(bool isPlay)
        {
            _isActiveMotion.Value = isPlay;
        }

        /// <summary>
        /// Toggles the flag, e.g. false becomes true on the first call and false again on the next.
        /// </summary>
        public void SwitchPlayintAnimation()
        {
            _isActiveMotion.Value = !_isActiveMotion.Value;
        }
    }
}
