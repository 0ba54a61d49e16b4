/*
 * Base command for a mofu-game avatar animation. SetAvatar and SetAnimator must be called before
 * Execute. Execute sets the animator's Situation and MotionId from the default situation and the
 * main avatar's character, then returns a subject. Complete resets both parameters to 0 and pushes
 * the care points earned through that subject. Cancel refuses in this base class.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.MofuGame.Avatar
{
    /// <summary>
    /// アバターに対して行うコマンドのMonoBehavior.
    /// </summary>
    public class MofuGameAvatarCommand : MonoBehaviour
    {
        /// <summary>
        /// デフォルトのアバターの状態.
        /// </summary>
        [SerializeField]
        protected int defaultSituationId;

        /// <summary>
        /// 実行中にケアポイントが得られるかどうか.
        /// </summary>
        [SerializeField]
        private bool canGetCarePoint;

        /// <summary>
        /// アニメーター.
        /// </summary>
        protected Animator animator;

        /// <summary>
        /// メインのアバター.
        /// </summary>
        protected MofuGameAvatarView mainAvatar;

        /// <summary>
        /// Subject.
        /// </summary>
        protected Subject<int> onExecuteSubject = new Subject<int>();

        /// <summary>
        /// アバターをセットする.
        /// </summary>
        public virtual MofuGameAvatarCommand SetAvatar(params MofuGameAvatarView[] avatars)
        {
            // Only the first avatar is kept as the main one. An empty call throws
            // IndexOutOfRangeException.
            this.mainAvatar = avatars[0];
            return this;
        }

        /// <summary>
        /// アニメーターをセットする.
        /// </summary>
        public virtual MofuGameAvatarCommand SetAnimator(Animator animator)
        {
            this.animator = animator;
            return this;
        }

        /// <summary>
        /// 実行.
        /// </summary>
        /// <returns>The execute.</returns>
        public virtual IObservable<int> Execute()
        {
            animator.SetInteger("Situation", defaultSituationId);
            // The motion is looked up from master data by situation and the main avatar's
            // character id, so mainAvatar must already be set.
            animator.SetInteger("MotionId", Cache.mst.GetEventMofuMotionBySituation(defaultSituationId, mainAvatar.MofuCharaId).MotionId);

            // Returns the same subject every time. Values arrive only when Complete is called.
            return onExecuteSubject;
        }

        /// <summary>
        /// キャンセル.
        /// </summary>
        /// <returns>The cancel.</returns>
        public virtual bool Cancel()
        {
            // The base command cannot be cancelled.
            return false;
        }

        /// <summary>
        /// 完了.
        /// </summary>
        public virtual void Complete()
        {
            // Setting both to 0 returns the animator to its neutral state.
            animator.SetInteger("Situation", 0);
            animator.SetInteger("MotionId", 0);

            // Pushes the configured care rise points when this command grants them, otherwise 0.
            onExecuteSubject.OnNext(canGetCarePoint ? MST_CONFING.MOFU_EVENT_CARE_RISE_PT : 0);
        }
    }
}
