/*
 * Reward command extended to pair the guest's motion for a situation with the main avatar's motion
 * that has the same MotionId.
 */
namespace Rabbit.MofuGame.Avatar
{
    using System.Linq;

    public class MofuGameAvatarUseItemCommand : MofuGameAvatarGetRewardCommand
    {
        public void SetSpecialMotionWithGuest(int situation)
        {
            var guestMotion = Cache.mst.GetEventMofuMotionBySituation(situation, guestAvatar.MofuCharaId);
            var mainMotion = Cache.mst.EventMofuMotion.Values
                .Where(e => e.MofuCharaId == mainAvatar.MofuCharaId)
                .Where(e => e.MotionId == guestMotion.MotionId)
                .FirstOrDefault();
            // A null from FirstOrDefault is ignored by SetAvatarMotion, so the main avatar keeps
            // its current motion.
            mainAvatar.SetAvatarMotion(mainMotion);
            guestAvatar.SetAvatarMotion(guestMotion);
        }
    }
}
