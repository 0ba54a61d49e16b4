/*
 * Manages the route tab strip of a growth board together with its bromide image. A board id from
 * the model that exists in the master growth board data selects a tab. The strip is reset, and
 * with more than three tabs it is shifted and centred on that board's route. The image then swaps,
 * through the swap animator or at once while inactive. The first OnEnable recentres once, dragging
 * restores the default centre value, and DestroyAll clears the tabs and reports completion a frame
 * later.
 */
using UnityEngine;
using UniRx;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rabbit.Presenter.RabbitNote.Top
{
    using Model.RabbitNote.Top;

    public class PageTabListPresenter : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private UIPanel panel;
        [SerializeField]
        private Transform trParent;
        [SerializeField]
        private UICenterOnChild centerOnChild;
        [SerializeField]
        private GameImageView imgBromide;
        [SerializeField]
        private Animator swapAnimator;

        [SerializeField]
        private Vector3 defaultPos;
        [SerializeField]
        private Vector2 defaultOffset;
        [SerializeField]
        private float playSpeed = 1f;

        private float defaultCenterValue;

        private IPageTabListModel listModel;
        private Action finishedCallback;

        private int boardId;
        /// <summary>
        /// Limits OnEnable's reset to the first enable.
        /// </summary>
        private bool isFirstEnable = true;
        /// <summary>
        /// Subtracted from each route's distance in the centre value, position and clip offset
        /// calculations.
        /// </summary>
        private float adjustmentValue = 40f;

        private const string SWAP_TRIGGER = "SwapTrigger";

        private void Awake()
        {
            // After any drag the route-specific centre value no longer applies.
            scrollView.onDragStarted += OnDragStarted;
        }

        private void OnEnable()
        {
            if (!isFirstEnable) { return; }

            // A boardId of 0 means no board has been selected yet; Recenter skips in that case.
            if (boardId.Equals(0))
            {
                centerOnChild.centerValue = defaultCenterValue;
            }

            isFirstEnable = false;

            scrollView.ResetPosition();
            Recenter();
        }

        public void Initialize(IPageTabListModel listModel)
        {
            this.listModel = listModel;
            this.listModel.BoardId
                .Where(id => Cache.mst.growthBoardData.ContainsKey(id))
                .Subscribe(id => OnSelectTab(id))
                .AddTo(gameObject);
        }

        private void OnSelectTab(int boardId)
        {
            this.boardId = boardId;
            var routeId = Cache.mst.growthBoardData[boardId].route_id;
            // The BASIC route keeps the default centre value; other routes compute one from their
            // route id.
            var isBasicCourse = routeId.Equals((int)APP_DEFINE.COURSE.BASIC);

            // Reset to defaults first, so with three or fewer tabs the strip stays at its reset
            // position.
            centerOnChild.centerValue = defaultCenterValue;
            scrollView.ResetPosition();

            if (IsShouldMoveHorizontally())
            {
                centerOnChild.centerValue = !isBasicCourse ? GetGridCenterValue(Cache.mst.growthBoardData[boardId].route_id) : defaultCenterValue;
                scrollView.transform.localPosition = GetPosition(routeId);
                panel.clipOffset = GetOffset(routeId);
            }

            Recenter();
            SetImage();
        }

        private void OnDragStarted()
        {
            centerOnChild.centerValue = defaultCenterValue;
        }

        private void Recenter()
        {
            if (boardId.Equals(0)) { return; }
            centerOnChild.Recenter();
        }

        private bool IsShouldMoveHorizontally()
        {
            float width = scrollView.bounds.size.x;
            if (panel.clipping == UIDrawCall.Clipping.SoftClip)
                width += panel.clipSoftness.x * 2f;

            // Returns true only when there are more than three tabs.
            return trParent.childCount > 3;
        }

        private float GetGridCenterValue(int routeId)
        {
            // Example: with cellWidth 200 and panel width 600, route 3 gives (2*200-40)/-600 =
            // -0.6, while route 1 gives (0-40)/-600 ≈ 0.067.
            return ((routeId - 1) * trParent.GetComponent<UIGrid>().cellWidth - adjustmentValue) / -panel.width;
        }

        private Vector3 GetPosition(int routeId)
        {
            // Route 1 gives a distance of -40, placing the view 40 right of defaultPos; each later
            // route moves it one cellWidth further left, while GetOffset moves the clip offset the
            // opposite way by the same distance.
            var distance = trParent.GetComponent<UIGrid>().cellWidth * (routeId - 1) - adjustmentValue;
            return new Vector3(defaultPos.x - distance, defaultPos.y, defaultPos.z); 
        }

        private Vector2 GetOffset(int routeId)
        {
            var distance = trParent.GetComponent<UIGrid>().cellWidth * (routeId - 1) - adjustmentValue;
            return new Vector2(defaultOffset.x + distance, defaultOffset.y);
        }

        public void AddChild(Transform child)
        {
            child.SetParent(trParent, false);
        }

        public void Reposition()
        {
            trParent.GetComponent<UIGrid>().Reposition();
            // Recentres after layout so centring uses the new child positions.
            centerOnChild.Recenter();
        }

        private void SetImage()
        {
            // While the object is inactive, the image is swapped directly instead of through the
            // animation.
            if (!gameObject.activeInHierarchy)
            {
                Swap();
                AnimationFinish();
                return;
            }

            swapAnimator.speed = playSpeed;
            // The trigger only starts the animation; the image itself changes when Swap runs.
            swapAnimator.SetTrigger(SWAP_TRIGGER);
        }

        public void Swap()
        {
            // Reads the currently selected board, so boardId must already have been set by
            // OnSelectTab.
            var imagePath = Cache.mst.growthBoardData[boardId].img_url;
            // An empty path hides the image object instead of loading anything.
            bool isActivate = !string.IsNullOrEmpty(imagePath);

            imgBromide.gameObject.SetActive(isActivate);
            if (isActivate)
            {
                imgBromide.LoadImageName(imagePath, false);
            }
        }

        public void AnimationFinish()
        {
        }

        public void DestroyAll(Action finishedCallback)
        {
            // Stored so the Destroy coroutine can call it after its wait.
            this.finishedCallback = finishedCallback;
            if (trParent.childCount.Equals(0))
            {
                this.finishedCallback();
                return;
            }

            StartCoroutine(Destroy());
        }

        private IEnumerator Destroy()
        {
            UtilComponent.DestroyChildren(trParent);

            // Completion is reported one frame after the children are destroyed, not in the same
            // frame.
            yield return null;
            finishedCallback();
        }
    }
}
