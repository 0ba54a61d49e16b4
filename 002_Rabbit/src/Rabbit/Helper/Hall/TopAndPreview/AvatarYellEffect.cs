/*
 * Drives the avatar's cheer effect. Init loads a character-specific image, SetExpMaxAnimation
 * toggles a looping max effect through the animator and particles, and the numeric methods show
 * one-shot "+points" or "Lv." pop-ups. SetSortingOrder stacks every renderer around one base
 * order. PlayYellAnimation and the numeric animations set Animating, and a UniRx timer clears it
 * after the matching serialized duration, so callers can poll it to wait; level-ups also run a
 * DOTween fade-and-spin on the back image.
 */
using System;
using UnityEngine;
using System.Linq;
using DG.Tweening;
using UniRx;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// アバターエフェクトの声援演出です
    /// </summary>
    public class AvatarYellEffect : MonoBehaviour
    {
        /// <summary> 声援画像 </summary>
        [SerializeField]
        private SpriteRenderer _yell;
        /// <summary> パーティクル </summary>
        [SerializeField]
        private ParticleSystem[] _particles;
        /// <summary> 背後の枠 </summary>
        [SerializeField]
        private SpriteRenderer _frame;
        /// <summary> 背後の演出画像 </summary>
        [SerializeField]
        private SpriteRenderer _back;
        /// <summary> 数値ラベル </summary>
        [SerializeField]
        private UILabel _label;
        /// <summary> 上矢印 </summary>
        [SerializeField]
        private SpriteRenderer _arrowUp;
        /// <summary> 声援のフレーム </summary>
        [SerializeField]
        private Sprite _yellFrame;
        /// <summary> レベルアップ時のフレーム </summary>
        [SerializeField]
        private Sprite _lvUpFrame;
        /// <summary> 声援アニメーター </summary>
        [SerializeField]
        private Animator _yellAnimator;
        /// <summary> 数値アニメーター </summary>
        [SerializeField]
        private Animator _numericAnimator;
        /// <summary> 数値を表示するパネル </summary>
        [SerializeField]
        private UIPanel _numericAnimatorUiPanel;

        /// <summary> 数値演出アニメーションの時間(秒) </summary>
        [SerializeField]
        private float _numericAnimationDuration = 1.8f;
        /// <summary> 声援演出アニメーションの時間(秒) </summary>
        [SerializeField]
        private float _yellAnimationDuration = 1.2f;

        /// <summary> アニメーション中フラグ </summary>
        public bool Animating { get; private set; }
        /// <summary>
        /// 声援のアニメーションの時間を返します
        /// </summary>
        public float GetYellAnimationDuration()
        {
            return _yellAnimationDuration;
        }
        /// <summary>
        /// 声援演出を初期化します
        /// </summary>
        public void Init(int charaProfileId)
        {
            // The name pattern is chosen by image type and filled with charaProfileId; the
            // callback wraps the whole loaded texture in a centre-pivoted sprite at one pixel per
            // unit, replacing _yell's current sprite.
            string name = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_YELL], charaProfileId);
            Action<ImageAccess, Texture2D> completion = (ImageAccess _, Texture2D texture) =>
            {
                _yell.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1f);
            };
            var access = new ImageAccess(name, completion, null);
            AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
        }
        /// <summary>
        /// 声援演出の表示順を調整します
        /// </summary>
        public void SetSortingOrder(int sortingOrder)
        {
            _yell.sortingOrder = sortingOrder;
            _frame.sortingOrder = sortingOrder;
            _numericAnimatorUiPanel.sortingOrder = sortingOrder + 1;
            // The lambda lowers the captured sortingOrder by one on each call: with a base of 10
            // and three particles they get 9, 8 and 7, and _back then takes 7. Yell and frame stay
            // at 10 and the number panel is 11; with no particles _back gets 10.
            _particles.Foreach(e => e.GetComponent<Renderer>().sortingOrder = sortingOrder -= 1);
            _back.sortingOrder = sortingOrder;
        }
        /// <summary>
        /// 声援演出のMAXエフェクトのアニメーションを制御します
        /// </summary>
        public void SetExpMaxAnimation(bool play)
        {
            // The bool selects shown or hidden and the trigger makes the animator apply it; the
            // yell colour is reset to white only when turning on.
            _yellAnimator.SetBool("IsVisible", play);
            _yellAnimator.SetTrigger("ChangeVisible");
            if (play) _yell.color = Color.white;
            _particles.Foreach(e =>
            {
                if (play) e.Play();
                else e.Stop();
            });
        }
        /// <summary>
        /// 声援演出を再生します
        /// </summary>
        public void PlayYellAnimation()
        {
            Animating = true;
            // The sound plays 500 ms after the call, and that delayed call is dropped if this
            // component is destroyed first; the animation trigger fires at once.
            Observable.Return(Unit.Default)
                .Delay(TimeSpan.FromMilliseconds(500))
                .Subscribe((_) => AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.HALL_YELL_MAX))
                .AddTo(this);
            _yellAnimator.SetTrigger("PlayYellAnimation");
            // Animating goes false when any pending timer fires, so overlapping calls clear it at
            // the earliest deadline.
            Observable.Timer(TimeSpan.FromSeconds(_yellAnimationDuration))
                .Subscribe(_ => Animating = false);
        }
        /// <summary>
        /// +num形式で演出を再生します
        /// </summary>
        /// <param name="exp"></param>
        public void PlayGetYellPtAnimation(int exp)
        {
            // Example: exp 30 shows "+30" with the up arrow hidden.
            PlayNumericAnimation("+" + exp.ToString());
        }
        /// <summary>
        /// レベルアップ演出を再生します
        /// </summary>
        /// <param name="lv"></param>
        public void PlayLvUpAnimation(int lv)
        {
            string val = "Lv." + lv.ToString();
            // Example: lv 5 shows "Lv.5" with the up arrow, plus the back-image effect over the
            // same duration.
            PlayNumericAnimation(val, true);
            PlayBackAnimation();
        }
        /// <summary>
        /// 数値の演出を再生します
        /// </summary>
        private void PlayNumericAnimation(string text, bool isVisibleUpIcon = false)
        {
            Animating = true;
            _label.text = text;
            _arrowUp.gameObject.SetActive(isVisibleUpIcon);
            _numericAnimator.SetTrigger("StartAnimation");
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.PINS_EFFECT, null);
            Observable.Timer(TimeSpan.FromSeconds(_numericAnimationDuration))
                .Subscribe(_ => Animating = false);
        }
        /// <summary>
        /// 背後の演出を再生します
        /// </summary>
        private void PlayBackAnimation()
        {
            // Alpha rises to 1 over half the duration and falls to 0 over the other half, e.g. 0.9
            // s each at the default 1.8 s.
            var fade = DOTween.Sequence()
            .Append(DOTween.ToAlpha(() => _back.color, color => _back.color = color, 1.0f, _numericAnimationDuration / 2))
            .Append(DOTween.ToAlpha(() => _back.color, color => _back.color = color, 0.0f, _numericAnimationDuration / 2));

            // FastBeyond360 makes the back image turn a full 360 degrees about z over the whole
            // duration instead of taking the shortest path to the same angle.
            var rotating = DOTween.Sequence()
            .Join(_back.transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 360.0f),
           _numericAnimationDuration,
           RotateMode.FastBeyond360));

            // Joining fade and spin runs them in parallel; the particles start with the sequence
            // and stop when both parts finish.
            var sequence = DOTween.Sequence()
            .OnStart(() =>
            {
                _particles.Foreach(e => e.Play());
            })
            .Join(fade)
            .Join(rotating)
            .OnComplete(() =>
            {
                _particles.Foreach(e => e.Stop());
            });

            sequence.Play();
        }
    }
}
