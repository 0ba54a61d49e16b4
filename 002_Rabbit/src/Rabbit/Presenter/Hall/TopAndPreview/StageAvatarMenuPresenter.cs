/*
 * Shows a context menu and a focus frame around whichever stage idol or stage item the model
 * targets, and relays drag and click input from an AvatarEventTrigger to that target. Target
 * changes switch between the idol and item sub-menus and place the focus with SetRect. The model's
 * AnchorPoint pins the costume or flip button to one side of the focus, and the button is pushed
 * down if the stage item menu would pass the top of the screen. A drag that starts inside the
 * target closes the menu and moves it; when the drag ends, the move finishes and the target is
 * dropped.
 */
using System;
using System.Linq;
using UnityEngine;
using UniRx;
using Rabbit.Helper.Hall.TopAndPreview;
using Rabbit.Model.Hall.TopAndPreview;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    /// <summary>
    /// StageAvatarMenuPresenter.
    /// </summary>
    public class StageAvatarMenuPresenter : MonoBehaviour
    {
        /// <summary>
        /// Relative anchor value for the far edge: in NGUI anchors, 1 means the focus's right or
        /// top edge and 0 means its left or bottom edge.
        /// </summary>
        private const float ButtonAnchorX = 1f;

        /// <summary>
        /// メニュー.
        /// </summary>
        [SerializeField] private GameObject _menu;

        /// <summary>
        /// フォーカススプライト.
        /// </summary>
        [SerializeField] private UISprite _focus;

        /// <summary>
        /// フォーカスのオフセット.
        /// </summary>
        [SerializeField] private Vector2 _focusOffset;

        /// <summary>
        /// アバター用メニュー.
        /// </summary>
        [SerializeField] private GameObject _idolMenu;

        /// <summary>
        /// Stageアイテム用メニュー.
        /// </summary>
        [SerializeField] private UIWidget _stageItemMenu;

        /// <summary>
        /// Flipボタンウィジェット
        /// </summary>
        [SerializeField] private UIWidget _flipButtonWidget;

        /// <summary>
        /// Flipボタンラベル
        /// </summary>
        [SerializeField] private UILabel _flipButtonLabel;
        
        /// <summary>
        /// 衣装ボタンウィジェット
        /// </summary>
        [SerializeField] private UIWidget _costumeButtonWidget;

        /// <summary>
        /// 衣装ボタンラベル
        /// </summary>
        [SerializeField] private UILabel _costumeButtonLabel;

        /// <summary>
        /// タッチイベントをトリガーにするコンポーネント.
        /// </summary>
        [SerializeField] private AvatarEventTrigger _avatarEventTrigger;

        /// <summary>
        /// Set by Init; the click handlers and every input subscription read the targets through
        /// it.
        /// </summary>
        private StageAvatarMenuModel _stageAvatarMenuModel;
        
        /// <summary>
        /// このPresenterを初期化します.
        /// </summary>
        /// <param name="stageAvatarMenuModel">初期化に利用するModel</param>
        public void Init(StageAvatarMenuModel stageAvatarMenuModel)
        {
            _stageAvatarMenuModel = stageAvatarMenuModel;
            
            _flipButtonLabel.text = _stageAvatarMenuModel.FlipButtonText;
            _costumeButtonLabel.text = _stageAvatarMenuModel.CostumeButtonText;

            // Both target streams drive the same _menu, so a null from either one hides the menu,
            // whatever the other holds.
            _stageAvatarMenuModel
                .TargetIdol
                .Subscribe(OnTargetIdolChanged)
                .AddTo(this);
            
            _stageAvatarMenuModel
                .TargetStageItem
                .Subscribe(OnTargetStageItemChanged)
                .AddTo(this);
            
            _stageAvatarMenuModel
                .OnClose
                .Subscribe(_ => OnClose())
                .AddTo(this);

            // Re-anchors the costume or flip button whenever the model picks a new side.
            _stageAvatarMenuModel
                .AnchorPoint
                .Subscribe(ChangeButtonAnchors)
                .AddTo(this);

            // アバターの移動に関わる入力とメニューを同期させる
            _avatarEventTrigger
                .OnDragStartAsObservable
                .Where(_ => _stageAvatarMenuModel.TargetIdol.Value != null)
                .Where(_ => _stageAvatarMenuModel.TargetIdol.Value.ContainsDragStartPosition(UICamera.lastTouchPosition))
                .Subscribe(_ =>
                {
                    _stageAvatarMenuModel.Close();
                    _stageAvatarMenuModel.TargetIdol.Value.StartMove();
                }).AddTo(this);

            _avatarEventTrigger
                .OnDragAsObservable
                .Where(_ => _stageAvatarMenuModel.TargetIdol.Value != null)
                .Where(_ => _stageAvatarMenuModel.TargetIdol.Value.CanDrag)
                .Subscribe(e => _stageAvatarMenuModel.TargetIdol.Value.Move(e))
                .AddTo(this);

            _avatarEventTrigger
                .OnDragEndAsObservable
                .Where(_ => _stageAvatarMenuModel.TargetIdol.Value != null)
                .Where(_ => _stageAvatarMenuModel.TargetIdol.Value.CanDrag)
                .Subscribe(_ =>
                {
                    // EndMove is called while TargetIdol.Value is still read, before Untarget; the
                    // menu is then hidden and the flip button made visible again for the next
                    // target.
                    _stageAvatarMenuModel.TargetIdol.Value.EndMove();
                    _stageAvatarMenuModel.Untarget();
                    _menu.gameObject.SetActive(false);
                    _flipButtonWidget.gameObject.SetActive(true);
                })
                .AddTo(this);
                
            // オブジェクトの移動に関わる入力とメニューを同期させる
            _avatarEventTrigger
                .OnDragStartAsObservable
                .Where(_ => _stageAvatarMenuModel.TargetStageItem.Value != null)
                .Where(_ => _stageAvatarMenuModel.TargetStageItem.Value.ContainsDragStartPosition(UICamera.lastTouchPosition))
                .Subscribe(_ =>
                {
                    // Same flow for a stage item on the same trigger events; the two pipelines are
                    // told apart only by which target is non-null.
                    _stageAvatarMenuModel.Close();
                    _stageAvatarMenuModel.TargetStageItem.Value.StartMove();
                }).AddTo(this);

            _avatarEventTrigger
                .OnDragAsObservable
                .Where(_ => _stageAvatarMenuModel.TargetStageItem.Value != null)
                .Where(_ => _stageAvatarMenuModel.TargetStageItem.Value.CanDrag)
                .Subscribe(e => _stageAvatarMenuModel.TargetStageItem.Value.Move(e))
                .AddTo(this);

            _avatarEventTrigger
                .OnDragEndAsObservable
                .Where(_ => _stageAvatarMenuModel.TargetStageItem.Value != null)
                .Where(_ => _stageAvatarMenuModel.TargetStageItem.Value.CanDrag)
                .Subscribe(_ =>
                {
                    // After a stage item drag ends, its sub-menu is re-enabled, but _menu itself
                    // stays hidden until a new target turns it on.
                    _stageAvatarMenuModel.TargetStageItem.Value.EndMove();
                    _stageAvatarMenuModel.Untarget();
                    _menu.gameObject.SetActive(false);
                    _stageItemMenu.gameObject.SetActive(true);
                })
                .AddTo(this);
            
            _avatarEventTrigger
                .OnClickAsObservable
                .Subscribe(_ =>
                {
                    // A plain click on the trigger closes the menu, drops any target and hides
                    // _menu, leaving the stage item sub-menu enabled inside it.
                    _stageAvatarMenuModel.Close();
                    _stageAvatarMenuModel.Untarget();
                    _menu.gameObject.SetActive(false);
                    _stageItemMenu.gameObject.SetActive(true);
                }).AddTo(this);
        }

        /// <summary>
        /// 衣装ボタンをクリックした時の処理
        /// </summary>
        public void OnClickCostumeButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _stageAvatarMenuModel.ChangeCostume();
        }
        
        /// <summary>
        /// Flipボタンをクリックした時の処理
        /// </summary>
        public void OnClickFlipButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.HALL_INVERT);
            _stageAvatarMenuModel.FlipStageItem();
        }
        
        /// <summary>
        /// IdolModelの変更のため、表示内容を更新する.
        /// </summary>
        /// <param name="idolModel"></param>
        private void OnTargetIdolChanged(IdolModel idolModel)
        {
            // A null idol hides the whole menu but leaves the focus sprite as it was.
            if (idolModel == null)
            {
                _menu.SetActive(false);
                return;
            }

            _focus.gameObject.SetActive(true);

            _menu.SetActive(true);
            _idolMenu.SetActive(true);
            _stageItemMenu.gameObject.SetActive(false);
            
            // Size and the current Position value are read once here, so later moves of the idol
            // do not re-run this placement.
            SetRect(idolModel.Size, idolModel.Position.Value);
        }

        /// <summary>
        /// StageItemModelの変更のため、表示内容を更新する.
        /// </summary>
        /// <param name="stageItemModel"></param>
        private void OnTargetStageItemChanged(StageItemModel stageItemModel)
        {
            if (stageItemModel == null)
            {
                _menu.SetActive(false);
                return;
            }

            // The flip button is shown only for items whose AllowDirection is true.
            _flipButtonWidget.gameObject.SetActive(stageItemModel.AllowDirection);
            _focus.gameObject.SetActive(true);

            _menu.SetActive(true);
            _idolMenu.SetActive(false);
            _stageItemMenu.gameObject.SetActive(true);
            
            SetRect(stageItemModel.Size, stageItemModel.Position.Value);
        }

        /// <summary>
        /// メニューを閉じた際に、フォーカスを更新する.
        /// </summary>
        private void OnClose()
        {
            // Hides the focus and both sub-menus but leaves _menu itself active.
            _focus.gameObject.SetActive(false);
            _idolMenu.SetActive(false);
            _stageItemMenu.gameObject.SetActive(false);
        }

        /// <summary>
        /// Turns the target's world position into the focus parent's local space and shifts it left
        /// by half the target width. It then grows the rect by _focusOffset, half on each side. For
        /// a 100 by 200 target with an offset of (20, 10), the rect is 120 by 210 and starts 10
        /// left of and 5 below the shifted point.
        /// </summary>
        private void SetRect(Vector2 targetSize, Vector2 targetPosition)
        {
            Vector2 position = _focus.transform.parent.InverseTransformPoint(targetPosition);
            position.x -= targetSize.x / 2f;

            _focus.transform.localPosition = position;
            _focus.SetRect(position.x - _focusOffset.x / 2f, position.y - _focusOffset.y / 2f,
                targetSize.x + _focusOffset.x, targetSize.y + _focusOffset.y);

            // Every widget under _menu, inactive ones included, recomputes its anchors so the
            // buttons follow the moved focus.
            _menu.GetComponentsInChildren<UIWidget>(true)
                .Foreach(e => {
                    e.UpdateAnchors();
                });
        }

        /// <summary>
        /// Anchors the costume button when an idol is targeted, and the flip button otherwise, to
        /// the focus. The offsets come from the widget's current width and height, so the button
        /// keeps its size wherever it is placed.
        /// </summary>
        private void ChangeButtonAnchors(StageAvatarMenuModel.ANCHOR_POINT anchorPoint)
        {
            bool isTargetStageItem = _stageAvatarMenuModel.TargetIdol.Value == null;
            UIWidget targetWidget = isTargetStageItem ? _flipButtonWidget : _costumeButtonWidget;

            // Both arrays run left, right, bottom, top; each anchor pairs a relative position on
            // the focus with a pixel offset from it.
            var anchors = new float[4];
            var offsets = new float[4];

            // Any value outside the four cases leaves every anchor and offset at 0, pinning all
            // four edges to the focus's bottom-left corner.
            switch (anchorPoint)
            {
                // LEFT places the button outside the focus's left edge and above its top edge: an
                // 80 by 40 button spans x from left - 80 to left and y from top to top + 40.
                case StageAvatarMenuModel.ANCHOR_POINT.LEFT:
                    anchors[0] = 0f;    //LeftAnchor
                    anchors[1] = 0f;    //RightAnchor
                    anchors[2] = ButtonAnchorX; //BottomAnchor
                    anchors[3] = ButtonAnchorX; //TopAnchor

                    offsets[0] = -targetWidget.width;
                    offsets[1] = 0f;
                    offsets[2] = 0f;
                    offsets[3] = targetWidget.height;
                    break;
                // NONE places the button past the right edge and above the top edge.
                case StageAvatarMenuModel.ANCHOR_POINT.NONE:
                    anchors[0] = ButtonAnchorX;
                    anchors[1] = ButtonAnchorX;
                    anchors[2] = ButtonAnchorX;
                    anchors[3] = ButtonAnchorX;
                    
                    offsets[0] = 0f;
                    offsets[1] = targetWidget.width;
                    offsets[2] = 0f;
                    offsets[3] = targetWidget.height;
                    break;
                // BOTTOM_LEFT places the button left of the left edge and below the bottom edge.
                case StageAvatarMenuModel.ANCHOR_POINT.BOTTOM_LEFT:
                    anchors[0] = 0f;
                    anchors[1] = 0f;
                    anchors[2] = 0f;
                    anchors[3] = 0f;

                    offsets[0] = -targetWidget.width;
                    offsets[1] = 0f;
                    offsets[2] = -targetWidget.height;
                    offsets[3] = 0f;
                    break;
                // BOTTOM places the button past the right edge and below the bottom edge.
                case StageAvatarMenuModel.ANCHOR_POINT.BOTTOM:
                    anchors[0] = ButtonAnchorX;
                    anchors[1] = ButtonAnchorX;
                    anchors[2] = 0f;
                    anchors[3] = 0f;
                    
                    offsets[0] = 0f;
                    offsets[1] = targetWidget.width;
                    offsets[2] = -targetWidget.height;
                    offsets[3] = 0f;
                    break;
            }

            targetWidget.leftAnchor.Set(_focus.transform, anchors[0], offsets[0]);
            targetWidget.rightAnchor.Set(_focus.transform, anchors[1], offsets[1]);
            targetWidget.bottomAnchor.Set(_focus.transform, anchors[2], offsets[2]);
            targetWidget.topAnchor.Set(_focus.transform, anchors[3], offsets[3]);
            
            targetWidget.UpdateAnchors();

            // Only the stage item menu is checked against the top of the screen.
            if (isTargetStageItem)
            {
                Vector2 localPosition = _stageItemMenu.transform.localPosition;
                // Takes the menu's local y plus half its height (integer division of the widget
                // height) and subtracts half the screen height. For y = 300, height 200 and a
                // 720-pixel screen, this gives 300 + 100 - 360 = 40, so the button moves down by
                // 40.
                float menuOverTopScreen = localPosition.y + _stageItemMenu.height / 2 - Screen.height / 2f;
                if (menuOverTopScreen > 0f)
                {
                    // Shifts the button down by the overflow, keeping each edge on its own
                    // values.
                    targetWidget.topAnchor.Set(_focus.transform, anchors[3], offsets[3] - menuOverTopScreen);
                    targetWidget.bottomAnchor.Set(_focus.transform, anchors[2], offsets[2] - menuOverTopScreen);
                }
            }
        }
    }
}
