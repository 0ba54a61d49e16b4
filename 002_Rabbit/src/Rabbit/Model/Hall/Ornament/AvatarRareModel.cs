/*
 * Declares an empty model class that only implements IAvatarRareModel.
 */
namespace Rabbit.Model.Hall.Ornament
{
    public class AvatarRareModel : IAvatarRareModel
    {

    }
}
