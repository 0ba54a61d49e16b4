/*
 * Shows a double-tap notice while the hall is in panorama view. Entering panorama starts a blink
 * sequence that fades the label in and out again; leaving panorama kills that sequence with
 * completion.
 */
using DG.Tweening;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class PanoramaNoticePresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel _panoramaNoticeLabel;

        [SerializeField]
        private float _duration;

        [SerializeField]
        private int _waitTime;

        private MenuModel _menuModel;

        private Sequence _blinkSequence;

        public void Init(MenuModel menuModel)
        {
            _menuModel = menuModel;
            _panoramaNoticeLabel.text = MST_MESSAGE.HALL.HALL_TOP_NOTICE_DOUBLE_TAP;

            _menuModel.OnChangePanoramaAsObservable.Subscribe(SetPanorama);
        }

        private void SetPanorama(bool panorama)
        {
            if (panorama)
            {
                AppearLabel();
            }
            else
            {
                // Kill(true) completes the sequence before killing it, so the label is left at the
                // sequence's end state instead of mid-fade.
                _blinkSequence.Kill(true);
            }
        }

        /// <summary>
        /// Wraps a single alpha tween of length _duration from the label's current colour, so it
        /// can be placed on another sequence's timeline.
        /// </summary>
        private Sequence CreateAlphaSequence(float alpha)
        {
            return DOTween.Sequence().Join(DOTween.ToAlpha(
                    () => _panoramaNoticeLabel.color,
                    color => _panoramaNoticeLabel.color = color,
                    alpha,
                    _duration));
        }

        private void DisappearLabel()
        {
            var sequence = CreateAlphaSequence(0f);
            sequence.Play();
        }

        private void AppearLabel()
        {
            // With _waitTime 3 and _duration 0.5, the label waits one second, fades in from 1 to
            // 1.5 s and fades out from 3 to 3.5 s, because Insert uses an absolute position.
            // DisappearLabel then runs one more fade to zero.
            _blinkSequence = DOTween.Sequence().PrependInterval(1).Append(CreateAlphaSequence(1f)).Insert(_waitTime, CreateAlphaSequence(0f))
                .OnComplete(() => DisappearLabel());
            _blinkSequence.Play();
        }
    }
}
