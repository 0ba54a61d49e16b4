/*
 * Presents the category selector as a list that expands and collapses with tweens. Init subscribes
 * to the CategoryModel before calling the model's Init, then starts the looping tap-mark animation
 * and sets each button's label. Opening spreads the buttons into rows and enables scrolling.
 * Choosing any category other than None calls ForceClose. Closing collapses every button to the
 * top and leaves only the selected one visible, and the model's Animating flag is true while a
 * toggle tween runs.
 */
namespace Rabbit.Presenter.Hall.TopAndPreview
{
    using static APP_DEFINE;
    using DG.Tweening;
    using Rabbit.Helper.Hall.TopAndPreview;
    using Rabbit.Model.Hall;
    using Rabbit.Model.Hall.TopAndPreview;
    using System.Linq;
    using UniRx;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// カテゴリーのプレゼンター.
    /// </summary>
    public class CategoryPresenter : MonoBehaviour
    {
        [SerializeField] private CategoryButton[] _categoryButtons;
        [SerializeField] private UIScrollView _scrollView;
        [SerializeField] private float _tapMarkDuration;
        [SerializeField] private UISprite _tapMark;
        [SerializeField] private float _tapMarkAlpha;
        [SerializeField] private Vector3 _tapMarkScaleStart;
        [SerializeField] private Vector3 _tapMarkScaleGoal;

        private CategoryModel _categoryModel;

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="categoryModel">カテゴリーのモデル</param>
        public void Init(CategoryModel categoryModel)
        {
            _categoryModel = categoryModel;

            _categoryModel.OnUpdate.Subscribe((_) =>
            {
                _categoryButtons.Foreach((e) =>
                {
                    e.SetActiveNewIcon(_categoryModel.ContainsNewAvatar(e.Category));
                });
            }).AddTo(this);

            _categoryModel.Open.Subscribe((e) =>
            {
                this.ToggleOpen(e);
            }).AddTo(this);

            _categoryModel.Category.Where((e) => e != CATEGORY.None).Subscribe((e) =>
            {
                _categoryModel.ForceClose();
            }).AddTo(this);

            // SkipLatestValueOnSubscribe skips the value held at subscription time, so only later
            // changes play a sound.
            _categoryModel.ToggleSe.SkipLatestValueOnSubscribe().Subscribe((e) =>
            {
                AppMgrs.audio.PlaySe(e);
            }).AddTo(this);

            _categoryModel.Init();

            this.SetTapMarkSequence();

            _categoryButtons.Foreach((e) => e.SetCategoryLabel());
        }

        private void ToggleOpen(bool open)
        {
            _scrollView.ResetPosition();

            // Animating is set true when the sequence starts and false when it is killed, which
            // also happens on normal completion because DOTween sequences auto-kill by default.
            var sequence = DOTween.Sequence();
            sequence.OnStart(() =>
            {
                _categoryModel.Animating.Value = true;
            }).OnKill(() =>
            {
                _categoryModel.Animating.Value = false;
            });

            for (var i = 0; i < _categoryButtons.Length; i++)
            {
                var goalAlpha = 0f;
                var goalY = 0f;

                if (open)
                {
                    goalAlpha = 1f;
                    // The open layout stacks buttons by index. For example, with widgets 60 units
                    // high, button 2 goes to y = 120.
                    goalY = _categoryButtons[i].RootWidget.height * i;
                }
                else
                {
                    // When closing, every button moves to y 0 and fades out, except the one
                    // matching the current category, which stays opaque.
                    var category = _categoryButtons[i].Category;
                    if (category == _categoryModel.Category.Value)
                    {
                        goalAlpha = 1f;
                    }
                }

                // A for loop shares one variable across all iterations, so i is copied here.
                // Without the copy, every alpha getter and setter would use the final value of i.
                var captureI = i;

                _tapMark.gameObject.SetActive(!open);
                _scrollView.panel.transform.localPosition = Vector3.zero;
                _scrollView.panel.clipOffset = Vector2.zero;
                // The tap mark is shown only while the list is closed. Scrolling is disabled in
                // that state, and the panel position and clip offset go back to zero.
                _scrollView.enabled = open;

                sequence
                    .Join(DOTween.ToAlpha(() => _categoryButtons[captureI].RootWidget.color, color => _categoryButtons[captureI].RootWidget.color = color, goalAlpha, 0.5f))
                    .Join(_categoryButtons[i].RootWidget.transform.DOLocalMoveY(goalY, 0.5f))
                    .Join(_scrollView.panel.transform.DOLocalMoveY(0, 0f));
            }

            sequence.Play();
        }

        /// <summary>
        /// 点滅するアニメーションをセットする
        /// </summary>
        public void SetTapMarkSequence()
        {
            // One cycle grows to the start scale while fading to _tapMarkAlpha, then eases to the
            // goal scale while fading out, which takes twice _tapMarkDuration in total. OnComplete
            // builds a new sequence each time, so the blink repeats.
            DOTween.Sequence()
                .Append(_tapMark.transform.DOScale(_tapMarkScaleStart, _tapMarkDuration))
                .Join(DOTween.ToAlpha(() => _tapMark.color, color => _tapMark.color = color, _tapMarkAlpha, _tapMarkDuration))
                .Append(_tapMark.transform.DOScale(_tapMarkScaleGoal, _tapMarkDuration).SetEase(Ease.InQuart))
                .Join(DOTween.ToAlpha(() => _tapMark.color, color => _tapMark.color = color, 0, _tapMarkDuration).SetEase(Ease.InQuart))
                .OnComplete(() =>
                {
                    this.SetTapMarkSequence();
                })
                .Play();
        }

        /// <summary>
        /// カテゴリーボタンを押した時の処理.
        /// </summary>
        /// <param name="categoryButton">押されたカテゴリーボタン</param>
        public void OnClickCategoryButton(CategoryButton categoryButton)
        {
            // The chosen category goes to the model, and any value other than None then triggers
            // the ForceClose subscription set up in Init.
            _categoryModel.ChangeCategory(categoryButton.Category);
        }
    }
}
