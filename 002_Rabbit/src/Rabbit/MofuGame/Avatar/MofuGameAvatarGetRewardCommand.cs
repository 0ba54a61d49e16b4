/*
 * Reward command that plays a reward scene chosen by reward type by driving the Animator integers
 * Situation, MotionId and RewardType. SetRewardData must be called before Execute, because Execute
 * reads the data; the viewer chains the two calls. Gift rewards load an item image. Guest rewards
 * first load the guest avatar and set the animator values only once it is ready. Complete resets
 * the values to zero and reports through the command's subject.
 */
namespace Rabbit.MofuGame.Avatar
{
    using UnityEngine;

    using UniRx;

    public class MofuGameAvatarGetRewardCommand : MofuGameAvatarCommand
    {
        [SerializeField] protected GameImageView itemImage;

        [SerializeField] protected MofuGameAvatarView guestAvatar;

        protected MofuGameCareRewardData rewardData;

        /// <summary>
        /// Returns this, so the call can be chained straight into SetCommand.
        /// </summary>
        public MofuGameAvatarGetRewardCommand SetRewardData(MofuGameCareRewardData rewardData)
        {
            this.rewardData = rewardData;
            return this;
        }

        public override IObservable<int> Execute()
        {
            switch (rewardData.RewardType)
            {
                case APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.GIFT_ONLY:
                    itemImage.LoadItemImage(rewardData.ItemId);
                    SetAnimationProperty();
                    break;
                case APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.GUEST_VISIT_ONLY:
                    SetGuestAvatar();
                    break;
                case APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.GUEST_VISIT_AND_GIFT:
                    itemImage.LoadItemImage(rewardData.MofuTreasureItemId);
                    SetGuestAvatar();
                    break;
                case APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.NONE:
                    // NONE completes at once; its value is sent a frame later, after the callers
                    // have subscribed.
                    Complete();
                    return Observable.Return(0).DelayFrame(1);
                // An unknown type sets nothing up and returns the subject, so it ends only when
                // Complete is called from elsewhere, such as an animation event.
                default:
                    break;
            }

            return onExecuteSubject;
        }

        /// <summary>
        /// The guest view gets its id only when it is initialized, so SetAnimationProperty waits
        /// for the load; otherwise the motion lookup would use whatever id the view held before.
        /// </summary>
        void SetGuestAvatar()
        {
            MofuGameAvatarFactory
                .Create(Cache.mst.EventMofuChara[rewardData.MofuCharaId], guestAvatar)
                .First()
                .Subscribe(e =>
                    {
                        SetAnimationProperty();
                    });
        }

        void SetAnimationProperty()
        {
            animator.SetInteger("Situation", defaultSituationId);
            if (rewardData.RewardType == APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.GIFT_ONLY)
            {
                // Gift-only rewards have no guest, so the motion is looked up for the main avatar.
                animator.SetInteger("MotionId", Cache.mst.GetEventMofuMotionBySituation(defaultSituationId, mainAvatar.MofuCharaId).MotionId);
            }
            else
            {
                animator.SetInteger("MotionId", Cache.mst.GetEventMofuMotionBySituation(defaultSituationId, guestAvatar.MofuCharaId).MotionId);
            }
            animator.SetInteger("RewardType", (int)rewardData.RewardType);
        }

        public override void Complete()
        {
            animator.SetInteger("Situation", 0);
            animator.SetInteger("MotionId", 0);
            animator.SetInteger("RewardType", 0);
            rewardData = null;
            onExecuteSubject.OnNext(0);
        }
    }
}
