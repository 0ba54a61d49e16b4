/*
 * Binds one idol's model to its on-screen avatar. Init subscribes to the model's reactive streams
 * to drive the Spine animator, shadow, message bubble, sorting order, position and yell effects.
 * It also routes tap, drag and collision events back into model calls. Every subscription goes
 * into one CompositeDisposable, which Unsubscribe clears before the model and animator drop their
 * own. Handlers read the model stored by Init, so Init must run first; the yell coroutine then
 * steps the model through a fixed sequence of states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rabbit.Hall;
using Rabbit.Helper.Hall;
using Rabbit.Helper.Hall.TopAndPreview;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    /// <summary>
    /// CollisionEnterなどの設定が必要なので、IdolPrefabに追加するPresenter
    /// </summary>
    public class IdolPresenter : MonoBehaviour
    {
        [SerializeField]
        private MeshRenderer _meshRenderer;
        [SerializeField]
        private SpineAnimator _spineAnimator;
        [SerializeField]
        private AvatarEventTrigger _avatarEventTrigger;
        [SerializeField]
        private GameObject _shadow;
        [SerializeField]
        private CollisionDetector _collisionDetector;
        [SerializeField]
        private UIPanel _message;
        [SerializeField]
        private UISprite _messageBG;
        [SerializeField]
        private UILabel _messageText;
        [SerializeField]
        private UIWidget _widgetForDepth;
        [SerializeField]
        private AvatarYellEffect _yellEffect;

        /// <summary>
        /// Set once by Init; the handlers, coroutines and Unsubscribe all read it, so they assume
        /// Init has already run.
        /// </summary>
        private IdolModel _idolModel = null;

        /// <summary>
        /// Holds the subscriptions made in Init, the delayed collision subscription and pending
        /// message timers, so one Clear cancels them together.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public void Init(IdolModel idolModel, SkeletonDataAssetGenerator skeletonDataAssetGenerator, MotionEffectGenerator motionEffectGenerator)
        {
            _idolModel = idolModel;

            //キャラの設定
            _yellEffect.Init(_idolModel.CharaProfileId);

            //初期表示に必要な処理
            _idolModel.SpineSource.Subscribe(e =>
            {
                // A null source means the Spine data is not loaded yet, so the model is asked to
                // load it. When a source value arrives, the other branch builds the skeleton and
                // then reports the BoxCollider size back to the model.
                if (e == null)
                {
                    idolModel.LoadSpineResource();
                }
                else
                {
                    //骨格アニメーション初期化必要
                    _spineAnimator.Init(skeletonDataAssetGenerator.Generate(e.Texture, e.Atlas, e.Json), motionEffectGenerator);
                    //サイズをモデルに通知
                    _idolModel.Size = GetComponent<BoxCollider>().size;
                }
            }).AddTo(_disposables);
            // Both the motion list and single motion changes go straight to the animator.
            _idolModel.MotionList.Subscribe(_spineAnimator.SetMotions).AddTo(_disposables);
            //バブル吹き出しの設定
            _idolModel.OnMessageChanged.Where(e => !string.IsNullOrEmpty(e)).Subscribe(OnMessageChanged).AddTo(_disposables);//親通知
            // Bubble visibility follows ShowMessage. OnMessageChanged sets it to true before
            // writing text, and null or empty messages are filtered out first, so they never
            // reopen the bubble.
            _idolModel.ShowMessage.Subscribe(_message.gameObject.SetActive).AddTo(_disposables);//子通知

            //位置管理
            _idolModel.OnMoveAsObservable.Subscribe(e => OnMove(e)).AddTo(_disposables);//親通知
            // Drag deltas from OnMoveAsObservable move the avatar through OnMove, while auto-move
            // events only switch the animator into its auto-move mode.
            _idolModel.OnAutoMove.Subscribe(_ => _spineAnimator.SetAutoMove()).AddTo(_disposables);//子通知

            // ActiveShadow and Located both write the shadow's active state, so whichever emitted
            // last decides whether it shows.
            _idolModel.ActiveShadow.Subscribe(_shadow.SetActive).AddTo(_disposables);
            _idolModel.SortingOrder.Subscribe(e => OnUpdateSortingOrder(e)).AddTo(_disposables);
            // Position is the single source for the transform; OnMove writes Position rather than
            // the transform, so the model sees every change.
            _idolModel.Position.Subscribe(e => transform.position = e).AddTo(_disposables);
            _idolModel.Located.Subscribe(_shadow.SetActive).AddTo(_disposables);
            // Locating true plays the PICKUP_IN motion and false plays PICKUP_OUT.
            _idolModel.Locating.Subscribe(e => OnUpdateLocating(e)).AddTo(_disposables);

            //Yellアニメーション
            _idolModel.ExpMax.Subscribe(_yellEffect.SetExpMaxAnimation).AddTo(_disposables);
            // SkipLatestValueOnSubscribe drops the value held at subscription, so Init itself
            // plays no tap sound; only later changes do.
            _idolModel.TapSe.SkipLatestValueOnSubscribe().Subscribe(e => PlayTapSe(e)).AddTo(_disposables);

            //Avatar状況の変更
            _idolModel.Motion.Subscribe(e => _spineAnimator.SetMotion(e.Item1, e.Item2)).AddTo(_disposables);
            //好感度MAXの変更
            _idolModel.OnResetSkin.Subscribe(_ => _spineAnimator.ResetSkin()).AddTo(_disposables);
            //リビングでの変更
            _spineAnimator.LiveMotion.Subscribe(e => _idolModel.LiveMotion = e).AddTo(_disposables);

            //イベント系の設定
            _avatarEventTrigger.OnClickAsObservable.Subscribe(_ => _idolModel.TapAction()).AddTo(_disposables);
            // A click runs the model's tap action. Drag start, each drag delta and drag end map to
            // StartMove, Move and EndMove, in that order.
            _avatarEventTrigger.OnDragStartAsObservable.Subscribe(_ => _idolModel.StartMove()).AddTo(_disposables);
            _avatarEventTrigger.OnDragAsObservable.Subscribe(_idolModel.Move).AddTo(_disposables);
            _avatarEventTrigger.OnDragEndAsObservable.Subscribe(_ => _idolModel.EndMove()).AddTo(_disposables);

            //アイドルの衝突検知
            StartCoroutine(SetCollisionDetectorCoroutine());
            // Collisions reach the model through ForceMove once the delayed subscription is
            // active, and the model's OnForceMove output is forwarded to the animator.
            _idolModel.OnForceMove.Subscribe(_spineAnimator.FoceMove).AddTo(_disposables);

            //食事の開始
            _idolModel.OnYell.Subscribe(e => StartCoroutine(YellCoroutine(e))).AddTo(_disposables);

            // Every frame, the current world position is passed to the model's Update.
            this.UpdateAsObservable().Subscribe(_ => _idolModel.Update(transform.position)).AddTo(_disposables);
        }

        /// <summary>
        /// Waits one second after Init before listening for trigger collisions, so overlaps during
        /// that first second are not reported. The subscription joins _disposables like the rest.
        /// </summary>
        private IEnumerator SetCollisionDetectorCoroutine()
        {
            yield return new WaitForSeconds(1);//1秒後に判定開始、st時間調整していい
            _collisionDetector.OnTriggerEnterAsObservable.Subscribe(_idolModel.ForceMove).AddTo(_disposables);
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="delta"></param>
        private void OnMove(Vector2 delta)
        {
            var dh = this.transform.position;
            // The drag delta is in screen pixels, so the position goes to screen space, gets the
            // delta added and is converted back. For example, screen point (100, 200) with delta
            // (5, -3) becomes (105, 197). The Vector2 drops z, so the point converts back with z =
            // 0.
            Vector2 newPosiotion = UICamera.currentCamera.WorldToScreenPoint(dh);
            newPosiotion = newPosiotion + delta;
            //リアルタイムでドキドキメーターの表示が切り替わるためイベント通知もセットで書く
            //各内部モデルで例外が出ないように配慮は必要
            _idolModel.Position.Value = UICamera.currentCamera.ScreenToWorldPoint(newPosiotion);
        }

        /// <summary>
        /// 発言が更新時
        /// </summary>
        private void OnMessageChanged(string message)
        {
            _idolModel.ShowMessage.Value = true;//吹き出しを出してから、文字の更新

            // After the text is set, the background's anchors are refreshed so it resizes to fit
            // the new message.
            _messageText.text = message;

            //サイズの調整
            _messageBG.UpdateAnchors();

            //一定時間後に次の処理を行う
            Observable.Timer(TimeSpan.FromSeconds(MST_CONFING.AVATAR_MESSAGE_DURATION_SECOND)).First().Subscribe(_ =>
            {
                // Once AVATAR_MESSAGE_DURATION_SECOND has elapsed, the model starts its next
                // message. The timer sits in _disposables, so Unsubscribe cancels a pending one.
                _idolModel.StartNextMessageLoop();
            }).AddTo(_disposables);
        }

        /// <summary>
        /// 重なる順位の変更
        /// </summary>
        private void OnUpdateSortingOrder(int sortingOrder)
        {
            // One order value is applied to the mesh, animator, yell effect and depth widget,
            // keeping every part of the avatar on the same layer.
            _meshRenderer.sortingOrder = sortingOrder;
            _spineAnimator.SetSortingOrder(sortingOrder);
            _yellEffect.SetSortingOrder(sortingOrder);
            // The message panel then gets the next value up: order 10 puts the avatar at 10 and
            // the bubble at 11, so the bubble draws above its own avatar. The prefix increment
            // only changes the local copy.
            _widgetForDepth.depth = sortingOrder;

            //下地から挿入しないと、UIのSortingOrderに追いつかない可能性があるのでこのようにしている
            //ImageButtonなら不具合は起きないが、テクスチャが表示されないとき対策のため
            _message.sortingOrder = ++sortingOrder;
        }

        /// <summary>
        /// リビングモーションの開始
        /// </summary>
        private void OnLiveMotionChanged(SITUATION situation)
        {
            // Resets the skin before switching motion, the same two steps that OnResetSkin and
            // Motion trigger separately in Init.
            _spineAnimator.ResetSkin();//スキーニング初期化
            _spineAnimator.SetMotion(situation, true);
        }

        private void ShowLvUpModal(string message)
        {
            // Shows a one-button dialog with the message; confirming it puts the animator back
            // into auto-move.
            DialogManager
                .Show<ButtonStandardDialogController>()
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                .SetMessage(message)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ => _spineAnimator.SetAutoMove());
        }

        /// <summary>
        /// アクティブ化した時に、接着位置の更新が行われる
        /// </summary>
        private void OnUpdateLocating(bool locating)
        {
            //Pickupの更新
            var situation = locating ? SITUATION.PICKUP_IN : SITUATION.PICKUP_OUT;
            _spineAnimator.SetMotion(situation, true);
        }

        /// <summary>
        /// モデルの購読を停止する
        /// </summary>
        public void Unsubscribe()
        {
            // Clear disposes every subscription and pending timer but keeps the container usable;
            // the model and animator then drop their own subscriptions.
            _disposables.Clear();
            _idolModel.Unsubscribe();
            _spineAnimator.Unsubscribe();
        }

        /// <summary>
        /// あればならLvUPする
        /// </summary>
        private IEnumerator YellCoroutine(UserHallTopYellResponse yellResponse)
        {
            //食事のステートに変更
            _idolModel.State = new IdolModel.YellAnimation(_idolModel);

            //BGMEffectを始める
            _yellEffect.PlayYellAnimation();
            // Each animation step polls Animating once per frame and moves on only after the
            // effect finishes. States therefore advance strictly in order: YellAnimation,
            // GetYellPt, then either LvUp and AvatarLvUp or a plain wait, and finally EndYell.
            while (_yellEffect.Animating)
            {
                yield return null;
            }
            //獲得PtをPlayする
            _idolModel.State = new IdolModel.GetYellPt(_idolModel);

            // Plays the points animation with the model's PoolExp as it reads at this moment.
            _yellEffect.PlayGetYellPtAnimation(_idolModel.PoolExp);
            while (_yellEffect.Animating)
            {
                yield return null;
            }

            //LvUP処理
            if (yellResponse.LvUpFlg)
            {
                // The level-up path needs UserAvatarItemInfo in the response, since its Lv drives
                // the level-up animation below.
                _idolModel.State = new IdolModel.LvUp(_idolModel, yellResponse);

                //上に獲得したっぽいアニメーションで伸ばす
                yield return new WaitForSeconds(3);//Idoleが大きくなるようになるまで待つ

                _idolModel.State = new IdolModel.AvatarLvUp(_idolModel, yellResponse);//この中で、ServerSideのStatusが更新される

                //LvUpアニメーションを鳴らす
                _yellEffect.PlayLvUpAnimation(yellResponse.UserAvatarItemInfo.Lv);
                while (_yellEffect.Animating)
                {
                    yield return null;
                }

                //メッセージの表示
                if (!string.IsNullOrEmpty(yellResponse.ModalMessage))
                {
                    // The confirm dialog is not awaited, so EndYell is set right after it opens.
                    DialogManager.Show<ButtonStandardDialogController>()
                       .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
                       .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE)
                       .SetMessage(yellResponse.ModalMessage);
                }
            }
            else
            {
                //Lvあがらない時、終わりまで少しだけ余白入れる
                yield return new WaitForSeconds(_yellEffect.GetYellAnimationDuration());
            }

            //食事終了のステートに変更
            _idolModel.State = new IdolModel.EndYell(_idolModel, yellResponse);
        }

        /// <summary>
        /// タップした時のSE再生
        /// </summary>
        private void PlayTapSe(APP_DEFINE.SE_ID seId)
        {
            // Plays the sound through the app audio manager for each TapSe value that arrives
            // after Init.
            AppMgrs.audio.PlaySe(seId);
        }

        private void OnDestroy()
        {
            // Destroying the object releases the same subscriptions as an explicit Unsubscribe
            // call.
            Unsubscribe();

            _spineAnimator.Unsubscribe();
        }

        public void OnTapYellStar()
        {
            // Gives the yell star the same effect as clicking the avatar.
            _idolModel.TapAction();
        }
    }
}
