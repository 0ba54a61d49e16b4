/*
 * Avatar command that ends when its public hook OnMealAnimFinished calls Complete.
 */
namespace Rabbit.MofuGame.Avatar
{
    public class MofuGameAvatarMealCommand : MofuGameAvatarCommand
    {
        public void OnMealAnimFinished()
        {
            Complete();
        }
    }
}
