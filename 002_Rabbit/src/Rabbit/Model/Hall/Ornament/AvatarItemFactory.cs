/*
 * Picks the model for a placed avatar item: positions flagged with motion get an
 * AnimationAvatarItemModel with a play flag, and all others get a plain AvatarItemModel.
 */
namespace Rabbit.Model.Hall.Ornament
{
    public class AvatarItemFactory
    {
        public IAvatarItemModel Create(AvatarPosition avatarData)
        {
            if (avatarData.MotionFlg)
            {
                var model = new AnimationAvatarItemModel(avatarData);
                return model;
            }
            else
            {
                var model = new AvatarItemModel(avatarData);
                return model;
            }
        }
    }
}
