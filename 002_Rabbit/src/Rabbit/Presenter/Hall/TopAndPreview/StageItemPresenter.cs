/*
 * Connects a placeable stage item's model to its sprite, colliders and effects. Init gives the
 * model its collider size and a callback that turns the pointer into a world position. It then
 * mirrors position, sorting order, facing and particle state from the model. Clicks always focus
 * the item, while drags reach the model only in PREVIEW mode, and during a drag each move event
 * snaps the item to the corrected pointer position. Subscriptions are tied to this object's
 * lifetime with AddTo(this).
 */
using System;
using DG.Tweening;
using Rabbit.Helper.Hall;
using Rabbit.Helper.Hall.TopAndPreview;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class StageItemPresenter : MonoBehaviour
    {
        /// <summary>
        /// 描画-User
        /// </summary>
        [SerializeField]
        private SpriteRenderer _spriteRenderer;
        /// <summary>
        /// イベント設定-自分
        /// </summary>
        [SerializeField]
        private AvatarEventTrigger _avatarEventTrigger;
        /// <summary>
        /// 当たり判定取得-自分
        /// </summary>
        [SerializeField]
        private BoxCollider _selfCollider;

        [Header("コライダー設定用スプライト")]
        [SerializeField]
        private Sprite _spriteForCollider;

        /// <summary>
        /// 衝突判定-User
        /// </summary>
        [SerializeField]
        private BoxCollider _collisionCollider;
        /// <summary>
        /// 重なる順序の変更-User
        /// </summary>
        [SerializeField]
        private UIWidget _widgetForDepth;
        /// <summary>
        /// エフェクト再生-User
        /// </summary>
        [SerializeField]
        private AvatarItemEffector _avatarItemController;

        /// <summary>
        /// Chooses how far below the pointer CorrectTouchPosition places the item's reference
        /// point.
        /// </summary>
        [SerializeField]
        private DragPivot _dragPivot;

        private enum DragPivot
        {
            TOP,
            CENTER,
            BOTTOM
        }

        private StageItemModel _stageItemModel = null;

        /// <summary>
        /// Scratch value for the collision collider's rotation, filled in by OnFlip.
        /// </summary>
        private Vector3 _euler;

        public void Init(StageItemModel stageItemModel)
        {
            _stageItemModel = stageItemModel;
            // The model gets its size from the self collider before any subscription is made.
            _stageItemModel.Size = _selfCollider.size;

            // Hands the model CorrectTouchPosition so it can ask for the pointer's world position
            // whenever it needs it.
            _stageItemModel.SetCorrectTouchPositionGetter(CorrectTouchPosition);

            //エフェクトの設定
            _stageItemModel.OnActiveParticle.Subscribe(e =>
             {
                 // Items without an effector, such as back-layer effects, ignore particle toggles.
                 if (_avatarItemController != null)//奥エフェクトには何もしない
                 {
                     if (e)
                     {
                         _avatarItemController.Play();
                     }
                     else
                     {
                         _avatarItemController.Stop();
                     }
                 }
             }).AddTo(this);

            //リアルタイムに座標を更新
            _stageItemModel.OnMoveAsObservable.Subscribe(e => OnUpdatePosition()).AddTo(this);

            //更新
            _stageItemModel.SortingOrder.Subscribe(e => OnUpdateSortingOrder(e)).AddTo(this);
            _stageItemModel.Position.Subscribe(e => transform.position = e).AddTo(this);
            _stageItemModel.Direction.Subscribe(OnFlip).AddTo(this);

            //イベント設定
            _avatarEventTrigger.OnClickAsObservable.Subscribe(_ =>
            {
                // Preview mode adds a confirm sound, but the item gains focus in every mode.
                if (_stageItemModel.Mode == MODE.PREVIEW)
                {
                    AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
                }
                 
                _stageItemModel.SetFocus(true);
            }).AddTo(this);
            _avatarEventTrigger.OnDragStartAsObservable.Subscribe(_ => OnDragStartFromEventTrigger()).AddTo(this);
            _avatarEventTrigger.OnDragAsObservable.Subscribe(e => OnDragFromEventTrigger(e)).AddTo(this);
            _avatarEventTrigger.OnDragEndAsObservable.Subscribe(_ => OnDragEndFromEventTrigger()).AddTo(this);

            // Runs after all subscriptions exist, so anything it changes on the observed streams
            // reaches the handlers above.
            _stageItemModel.CorrectDragPivot();
        }

        /// <summary>
        ///  * Touch時の処理
        /// </summary>
        private Vector2 CorrectTouchPosition()
        {
            var bottom = Vector2.zero;

            // Starts from the raw pointer in screen pixels and lowers y by the collider height for
            // TOP, or by half of it for CENTER. For example, pointer y 500 with size.y 120 gives
            // 380 for TOP, 440 for CENTER and 500 for BOTTOM.
            bottom = Input.mousePosition;
            switch (_dragPivot)
            {
                case DragPivot.TOP:
                    bottom.y -= _selfCollider.size.y;
                    break;
                case DragPivot.CENTER:
                    bottom.y -= _selfCollider.size.y / 2.0f;
                    break;
                case DragPivot.BOTTOM:
                    break;
            }

            // Assigning to a Vector2 drops z, so the point converts with z = 0 and the world
            // result also loses its z.
            bottom = UICamera.currentCamera.ScreenToWorldPoint(bottom);

            return bottom;
        }

        /// <summary>
        /// 重なる順位の変更-User
        /// </summary>
        private void OnUpdateSortingOrder(int sortingOrder)
        {
            _spriteRenderer.sortingOrder = sortingOrder;

            _widgetForDepth.depth = sortingOrder;
            // Effect depth is set only when an effector exists; the sprite and widget always
            // follow the new order.
            if (_avatarItemController != null)
            {
                _avatarItemController.SetDepth(sortingOrder);
            }
        }

        /// <summary>
        /// イベント開始した時に、不都合な処理
        /// </summary>
        private void OnDragStartFromEventTrigger()
        {
            // Outside PREVIEW the drag is ignored from start to end, so the model never starts a
            // move.
            if (_stageItemModel.Mode == MODE.PREVIEW)//本番では更新させない
            {
                _stageItemModel.StartMove();
            }
        }

        /// <summary>
        /// イベントの更新
        /// </summary>
        private void OnDragFromEventTrigger(Vector2 delta)
        {
            if (_stageItemModel.Mode == MODE.PREVIEW)//本番では更新させない
            {
                _stageItemModel.Move(delta);
            }
        }

        /// <summary>
        /// イベントの終了
        /// </summary>
        private void OnDragEndFromEventTrigger()
        {
            if (_stageItemModel.Mode == MODE.PREVIEW)//本番では更新させない
            {
                _stageItemModel.EndMove();
            }
        }

        /// <summary>
        /// 向きの変更
        /// </summary>
        public void OnClickFlipButton()
        {
            // Only asks the model to flip; the visual change arrives through the Direction
            // subscription to OnFlip.
            _stageItemModel.Flip();
        }

        /// <summary>
        /// リアルタイムの座標更新
        /// </summary>
        private void OnUpdatePosition()
        {
            // Position comes from the current pointer each time the model reports a move, not from
            // accumulated deltas.
            _stageItemModel.Position.Value = CorrectTouchPosition();
        }

        /// <summary>
        /// 向きの反映
        /// </summary>
        private void OnFlip(bool direction)
        {

            // A true direction turns the collision collider 180 degrees about y, keeping its x and
            // z angles. The sprite and effector flip horizontally instead of rotating.
            var rot = direction ? 180 : 0;

            var boxColliderTransform = _collisionCollider.transform;
            _euler.Set(boxColliderTransform.localEulerAngles.x, rot, boxColliderTransform.localEulerAngles.z);
            boxColliderTransform.eulerAngles = _euler;

            if (_spriteRenderer != null)
            {
                _spriteRenderer.flipX = direction;
            }
            if (_avatarItemController != null)
            {
                _avatarItemController.SetFlip(direction);
            }
        }

        /// <summary>
        /// モデルの購読を停止する
        /// </summary>
        public void Unsubsctibe()
        {
            // Releases the model's own subscriptions and forgets it; the AddTo(this) subscriptions
            // stay until the object is destroyed.
            _stageItemModel.Unsubscribe();
            _stageItemModel = null;
        }
    }
}
