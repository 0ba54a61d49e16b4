/*
 * Connects the reward model to its view. Initialize builds a fresh model. The view follows the
 * coin count and the point value, and the model checks the threshold each time the gauge animation
 * ends. The top panel feeds points in through UpdatePoint and restarts the cycle with ResetPoint.
 */
using Rabbit.MofuGame.Top.Model;
using Rabbit.MofuGame.Top.View;
using System;
using UnityEngine;
using UniRx;

namespace Rabbit.MofuGame.Top.Presenter
{
    /// <summary>
    /// 報酬Presentear
    /// </summary>
    public class MofuGameRewardPresenter : MonoBehaviour
    {
        public MofuGameRewardModel model;
        [SerializeField] private MofuGameRewardView view;
        private readonly CompositeDisposable disposables = new CompositeDisposable();

        public IObservable<MofuGameCareRewardData> OnGetRewardAsObservable => model.OnGetRewardAsObservable;


        public void Initialize(int initialNextRewardPoint)
        {
            // Drops subscriptions from an earlier call so a repeated Initialize does not double
            // them.
            disposables.Clear();
            model = new MofuGameRewardModel();
            // Clamp with the value as its own upper bound only lifts negatives: -5 becomes 0,
            // while 120 stays 120.
            model.Initialize(Mathf.Clamp(initialNextRewardPoint, 0, initialNextRewardPoint));

            view.Initialize(model.NextRewardPoint, model.CurrentRewardPoint.Value, model.CurrentCoin);

            // The coin lives in the user cache rather than a reactive property, so it is polled
            // each frame.
            model.ObserveEveryValueChanged(e => e.CurrentCoin)
            .Subscribe(view.UpdateCoinView)
            .AddTo(disposables).AddTo(gameObject);
            
            // Subscribing replays the current value, so FillGauge runs once at setup as well as on
            // each change.
            model.CurrentRewardPoint
            .Subscribe(value =>
            {
                view.FillGauge(model.NextRewardPoint, model.CurrentRewardPoint.Value);
            }).AddTo(disposables).AddTo(gameObject);

            view.OnGaugeComplete
            .Subscribe(_ =>
            {
               model.ExecCheckPoint();
            }).AddTo(disposables).AddTo(gameObject);
        }

        public void UpdatePoint(int point)
        {
            model.AddRewardPoint(point);
        }

        public void ResetPoint()
        {
            // The fill is zeroed before the model reload, so the carried-over points animate
            // upward from an empty gauge.
            view.CurrentGaugeFill = 0;
            model.ResetRewardData();
        }
    }
}
