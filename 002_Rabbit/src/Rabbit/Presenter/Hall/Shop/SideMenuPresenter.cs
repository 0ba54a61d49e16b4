/*
 * Drives a collapsible category menu for the shop. A tab click on the closed menu fans every item
 * out into a list. A click on the open menu sets that item's category in the model and collapses
 * the list back to one visible item. Each toggle writes an open or close sound ID into the model,
 * which Init's subscription plays, and animates all items in one DOTween sequence. Init must run
 * before any tab click, since toggling reads the model.
 */
using UnityEngine;
using Rabbit.Hall;

using System;
using UniRx;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Shop;
using DG.Tweening;
using System.Linq;

namespace Rabbit.Presenter.Hall.Shop
{
    public class SideMenuPresenter : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView _scrollView;

        [SerializeField]
        private SideMenuItem[] _contents;

        private SideMenuModel _sideMenuModel;

        /// <summary>
        /// True while the list is fanned out; the tab callbacks use it to choose between opening
        /// the menu and picking a category.
        /// </summary>
        private bool _isOpen;

        #region Method

        public void Init(SideMenuModel sideMenuModel)
        {
            _sideMenuModel = sideMenuModel;

            // Collapses the menu before the sound subscription exists; SkipLatestValueOnSubscribe
            // then drops the close ID this call wrote, so setup plays no sound.
            ToggleOpen(false, true);

            _sideMenuModel.ToggleSe
                .SkipLatestValueOnSubscribe()
                .Subscribe(e =>
                {
                    AppMgrs.audio.PlaySe(e);
                })
                .AddTo(this);

            _contents.Foreach(e =>
            {
                e.SetCategoryLabel();
            });
        }

        private void ToggleOpen(bool open, bool setForce = false)
        {
            // SE
            if (open == true)
            {
                _sideMenuModel.ToggleSe.Value = APP_DEFINE.SE_ID.HALL_CATEGORY_OPEN;
            }
            else
            {
                _sideMenuModel.ToggleSe.Value = APP_DEFINE.SE_ID.HALL_CATEGORY_CLOSE;
            }

            _isOpen = open;

            _scrollView.ResetPosition();
            // Scrolling is enabled only while open; when collapsed, every item sits at y 0.
            _scrollView.enabled = _isOpen;

            var seq = DOTween.Sequence();

            // Every tween below is joined, so they all run in parallel. The model hears when the
            // animation starts and when the sequence is killed. The scroll view is reset again
            // once the items reach their final positions.
            seq
                .OnStart(_sideMenuModel.OnAnimationStart)
                .OnComplete(_scrollView.ResetPosition)
                .OnKill(_sideMenuModel.OnAnimationEnd);

            var duration = 0.5f;

            for (int i = 0; i < _contents.Length; i++)
            {
                var alpha = 0f;
                var localMoveY = 0f;

                if (open == true)
                {
                    alpha = 1f;
                    // Open: items spread by index at y = height × index, so with height 60 item 2
                    // ends at y 120.
                    localMoveY = _contents[i].Widget.height * i;
                }
                else
                {
                    // Closed: every item returns to y 0, and only the one matching the model's
                    // current category stays opaque, so the collapsed menu shows the selected tab.
                    var category = _contents[i].Category;

                    if (category == _sideMenuModel.Category)
                    {
                        alpha = 1f;
                    }
                }

                // Copy of i so each tween's closure reads its own item, not the loop variable's
                // final value.
                var index = i;

                seq
                    .Join(DOTween.ToAlpha(() => _contents[index].Widget.color, color => _contents[index].Widget.color = color, alpha, duration))
                    .Join(_contents[index].Widget.transform.DOLocalMoveY(localMoveY, duration));
            }

            seq.Play();
        }
        #endregion

        #region Callback

        public void OnClickAllTab()
        {
            if (_isOpen == true)
            {
                // The category changes before closing because the close pass reads
                // _sideMenuModel.Category to pick the visible item; every tab callback below
                // follows this order with its own category.
                _sideMenuModel.ChangeCategory(CATEGORY.None);

                ToggleOpen(false);
            }
            else
            {
                // A click on the closed menu only opens it, whichever tab was clicked.
                ToggleOpen(true);
            }
        }

        public void OnClickRecommendTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.Recommend);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }

        public void OnClickIdolTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.Idol);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }

        public void OnClickStageItemTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.StageItem);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }

        public void OnClickBackgroundTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.Background);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }

        public void OnClickStageWallTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.StageWall);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }

        public void OnClickStageRoofTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.StageRoof);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }

        public void OnClickFrameTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.Frame);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }

        public void OnClickEffectTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.Effect);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }

        public void OnClickStageStickerTab()
        {
            if (_isOpen == true)
            {
                _sideMenuModel.ChangeCategory(CATEGORY.StageSticker);

                ToggleOpen(false);
            }
            else
            {
                ToggleOpen(true);
            }
        }
        #endregion
    }
}
