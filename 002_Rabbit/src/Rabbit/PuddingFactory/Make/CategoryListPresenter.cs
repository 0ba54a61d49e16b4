/*
 * Folds and unfolds a list of category icons. SetOpened tweens each entry's alpha and y position.
 * The grid's reposition callback stacks every entry at the origin and leaves only the current
 * category visible. Both take the children in reverse order and compare each index i with
 * GetCurrentCategoryIndex. The scroll view is active only while the menu shows its UI.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Rabbit.PuddingFactory.Make
{
    public class CategoryListPresenter : MonoBehaviour
    {
        [SerializeField] private UIGrid _grid;
        [SerializeField] private UIScrollView _scrollView;
        [SerializeField] private Transform _selectedMark;

        private CategoryListModel _categoryListModel;
        private Sequence _sequence;

        public void Init(CategoryListModel categoryListModel, MenuModel menuModel)
        {
            _categoryListModel = categoryListModel;

            // SkipLatestValueOnSubscribe keeps the value held at subscription time from running
            // the fold tween, so only later changes animate.
            _categoryListModel.Opened
                .SkipLatestValueOnSubscribe()
                .Subscribe(SetOpened)
                .AddTo(this);

            menuModel.DisplayUIAsObservable.Subscribe(_scrollView.gameObject.SetActive).AddTo(this);

            _grid.onReposition += () =>
            {
                var list = _grid.GetChildList();
                list.Reverse();

                var currentIndex = _categoryListModel.GetCurrentCategoryIndex();
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].transform.localPosition = Vector2.zero;
                    var alpha = i != currentIndex ? 0f : 1f;
                    list[i].GetComponent<UIWidget>().alpha = alpha;
                }
            };
        }

        private void SetOpened(bool open)
        {
            if (_sequence != null)
            {
                _sequence.Kill();
                _sequence = null;
            }

            _scrollView.ResetPosition();

            _sequence = DOTween.Sequence();

            var list = _grid.GetChildList();
            list.Reverse();

            for (int i = 0; i < list.Count; i++)
            {
                var alpha = 0f;
                var y = 0f;

                var currentIndex = _categoryListModel.GetCurrentCategoryIndex();

                var widget = list[i].GetComponent<UIWidget>();
                if (open)
                {
                    alpha = 1f;
                    // Open entries spread out one cell per index: with cellHeight 80, entry 2
                    // moves to y 160.
                    y = _grid.cellHeight * i;
                    if (currentIndex == i)
                    {
                        _selectedMark.SetParent(widget.transform,false);
                        _selectedMark.transform.localPosition = Vector2.zero;
                    }
                }
                else
                {
                    // When the list closes, every entry returns to y 0 and fades out, except the
                    // current one, which stays opaque.
                    if (currentIndex == i)
                    {
                        alpha = 1f;
                    }
                }

                _selectedMark.gameObject.SetActive(open);
                // Fade and move are joined, so all entries animate together over 0.5 seconds.
                // OnComplete applies to the whole sequence, so the scroll view resets once, when
                // it finishes.
                _sequence.Join(DOTween.ToAlpha(() => widget.color, color => widget.GetComponent<UIWidget>().color = color, alpha, 0.5f)).Join(widget.transform.DOLocalMoveY(y, 0.5f)).OnComplete(() =>
                {
                    _scrollView.ResetPosition();
                });
            }

            _sequence.Play();
        }
    }
}
