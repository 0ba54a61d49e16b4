/*
 * Holds the position of a placed avatar item without motion, as a read-only observable set once at
 * construction; AvatarItemFactory builds it when MotionFlg is false.
 */
using UniRx;

namespace Rabbit.Model.Hall.Ornament
{
    public class AvatarItemModel : IAvatarItemModel
    {
        private readonly ReactiveProperty<AvatarPosition> _avatarData;
        public IReadOnlyReactiveProperty<AvatarPosition> AvatarData { get { return _avatarData; } }

        public AvatarItemModel(AvatarPosition avatarData)
        {
            _avatarData = new ReactiveProperty<AvatarPosition>(avatarData);
        }
    }
}
