/*
 * Draws the reward gauge and coin label. FillGauge tweens the fill toward points / threshold and
 * signals completion through OnGaugeComplete. The presenter forwards that signal to the model's
 * threshold check.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Rabbit.MofuGame.Top.View
{
    /// <summary>
    /// 報酬View
    /// </summary>
    public class MofuGameRewardView : MonoBehaviour
    {
        [SerializeField] private UISprite gaugeSprite;
        [SerializeField] private UILabel coinLabel;
        [SerializeField] private float fillDuration;
        private Sequence fillSequence;

        private readonly Subject<Unit> onGaugeCompleteSubject = new Subject<Unit>();
        
        public IObservable<Unit> OnGaugeComplete => onGaugeCompleteSubject;
        public float CurrentGaugeFill
        {
            get => gaugeSprite.fillAmount;
            set => gaugeSprite.fillAmount = value;
        }

        public void Initialize(int range, int targetPoint, int currentCoin)
        {
            if (range > 0)
            {
                // Fill is the ratio of points to threshold, e.g. threshold 200 and 50 points give
                // 0.25; with no threshold the gauge is shown full.
                var unit = 1 / (float) range;
                CurrentGaugeFill = unit * targetPoint;
            }
            else
            {
                CurrentGaugeFill = 1;
            }
            
            UpdateCoinView(currentCoin);            
        }

        public void UpdateCoinView(int coinValue)
        {
            // D4 pads to four digits, so 7 coins read ×0007.
            coinLabel.SetLabel($"×{coinValue:D4}");
        }

        public void FillGauge(int range, int targetPoint)
        {
            // With no threshold the gauge is shown full and completion is signalled immediately,
            // with no tween.
            if (range <= 0)
            {
                CurrentGaugeFill = 1;
                onGaugeCompleteSubject.OnNext(Unit.Default);
                return;
            }
            
            var unit = 1 / (float) range;
            var targetFill = unit * targetPoint;
            // Duration scales with the distance to travel: from 0.25 to 1 with fillDuration 2
            // gives 1.5 seconds.
            var duration = (targetFill - CurrentGaugeFill) * fillDuration;

            // Kills any running fill so only one tween drives the gauge and its completion.
            fillSequence?.Kill();
            var sequence = fillSequence = DOTween.Sequence();
            var sePlayed = false;

            sequence.Append(
                    DOTween.To(() => CurrentGaugeFill, a => { CurrentGaugeFill = a; }, targetFill, duration)
                        .SetEase(Ease.Linear))
                .OnUpdate(() =>
                {
                    // The sound plays at most once per fill, and only when the fill is headed to
                    // full and passes 0.95.
                    if (targetFill >= 1f && CurrentGaugeFill >= 0.95f && !sePlayed)
                    {
                        sePlayed = true;
                        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.EVENT_BINGO_PANEL_OPEN);
                    }
                })
                .OnComplete(() => { onGaugeCompleteSubject.OnNext(Unit.Default); });
            sequence.Play();
        }
    }
}
