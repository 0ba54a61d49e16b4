/*
 * Shows a scrollable grid of avatar icons driven by an AvatarIconListModel. Init sets up the icon
 * pools and then subscribes to the model. Each of three icon-list streams either fills the shared
 * grid from its own pool or, when it sends a null list, empties the grid back into that pool. The
 * stage item and normal avatar pools are both handed the one rare pool. A state stream saves the
 * horizontal scroll position when an animation starts and restores it when the animation ends.
 */
namespace Rabbit.Presenter.Hall.TopAndPreview
{
    using Rabbit.Helper.Hall.TopAndPreview;
    using Rabbit.Model.Hall.TopAndPreview;
    using System.Collections;
    using System.Collections.Generic;
    using UniRx;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// Avatarのアイコンリストのプレゼンター.
    /// </summary>
    public class AvatarIconListPresenter : MonoBehaviour
    {
        [SerializeField] private UIGrid _grid;
        [SerializeField] private UIScrollView _scrollView;
        [SerializeField] private IdolIconPool _idolIconPool;
        [SerializeField] private StageItemIconPool _stageItemIconPool;
        [SerializeField] private NormalAvatarIconPool _normalAvatarIconPool;
        [SerializeField] private RarePool _rarePool;
        [SerializeField] private UIScrollBar _scrollBar;

        private AvatarIconListModel _avatarIconListModel;

        /// <summary>
        /// Scroll bar value saved on StartAnimation and applied again on EndAnimation, so the list
        /// returns to the position the user had scrolled to.
        /// </summary>
        private float _dragAmountX;

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="avatarIconListModel">Avatarのアイコンリストのモデル</param>
        public void Init(AvatarIconListModel avatarIconListModel)
        {
            _avatarIconListModel = avatarIconListModel;

            // The rare pool is initialized first, and both the stage item and normal avatar pools
            // are then given it.
            _rarePool.Init();
            _idolIconPool.Init();
            _stageItemIconPool.Init(_rarePool);
            _normalAvatarIconPool.Init(_rarePool);

            // AddTo(this) ties each subscription to this component, so it is disposed when the
            // GameObject is destroyed.
            _avatarIconListModel.OnAvatarIconListStateChanged.Subscribe((state) =>
            {
                switch (state)
                {
                    case AvatarIconListState.StartAnimation:
                        {
                            _dragAmountX = _scrollBar.value;
                        }

                        break;
                    case AvatarIconListState.EndAnimation:
                        {
                            _scrollView.ResetPosition();
                            // After the reset, the saved value becomes the horizontal drag amount
                            // and 0.5 the vertical one, and the final true also updates the scroll
                            // bars.
                            _scrollView.SetDragAmount(_dragAmountX, 0.5f, true);
                        }

                        break;
                }
            }).AddTo(this);

            _avatarIconListModel.IdolIconModels.Subscribe((e) =>
            {
                // A null list is the signal to clear the grid. Any non-null list, even an empty
                // one, is appended to the current children without clearing them first.
                if (e == null)
                {
                    this.RemoveIdolIcon();
                    return;
                }

                this.StartCoroutine(this.AddIdolIconCoroutine(e));
            }).AddTo(this);

            _avatarIconListModel.StageItemIconModels.Subscribe((e) =>
            {
                if (e == null)
                {
                    this.RemoveStageItemIcon();
                    return;
                }

                this.StartCoroutine(this.AddStageItemIconCoroutine(e));
            }).AddTo(this);

            _avatarIconListModel.NormalAvatarIconModels.Subscribe((e) =>
            {
                if (e == null)
                {
                    this.RemoveNormalAvatarIcon();
                    return;
                }

                this.StartCoroutine(this.AddNormalAvatarIconCoroutine(e));
            }).AddTo(this);
        }

        private IEnumerator AddIdolIconCoroutine(List<IdolIconModel> idolIconModels)
        {
            foreach (var model in idolIconModels)
            {
                var idolIcon = _idolIconPool.Rent(model);
                // Rent returns a pooled icon transform set up for this model, and its scale is
                // forced back to one after it is parented to the grid.
                _grid.AddChild(idolIcon);
                idolIcon.localScale = Vector3.one;
            }

            // Waits one frame, hides the grid for one more frame, then shows it again before
            // ResetPosition, so the scroll view is reset only after the new icons have been active
            // for a frame.
            yield return null;

            _grid.gameObject.SetActive(false);

            yield return null;

            _grid.gameObject.SetActive(true);
            _scrollView.ResetPosition();
        }

        private void RemoveIdolIcon()
        {
            _grid.GetChildList().ForEach((e) =>
            {
                _grid.RemoveChild(e);
                _idolIconPool.Return(e);
            });
        }

        /// <summary>
        /// Uses the same three-step fill as the idol version, taking its icons from the stage item
        /// pool.
        /// </summary>
        private IEnumerator AddStageItemIconCoroutine(List<StageItemIconModel> stageItemIconModels)
        {
            foreach (var model in stageItemIconModels)
            {
                var stageItemIcon = _stageItemIconPool.Rent(model);
                _grid.AddChild(stageItemIcon);
                stageItemIcon.localScale = Vector3.one;
            }

            yield return null;

            _grid.gameObject.SetActive(false);

            yield return null;

            _grid.gameObject.SetActive(true);
            _scrollView.ResetPosition();
        }

        private void RemoveStageItemIcon()
        {
            _grid.GetChildList().ForEach((e) =>
            {
                _grid.RemoveChild(e);
                _stageItemIconPool.Return(e);
            });
        }

        /// <summary>
        /// Uses the same three-step fill again, taking its icons from the normal avatar pool.
        /// </summary>
        private IEnumerator AddNormalAvatarIconCoroutine(List<NormalAvatarIconModel> normalAvatarIconModels)
        {
            foreach (var model in normalAvatarIconModels)
            {
                var normalAvatarIcon = _normalAvatarIconPool.Rent(model);
                _grid.AddChild(normalAvatarIcon);
                normalAvatarIcon.localScale = Vector3.one;
            }

            yield return null;

            _grid.gameObject.SetActive(false);

            yield return null;

            _grid.gameObject.SetActive(true);
            _scrollView.ResetPosition();
        }

        private void RemoveNormalAvatarIcon()
        {
            _grid.GetChildList().ForEach((e) =>
            {
                _grid.RemoveChild(e);
                _normalAvatarIconPool.Return(e);
            });
        }
    }
}
