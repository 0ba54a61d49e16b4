
/*
 * Builds a FriendUseCase from a FriendResponse and the friend's user id.
 */
namespace Rabbit.Hall.Friend
{
    public interface IFriendFactory
    {
        FriendUseCase Create(FriendResponse friendResponse, string friendUserId);
    }
}
