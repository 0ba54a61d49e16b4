/*
 * Top-screen controller that loads the main avatar, runs one avatar command at a time and grows a
 * set of dust objects on a timer. SetCommand cancels the running command and wires the new one to
 * the main avatar and animator. When a command reports completion, its value is forwarded to
 * OnCompleteAsObservable and the default command runs again. Animator events drive either avatar
 * from comma-separated strings. The dust count is restored from the stored limit date, raised by
 * timer ticks and reset by HideDustObject.
 */
namespace Rabbit.MofuGame.Top
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using UnityEngine;
    using UniRx;

    using Rabbit.MofuGame.Avatar;

    public class MofuGameTopAvatarViewer : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private MofuGameAvatarView mainAvatar, guestAvatar;

        [SerializeField] private List<GameObject> dustObjects;

        /// <summary>
        /// Commands picked by the public On handlers; defaultCommand also replaces a null command.
        /// </summary>
        [SerializeField] private MofuGameAvatarCommand defaultCommand, mealCommand, strokeCommand, cleanCommand;

        [SerializeField] private MofuGameAvatarGetRewardCommand getRewardCommand, useItemCommand;

        /// <summary>
        /// Assigning a new subscription here disposes the previous command's subscription.
        /// </summary>
        private SerialDisposable commandDisposable = new SerialDisposable();

        private Subject<Unit> initSubject = new Subject<Unit>();

        private Subject<int> onCommandCompleteSubject = new Subject<int>();

        private Subject<MofuGameAvatarCommand> excuteSubject = new Subject<MofuGameAvatarCommand>();

        private SerialDisposable timerDisosable = new SerialDisposable();

        private MofuGameAvatarCommand currentCommand;

        private int currentDustCount;

        public IObservable<int> OnCompleteAsObservable
        {
            get
            {
                return onCommandCompleteSubject;
            }
        }

        public IObservable<Unit> Initialize()
        {
            // First throws if no character is flagged IsMainAvatar.
            MofuGameAvatarFactory
                .Create(Cache.mst.EventMofuChara.Values.First(e => e.IsMainAvatar), mainAvatar)
                .First()
                .Subscribe(avatar =>
                    {
                        avatar.SafeActive(true);
                        SetCommand(defaultCommand);
                        initSubject.OnNext(Unit.Default);
                    })
                .AddTo(gameObject);
            InitDustObservable();
            return initSubject;
        }

        void InitDustObservable()
        {
            // The shuffled order decides which dust objects appear first, since ShowDustObject
            // activates a prefix of the list.
            dustObjects = dustObjects.Shuffle().ToList();

            int maxInterval = MST_CONFING.MOFU_DUST_STACK_MINUTES;

            var interval = maxInterval;

            var dustTime = Cache.kvsUser.MofuDustReachLimitDate;

            // dustTime is when dust reaches its limit, so this is the time still left.
            TimeSpan leftTime = dustTime - AppDateTime.Now;

            double leftMinute = leftTime.TotalMinutes;

            if (dustTime >= AppDateTime.Now)
            {
                // Time until the next dust step. With a 60-minute step and 150 minutes left, 150 %
                // 60 = 30, so the interval is 30 minutes; a whole step left waits a full step.
                var remainMinute = Mathf.CeilToInt((float)(leftMinute % maxInterval));
                interval = remainMinute == 0 ? maxInterval : Mathf.Min(remainMinute, maxInterval);
                interval = Mathf.Max(interval, 1);
            }

            SetDustObservable(interval, maxInterval);

            AppDebug.Log($"ほこり待ち時間 {interval}分:{maxInterval}分");

            // A MinValue date is replaced through Cache.SetMofuDustDate with the dust count, and
            // no dust is shown.
            if (dustTime == DateTime.MinValue)
            {
                Cache.SetMofuDustDate(dustObjects.Count);
            }
            else
            {
                // One dust object is held back for each step still left, rounded up. With 5
                // objects, a 60-minute step and 150 minutes left, ceil(2.5) = 3, so 2 objects
                // show. Once the date has passed, leftMinute is negative and the count reaches or
                // exceeds the list size, which ShowDustObject clamps.
                var activeDustCount = dustObjects.Count - Mathf.CeilToInt((float)leftMinute / MST_CONFING.MOFU_DUST_STACK_MINUTES);
                if (activeDustCount >= 1)
                {
                    // ShowDustObject adds one, so starting one lower lands on activeDustCount.
                    currentDustCount = activeDustCount - 1;
                    ShowDustObject();
                }

                AppDebug.Log($"ほこりプッシュ時刻: {dustTime}");
                AppDebug.Log($"経過時刻差分: {leftMinute}分");
            }
        }

        public void SetCommand(MofuGameAvatarCommand command)
        {
            if (currentCommand == command)
            {
                return;
            }
            if (currentCommand != null)
            {
                // If a command refuses Cancel, it stays running and the new request is dropped.
                if (!currentCommand.Cancel())
                {
                    return;
                }
            }
            currentCommand = command ?? defaultCommand;

            commandDisposable.Disposable =
                currentCommand
                .SetAvatar(mainAvatar)
                .SetAnimator(animator)
                .Execute()
                .Subscribe(e =>
                    {
                        onCommandCompleteSubject.OnNext(e);
                        // Clearing first lets SetCommand start the default again even when the
                        // finished command was the default itself, and skips cancelling a command
                        // that has already ended.
                        currentCommand = null;
                        SetCommand(defaultCommand);
                    });

            excuteSubject.OnNext(currentCommand);
        }

        public void OnSetMotionAsAnimEvent(AnimationEvent animationEvent)
        {
            // Format is fileName,effectId,loop,avatar, and only the name is required. For example,
            // idle,3,1,1 plays idle looping with effect 3 on the guest. Missing fields mean no
            // effect, no loop and the main avatar; a non-numeric field makes int.Parse throw.
            var values = animationEvent.stringParameter.Split(',');
            var fileName = values[0];
            var effectId = values.Length <= 1 ? 0 : int.Parse(values[1]);
            var isLoop = values.Length > 2 && int.Parse(values[2]) == 1;
            var avatarIndex = values.Length <= 3 ? 0 : int.Parse(values[3]);
            var avatar = avatarIndex == 0 ? mainAvatar : guestAvatar;
            avatar.SetAvatarMotion(fileName, effectId, isLoop);
        }

        public void OnSetDirectionAsAnimEvent(AnimationEvent animationEvent)
        {
            var values = animationEvent.stringParameter.Split(',');
            var flip = int.Parse(values[0]) == 1;
            var avatarIndex = values.Length <= 1 ? 0 : int.Parse(values[1]);
            var avatar = avatarIndex == 0 ? mainAvatar : guestAvatar;
            avatar.FlipX = flip;
        }

        public void OnCompleteAsAnimEvent()
        {
            currentCommand.Complete();
        }

        public void OnRanodomAnimationAsAnimEvent(AnimationEvent animationEvent)
        {
            // Format is situation,loop,avatar. A loop value of 1 loops, and a missing avatar index
            // means the main avatar.
            var values = animationEvent.stringParameter.Split(',');
            var situation = int.Parse(values[0]);
            bool isLoop = values.Length > 1 && int.Parse(values[1]) == 1;
            var avatarIndex = values.Length <= 2 ? 0 : int.Parse(values[2]);
            var avatar = avatarIndex == 0 ? mainAvatar : guestAvatar;
            avatar.SetRandomMotionBySituation(situation, isLoop);
        }

        public void OnMeal()
        {
            SetCommand(mealCommand);
        }

        public void OnStroke()
        {
            SetCommand(strokeCommand);
        }

        public void OnClean()
        {
            SetCommand(cleanCommand);
        }

        public void OnUseItem(MofuGameCareRewardData rewardData)
        {
            SetCommand(useItemCommand.SetRewardData(rewardData));
        }

        public void OnGetReward(MofuGameCareRewardData rewardData)
        {
            SetCommand(getRewardCommand.SetRewardData(rewardData));
        }

        public void ShowDustObject()
        {
            // Clamped so that timer ticks past the last object keep every object shown without
            // reading past the list.
            currentDustCount = Mathf.Min(currentDustCount + 1, dustObjects.Count);
            dustObjects.Take(currentDustCount).Foreach(e => e.SafeActive(true));
        }

        public void HideDustObject()
        {
            dustObjects.ForEach(e => e.SafeActive(false));
            currentDustCount = 0;

            // Reshuffling gives the next round a new appearance order; then the stored date is
            // reset and the timer restarts with full steps.
            dustObjects = dustObjects.Shuffle().ToList();
            Cache.SetMofuDustDate(dustObjects.Count);

            float maxMinute = MST_CONFING.MOFU_DUST_STACK_MINUTES;
            SetDustObservable(maxMinute, maxMinute);
        }

        void SetDustObservable(float firstWaitTime, float defaultWaitTime)
        {
            // The first tick comes after firstWaitTime minutes and then every defaultWaitTime
            // minutes; replacing the SerialDisposable's content stops the old timer.
            timerDisosable.Disposable = Observable.Timer(TimeSpan.FromMinutes(firstWaitTime), TimeSpan.FromMinutes(defaultWaitTime))
                .Subscribe(_ =>
                    {
                        ShowDustObject();
                    })
                .AddTo(gameObject);
        }
    }
}
