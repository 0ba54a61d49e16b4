/*
 * Hosts the scrollable grid map and the modal flow for a selected cell. Initialize relays the
 * model's user item and SP values into public reactive properties for other listeners. It also
 * turns each non-null selection into Select, which raises a blackout, freezes scrolling, lifts the
 * scroll panel depth and opens either a dead-end message dialog or a detail view. CloseModal
 * undoes those steps once, guarded by isModalAppear, and tells the model to unselect. Both dialog
 * buttons, the detail view's close action and a blackout tap all lead there.
 */
namespace Rabbit.Presenter.RabbitNote.Map
{
    using UnityEngine;
    using UniRx;
    using Model.RabbitNote.Map;
    using static Data.RabbitNote.Defines;
    using Model.RabbitNote.Common;
    using System.Collections.Generic;

    public class MapPresenter : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private UIPanel scrollPanel;
        [SerializeField]
        private Transform trGridParent;
        [SerializeField]
        private GameObject objBlackout;
        [SerializeField]
        private GameObject objBackButtonShadow;
        [SerializeField]
        private GameObject detailViewPrefab;

        private IBlockerModel blockerModel;
        private IMapModel mapModel;

        private bool isModalAppear;
        private GridDetailView detailView;

        /// <summary>
        /// Re-published from mapModel.UserItem so outside code can observe it without holding the
        /// model; null dictionaries never reach it.
        /// </summary>
        private ReactiveProperty<Dictionary<int, int>> _updateUserItem = new ReactiveProperty<Dictionary<int, int>>();
        public ReactiveProperty<Dictionary<int, int>> updateUserItem
        {
            get { return _updateUserItem; }
        }

        private ReactiveProperty<int> _updateUserSp = new ReactiveProperty<int>();
        public ReactiveProperty<int> updateUserSp
        {
            get { return _updateUserSp; }
        }

        public bool IsModalAppear { get { return isModalAppear; } }

        public void Initialize(IMapModel mapModel, IBlockerModel blockerModel)
        {
            this.mapModel = mapModel;
            this.blockerModel = blockerModel;

            this.mapModel.Select
                .Where(data => data != null)
                .Subscribe(data => Select(data))
                .AddTo(gameObject);

            this.mapModel.UserItem
                .Where(dict => dict != null)
                .Subscribe(dict => _updateUserItem.Value = dict)
                .AddTo(gameObject);

            this.mapModel.UserSp
                .Subscribe(sp => _updateUserSp.Value = sp)
                .AddTo(gameObject);
        }

        public void AddChild(Transform child)
        {
            child.SetParent(trGridParent, false);
        }

        public void ResetPosition()
        {
            scrollView.ResetPosition();
        }

        public void Scroll(float x)
        {
            // Nothing moves when the content does not need horizontal scrolling.
            if (!scrollView.shouldMoveHorizontally)
            {
                return;
            }

            // The grid parent's own x is added, then the view moves by -x while the clip offset
            // moves by +x, keeping the clipped region over the same content; e.g. x=100 with the
            // grid at 20 puts the view at -120 and clipOffset.x at 120.
            x += trGridParent.localPosition.x;
            scrollView.transform.localPosition = new Vector3(-x, scrollView.transform.localPosition.y);
            scrollPanel.clipOffset = new Vector2(x, scrollPanel.clipOffset.y);
        }

        public void Select(IGridModel gridModel)
        {
            // Reparented under the grid so the blackout scrolls with it; CloseModal moves it back
            // under this object.
            objBlackout.transform.SetParent(trGridParent);
            scrollView.enabled = false;
            objBlackout.SetActive(true);
            // Raised by 5 here and lowered by the same 5 in CloseModal, so the two must stay
            // paired.
            scrollPanel.depth += 5;
            objBackButtonShadow.SetActive(true);
            CreateModal(gridModel);
            blockerModel.Set(false);
        }

        private void CreateModal(IGridModel gridModel)
        {
            var gridStatus = gridModel.GetGridStatus();
            // Dead-end cells get only a message dialog, and either of its buttons closes the
            // modal; no detail view is created for them.
            if (gridStatus.Equals(GridStatus.DeadEnd))
            {
                isModalAppear = true;
                DialogManager.Show<MessageDialogController>(false)
                    .SetMessage(MST_MESSAGE.RABBIT_NOTE.DEAD_END)
                    .SetDecideAction(objs => CloseModal())
                    .SetCancelAction(objs => CloseModal());
                return;
            }

            var statusUpValue = 0;
            MstGrowthBoardGridData mst = gridModel.GetMstGrid();

            // ステータスアップのマス目であるなら増加値を算出
            if (ConvertGroup(mst.icon_type).Equals(LessonGridStatusGroup.StatusUp))
            {
                // RED is the fallback: StatusBeat maps to GREEN, StatusMelody to BULE, and any
                // other status-up icon keeps RED. Cells that are not status-up pass 0 as the
                // value.
                var attribute = APP_DEFINE.CARD.ATTRIBUTE.RED;

                if (mst.icon_type.Equals((int)GridIconType.StatusBeat))
                {
                    attribute = APP_DEFINE.CARD.ATTRIBUTE.GREEN;
                }

                if (mst.icon_type.Equals((int)GridIconType.StatusMelody))
                {
                    attribute = APP_DEFINE.CARD.ATTRIBUTE.BULE;
                }

                statusUpValue = mapModel.GetStatusUpValue(attribute);
            }

            //詳細画面処理
            isModalAppear = true;
            // The detail view is created under the front camera, not under this map.
            var detailViewObj = Syrobex.ObjectManager.Instantiate(detailViewPrefab, AppMgrs.scene.frontCamera.transform);
            detailView = detailViewObj.GetComponent<GridDetailView>();
            detailView.Initialize();

            if (null != detailView)
            {
                detailView.SetData(mapModel, gridModel, statusUpValue);
                // Closing from inside the view also restores the map through CloseModal.
                detailView.closeAction = CloseModal;
                detailView.ViewWillApper();
            }
        }

        private void CloseModal()
        {
            // Makes closing idempotent, so a second call, e.g. a blackout tap after the view
            // already closed, does not lower the panel depth twice.
            if (!isModalAppear)
            {
                return;
            }

            isModalAppear = false;
            objBackButtonShadow.SetActive(false);
            objBlackout.transform.SetParent(transform);
            objBlackout.SetActive(false);
            scrollView.enabled = true;
            scrollPanel.depth -= 5;
            mapModel.UnSelectGrid();
        }

        public void OnPushBlackout()
        {
            if (null != detailView)
            {
                // The detail view is destroyed before the shared close steps run.
                Destroy(detailView.gameObject);
            }

            CloseModal();
        }
    }
}
