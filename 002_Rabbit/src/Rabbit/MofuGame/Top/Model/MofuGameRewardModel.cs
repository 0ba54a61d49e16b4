/*
 * Holds the care-reward gauge state: points earned toward the next reward, the server-given
 * threshold, and the coin count read from the user cache. Points go in through AddRewardPoint, and
 * ExecCheckPoint runs when the gauge animation ends. At or past the threshold it calls the care
 * API. Otherwise it saves the points and emits null. The API callback stores the overflow and the
 * new threshold, then emits the reward data. ResetRewardData reloads the saved points, which
 * restarts the gauge from the carried-over value.
 */
using System;
using UniRx;

namespace Rabbit.MofuGame.Top.Model
{
    public class MofuGameRewardModel
    {
        /// <summary>
        /// Setting this value pushes a gauge refill through the presenter's subscription.
        /// </summary>
        private readonly ReactiveProperty<int> currentRewardPoint = new ReactiveProperty<int>();
        /// <summary>
        /// Emits null when no reward was earned, or the parsed reward after the API call;
        /// subscribers tell the two apart by null.
        /// </summary>
        private readonly Subject<MofuGameCareRewardData> onGetRewardSubject = new Subject<MofuGameCareRewardData>();
        
        public int NextRewardPoint { get; private set; }
        public IReadOnlyReactiveProperty<int> CurrentRewardPoint => currentRewardPoint;
        public IObservable<MofuGameCareRewardData> OnGetRewardAsObservable => onGetRewardSubject;

        public int CurrentCoin
        {
            get => Cache.user.EventMofuStatus.Coin;
            set => Cache.user.EventMofuStatus.Coin = value;
        }

        public void Initialize(int nextPoint)
        {
            NextRewardPoint = nextPoint;
            currentRewardPoint.Value = Cache.kvsUser.MofuRewardPoint;            
        }

        public void AddRewardPoint(int point)
        {
            // A threshold of zero or less means no further reward, so points stop accumulating.
            if (NextRewardPoint <= 0)
            {
                return;
            }
            
            currentRewardPoint.Value += point;
        }

        public void ExecCheckPoint()
        {
            if (NextRewardPoint > 0 && currentRewardPoint.Value >= NextRewardPoint)
            {
                var api = new ApiAccess("event/minigame/mofu/care", null, OnApiSuccessCallBack);
                AppMgrs.access.AccessSet(api);
            }
            else
            {
                // Below the threshold the points are only saved locally; the null emission lets
                // listeners end the effect phase.
                Cache.kvsUser.MofuRewardPoint = currentRewardPoint.Value;
                onGetRewardSubject.OnNext(null);                
            }
        }

        private void OnApiSuccessCallBack(ServerAccess access, AppData appData)
        {
            var actionData = appData["action"];

            if (actionData.ContainsKey("next_mofu_pt"))
            {
                // Carries the overflow into the next cycle, e.g. threshold 100 and current 130
                // save 30; the live value is not changed here, so ResetRewardData must run to pick
                // it up.
                Cache.kvsUser.MofuRewardPoint = currentRewardPoint.Value - NextRewardPoint;
                NextRewardPoint = actionData["next_mofu_pt"];
            }

            if (actionData.ContainsKey("user_mofu_status"))
            {
                Cache.user.SetUserEventMofuStatus(actionData["user_mofu_status"]);
            }
            
            onGetRewardSubject.OnNext(new MofuGameCareRewardData(actionData));
        }

        public void ResetRewardData()
        {
            // Restores the saved points, the carried-over amount after a reward, and so drives a
            // new gauge fill.
            currentRewardPoint.Value = Cache.kvsUser.MofuRewardPoint;
        }

    }
}
