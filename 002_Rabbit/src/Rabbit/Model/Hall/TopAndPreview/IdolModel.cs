/*
 * Holds the screen state of one placed idol avatar for the hall top, preview, music-select and
 * live screens, and reports it to views through reactive properties and subjects. SetMode records
 * the mode and installs one of the nested state objects. The State setter first disposes every
 * subscription held in _disposables and then runs the new state's Execute. Top runs the message
 * loop and experience gain, and switches to ExpMaxState once experience is full. The public yell
 * states are installed from outside and end in EndYell, which returns to Top. Dragging, focus and
 * ForceMove only act in their own mode, which is read from _mode.
 */
using System.Collections.Generic;
using System.Linq;
using Rabbit.Hall;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class IdolModel : IAvatarSetSerializer
    {
        /// <summary>
        /// Only the State setter assigns this, and it runs Execute straight after.
        /// </summary>
        private IAvatarState _myState;
        /// <summary>
        /// The last mode passed to SetMode. TapAction, the drag methods, SetFocus and ForceMove
        /// check this field, not the state object.
        /// </summary>
        private MODE _mode;

        private readonly MstAvatarItem _mstAvatarItem;
        private readonly IAvatarMessage _avatarMessage;
        private readonly IAvatarYell _avatarYell;
        private readonly IAvatarLvUp _avatarLvUp;
        private readonly IUserHallTopYellRepository _yellRepository;
        private readonly IInputGuardModel _inputGuardModel;

        /// <summary>
        /// The placement record. UpdateData and OverwriteData replace it, and Reset clears it to
        /// null.
        /// </summary>
        private UserHallTopIndexResponse.AvatarSet.Body _bodyResponse;

        /// <summary>
        /// Only SetFocus writes this, and only while in PREVIEW.
        /// </summary>
        private readonly ReactiveProperty<bool> _focus = new ReactiveProperty<bool>();
        private readonly Subject<Unit> _autoMove = new Subject<Unit>();
        private readonly Subject<Vector2> _onMove = new Subject<Vector2>();
        private readonly Subject<bool> _onReset = new Subject<bool>();
        private readonly Subject<string> _onMessageChanged = new Subject<string>();
        private readonly Subject<Vector2> _onForceMove = new Subject<Vector2>();
        private readonly Subject<Unit> _onResetSkin = new Subject<Unit>();
        private readonly Subject<UserHallTopYellResponse> _yell = new Subject<UserHallTopYellResponse>();

        private readonly ReactiveProperty<UserHallTopIndexResponse.UserAvatarItemInfo> _userAvatarItemInfo;
        private readonly ReactiveProperty<bool> _located;
        private readonly ReactiveProperty<bool> _locating = new ReactiveProperty<bool>();
        private readonly ReactiveProperty<int> _sortingOrder = new ReactiveProperty<int>();
        private readonly ReactiveProperty<Vector2> _position = new ReactiveProperty<Vector2>();
        /// <summary>
        /// A pair of motion and loop flag. SetMotion and TapAction use SetValueAndForceNotify, so
        /// replaying the same pair still reaches subscribers, which a plain assignment of an equal
        /// value would not.
        /// </summary>
        private readonly ReactiveProperty<Tuple<SITUATION, bool>> _motion = new ReactiveProperty<Tuple<SITUATION, bool>>();
        private readonly ReactiveProperty<bool> _activeShadow;
        private ReactiveProperty<bool> _showMessage = new ReactiveProperty<bool>();
        private readonly ReactiveProperty<SpineResource> _spineSource;
        private readonly ReactiveProperty<List<int>> _motionList;
        /// <summary>
        /// Starts as NONE. Taps force-notify, so the same sound effect plays again on every tap.
        /// </summary>
        private ReactiveProperty<APP_DEFINE.SE_ID> _tapSe = new ReactiveProperty<APP_DEFINE.SE_ID>(APP_DEFINE.SE_ID.NONE);

        /// <summary>
        /// Subscriptions owned by the current state. Each State assignment clears them, so anything
        /// added here only lives until the next state change.
        /// </summary>
        private CompositeDisposable _disposables = new CompositeDisposable();

        public IdolModel(
            MstAvatarItem mstAvatarItem,
            UserHallTopIndexResponse.AvatarSet.Body bodyResponse,
            UserHallTopIndexResponse.UserAvatarItemInfo userAvatarItemInfo,
            SpineResource spineSource,
            IInputGuardModel inputGuardModel,
            IAvatarMessage avatarMessage,
            IAvatarYell avatarYell,
            IAvatarLvUp avatarLvUp,
            IUserHallTopYellRepository yellRepository
        )
        {
            _mstAvatarItem = mstAvatarItem;
            _bodyResponse = bodyResponse;
            _inputGuardModel = inputGuardModel;
            _avatarMessage = avatarMessage;
            _avatarYell = avatarYell;
            _avatarLvUp = avatarLvUp;
            _yellRepository = yellRepository;

            _spineSource = new ReactiveProperty<SpineResource>(spineSource);
            // The located flag and the shadow both start true only when a placement record was
            // given.
            _located = new ReactiveProperty<bool>(_bodyResponse != null);
            _activeShadow = new ReactiveProperty<bool>(_bodyResponse != null);
            // userAvatarItemInfo must not be null, since its MotionList is read here.
            _motionList = new ReactiveProperty<List<int>>(userAvatarItemInfo.MotionList);
            _userAvatarItemInfo = new ReactiveProperty<UserHallTopIndexResponse.UserAvatarItemInfo>(userAvatarItemInfo);
        }

        public int AvatarItemID => _mstAvatarItem.AvatarItemID;

        public int CharaProfileId => _mstAvatarItem.CharaProfileID;

        public Vector2 Size { get; set; }

        public float ExpPercent => _avatarYell.ExpPercent;

        public int PoolExp => _avatarYell.PoolExp;

        public bool LiveMotion { get; set; }

        public bool CanDrag { get; private set; }

        public IReadOnlyReactiveProperty<bool> Focus => _focus;

        public IObservable<Unit> OnAutoMove => _autoMove;

        public IObservable<Vector2> OnMoveAsObservable => _onMove;

        public IObservable<Unit> OnResetSkin => _onResetSkin;

        public IObservable<bool> OnReset => _onReset;

        public IObservable<string> OnMessageChanged => _onMessageChanged;

        public IObservable<Vector2> OnForceMove => _onForceMove;

        public IObservable<UserHallTopYellResponse> OnYell => _yell;

        public IReactiveProperty<bool> Located => _located;

        public IReadOnlyReactiveProperty<bool> Locating => _locating;

        public IReadOnlyReactiveProperty<bool> ActiveShadow => _activeShadow;

        public IReactiveProperty<int> SortingOrder => _sortingOrder;

        public IReactiveProperty<Vector2> Position => _position;

        public IReadOnlyReactiveProperty<UserHallTopIndexResponse.UserAvatarItemInfo> UserAvatarItemInfo => _userAvatarItemInfo;

        public IReactiveProperty<bool> ShowMessage => _showMessage;

        public IReadOnlyReactiveProperty<SpineResource> SpineSource => _spineSource;

        public IReadOnlyReactiveProperty<Tuple<SITUATION, bool>> Motion => _motion;

        public IReadOnlyReactiveProperty<bool> ExpMax => _avatarYell.ExpMax;

        public IReadOnlyReactiveProperty<List<int>> MotionList => _motionList;

        public IReadOnlyReactiveProperty<APP_DEFINE.SE_ID> TapSe => _tapSe;

        /// <summary>
        /// The setter is write-only. It clears before assigning, so the old state's subscriptions
        /// end before the new state adds its own. If this ran after Execute, it would drop the new
        /// ones instead.
        /// </summary>
        public IAvatarState State
        {
            set
            {
                _disposables.Clear();
                _myState = value;
                _myState.Execute();
            }
        }

        /// <summary>
        /// The Vector3 is narrowed to a Vector2, so z is dropped.
        /// </summary>
        public void Update(Vector3 position)
        {
            _position.Value = position;
        }

        /// <summary>
        /// A mode with no case below still updates _mode but keeps the previous state object and
        /// its subscriptions.
        /// </summary>
        public void SetMode(MODE mode)
        {
            _mode = mode;
            switch (mode)
            {
                case MODE.TOP:
                    State = new Top(this);
                    return;
                case MODE.PREVIEW:
                    State = new Preview(this);
                    return;
                case MODE.MUSIC_SELECT:
                    State = new MusicSelect(this);
                    return;
                case MODE.HALL_LIVE_START:
                    State = new LiveStart(this);
                    return;
                case MODE.HALL_LIVE_END:
                    State = new LiveEnd(this);
                    return;
            }
        }

        /// <summary>
        /// In TOP, a tap first closes an open message. Otherwise, with full experience it requests
        /// a yell, and without it it plays the tap motion. In PREVIEW it focuses the avatar. Other
        /// modes ignore taps.
        /// </summary>
        public void TapAction()
        {
            switch (_mode)
            {
                case MODE.TOP:
                    // テキストを閉じるだけ
                    if (_showMessage.Value)
                    {
                        _showMessage.Value = false;
                        // 経験値がMaxの場合には、強制的にメッセージを経験値報酬受け取りのものにする
                    }
                    else if (_avatarYell.ExpMax.Value)
                    {
                        _tapSe.SetValueAndForceNotify(APP_DEFINE.SE_ID.HALL_TAP_MEMBER);
                        _motion.SetValueAndForceNotify(Tuple.Create(SITUATION.STANDBY, true));
                        // The result selector (a, b) => a waits until the unlocked effect
                        // resources are cached, then passes the yell response itself on.
                        _yellRepository.GetResponse(AvatarItemID)
                            .SelectMany(
                                e => Rabbit.Hall.AvatarCache.GetInstance().CacheAvatarEffectAsObservable(e.GetUnlockedEffectResourceIdList()),
                                (a, b) => a)
                            .Subscribe(
                                e =>
                                {
                                    // The item info and motion list are updated before OnYell
                                    // fires, so its subscribers already see the new data.
                                    _userAvatarItemInfo.Value = e.UserAvatarItemInfo;
                                    _motionList.Value = _userAvatarItemInfo.Value.MotionList;
                                    Cache.yellPointNotifyDate = e.FireDate;

                                    _yell.OnNext(e);
                                }
                            )
                            .AddTo(_disposables);
                    }
                    else
                    {
                        _tapSe.SetValueAndForceNotify(APP_DEFINE.SE_ID.HALL_TAP_MEMBER);
                        _motion.SetValueAndForceNotify(Tuple.Create(SITUATION.TAP, false));
                    }

                    break;
                case MODE.PREVIEW:
                    _tapSe.SetValueAndForceNotify(APP_DEFINE.SE_ID.DONE);
                    SetFocus(true);
                    break;
            }
        }

        /// <summary>
        /// The hit rectangle has its bottom edge at the avatar's screen position and is centred on
        /// it horizontally. For example, a screen position of (500, 300) and a Size of (100, 200)
        /// give x from 450 to 550 and y from 300 to 500. It also stores the result in CanDrag,
        /// which is false outside PREVIEW.
        /// </summary>
        public bool ContainsDragStartPosition(Vector2 dragStartPosition)
        {
            CanDrag = false;
            if (_mode == MODE.PREVIEW)
            {
                var pos = Camera.main.WorldToScreenPoint(_position.Value);
                var rect = new Rect(pos.x - Size.x / 2f, pos.y, Size.x, Size.y);
                CanDrag = rect.Contains(dragStartPosition);
            }

            return CanDrag;
        }

        public void StartMove()
        {
            if (_mode == MODE.PREVIEW)
            {
                // 1px = ?pt
                // この値を元に
                // 半アバター分(50) + 現実のpx（現在位置） を ptに変換する.
                // この状態で、現実のpxに加算しているイメージでOK
                var touchPosition = UICamera.lastTouchPosition;
                // pixel is screen pixels per content unit. For example, if Screen.height is twice
                // CONTENT_MIN.y and Size.y is 100, the touch point moves down by (100 + 50) * 2 =
                // 300 pixels.
                var pixel = Screen.height / APP_DEFINE.SCREEN.CONTENT_MIN.y;
                touchPosition.y -= (Size.y + 50) * pixel;
                var position = Camera.main.ScreenToWorldPoint(touchPosition);

                // Switching to the drag motion, hiding the shadow and marking the avatar as
                // locating all happen before the position jumps to the adjusted touch point.
                _motion.Value = Tuple.Create(SITUATION.DRAG, true);
                _locating.Value = true;
                _activeShadow.Value = false;
                _position.Value = position;
            }
        }

        /// <summary>
        /// The model keeps _position as it is here and only forwards the delta to subscribers.
        /// </summary>
        public void Move(Vector2 delta)
        {
            if (_mode == MODE.PREVIEW)
                _onMove.OnNext(delta);
        }

        public void EndMove()
        {
            if (_mode == MODE.PREVIEW)
            {
                var touchPosition = UICamera.lastTouchPosition;
                var pixel = Screen.height / APP_DEFINE.SCREEN.CONTENT_MIN.y;
                // This uses the same offset as StartMove, so the drop point matches the way the
                // avatar was picked up.
                touchPosition.y -= (Size.y + 50) * pixel;
                _position.Value = Camera.main.ScreenToWorldPoint(touchPosition);
                _motion.Value = Tuple.Create(SITUATION.STANDBY, true);
                // A plain assignment, so if the value is already HALL_LOCATED, subscribers get no
                // new notification.
                _tapSe.Value = APP_DEFINE.SE_ID.HALL_LOCATED;
                _locating.Value = false;
                _activeShadow.Value = true;
            }
        }

        public void ForceMove(Vector2 delta)
        {
            if (_mode == MODE.TOP)
                _onForceMove.OnNext(delta);
        }

        public void SetPosition(Vector2 position)
        {
            _position.Value = position;
        }

        /// <summary>
        /// Unplaces the avatar and restarts experience gain. It also stops messages and emits the
        /// located flag, which is always false at this point.
        /// </summary>
        public void Reset()
        {
            _bodyResponse = null;
            _located.Value = false;
            _avatarYell.StartExpUp();
            _avatarMessage.StopMessageLoop();
            _onReset.OnNext(_located.Value);
        }

        public void LoadSpineResource()
        {
            // The result arrives through a callback, so SpineSource changes only when AvatarCache
            // invokes it.
            AvatarCache.GetInstance().GetAvatar<SpineResource>(_mstAvatarItem.AvatarItemID, resource => _spineSource.Value = resource);
        }

        public void UpdateExp(UserHallTopIndexResponse.UserAvatarItemInfo userAvatarItemInfo)
        {
            // Resets the yell component from the level, experience date and temporary gauge in the
            // given info.
            _avatarYell.Reset(userAvatarItemInfo.Lv, userAvatarItemInfo.ExpDeriverDate, userAvatarItemInfo.ExpTmpGauge);
        }

        /// <summary>
        /// Unlike the constructor, this does not change ActiveShadow.
        /// </summary>
        public void UpdateData(UserHallTopIndexResponse.AvatarSet.Body body)
        {
            _bodyResponse = body;
            _located.Value = body != null;
        }

        /// <summary>
        /// Rebuilds the stored record from the current located flag. The record carries only the
        /// item ID, with no position.
        /// </summary>
        public void OverwriteData()
        {
            if (_located.Value)
                _bodyResponse = new UserHallTopIndexResponse.AvatarSet.Body(AvatarItemID);
            else
                _bodyResponse = null;
        }

        /// <summary>
        /// Returns null rather than an empty list when the avatar is not located.
        /// </summary>
        public List<UserHallTopIndexResponse.AvatarSet.Body> ToBody()
        {
            List<UserHallTopIndexResponse.AvatarSet.Body> body = null;
            if (_located.Value)
            {
                body = new List<UserHallTopIndexResponse.AvatarSet.Body>(1);
                body.Add(new UserHallTopIndexResponse.AvatarSet.Body(AvatarItemID));
            }

            return body;
        }

        public void SetMotion(SITUATION situation, bool loop)
        {
            _motion.SetValueAndForceNotify(Tuple.Create(situation, loop));
        }

        /// <summary>
        /// Ignored outside PREVIEW, so focus can only change on the preview screen.
        /// </summary>
        public void SetFocus(bool focus)
        {
            if (_mode == MODE.PREVIEW)
                _focus.Value = focus;
        }

        public void StartNextMessageLoop()
        {
            // Hides any shown message before the loop restarts.
            _showMessage.Value = false;
            _avatarMessage.StartMessageLoop();
        }

        public void ResetSkin()
        {
            _onResetSkin.OnNext(Unit.Default);
        }

        /// <summary>
        /// Releases the yell and message components. The subscriptions in _disposables are left as
        /// they are.
        /// </summary>
        public void Unsubscribe()
        {
            _avatarYell.Unsubscribe();
            _avatarMessage.Unsubscribe();
        }

        /// <summary>
        /// Sets up the normal top-screen behaviour: forwarding message changes, the message loop,
        /// an auto-move signal and experience gain.
        /// </summary>
        private class Top : IAvatarState
        {
            private readonly IdolModel _context;

            public Top(IdolModel context)
            {
                _context = context;
            }

            public void Execute()
            {
                _context._avatarMessage.OnMessageChaged
                    .Subscribe(_context._onMessageChanged.OnNext)
                    .AddTo(_context._disposables);

                _context._avatarMessage.StartMessageLoop();

                _context._autoMove.OnNext(Unit.Default);

                // At or above MaxLv, experience gain does not start and this state never moves to
                // ExpMaxState.
                if (_context._avatarYell.Lv < _context._mstAvatarItem.MaxLv)
                {
                    _context._avatarYell.StartExpUp();

                    // 経験値満タンを受け取っていない状態を維持する
                    _context._avatarYell.ExpMax
                        .Where(e => e)
                        .Subscribe(_ => _context.State = new ExpMaxState(_context))
                        .AddTo(_context._disposables);
                }
            }
        }

        private class ExpMaxState : IAvatarState
        {
            private readonly IdolModel _context;

            public ExpMaxState(IdolModel context)
            {
                _context = context;
            }

            /// <summary>
            /// Hides messages and stops their loop. After this, TapAction takes the yell branch
            /// because it reads ExpMax directly.
            /// </summary>
            public void Execute()
            {
                _context._showMessage.Value = false;
                _context._avatarMessage.StopMessageLoop();
            }
        }

        /// <summary>
        /// TOPの経験値を受け取る時の見栄え調整用
        /// </summary>
        public class YellAnimation : IAvatarState
        {
            private readonly IdolModel _context;

            public YellAnimation(IdolModel context)
            {
                _context = context;
            }

            /// <summary>
            /// Blocks input for the yell sequence until EndYell releases it. This needs Guard's
            /// runtime type to be ReactiveProperty&lt;bool&gt;, or the cast throws.
            /// </summary>
            public void Execute()
            {
                ((ReactiveProperty<bool>)_context._inputGuardModel.Guard).Value = true;
            }
        }

        /// <summary>
        /// 経験値を取得したデコアニメーション部分
        /// </summary>
        public class GetYellPt : IAvatarState
        {
            private readonly IdolModel _context;

            public GetYellPt(IdolModel context)
            {
                _context = context;
            }

            /// <summary>
            /// Stops experience build-up so the gauge does not move while the collected points are
            /// shown.
            /// </summary>
            public void Execute()
            {
                // 経験値の積み上げを止める
                _context._avatarYell.StopExpUp();

                // どのアバターか分かるように少し笑ってもらう
                _context.SetMotion(SITUATION.APPEAL, true);
            }
        }

        /// <summary>
        /// 経験値を取得してレベルアップしたデコアニメーション部分
        /// </summary>
        public class LvUp : IAvatarState
        {
            private readonly IdolModel _context;
            private readonly UserHallTopYellResponse _response;

            public LvUp(IdolModel context, UserHallTopYellResponse response)
            {
                _context = context;
                _response = response;
            }

            public void Execute()
            {
                // The previous level is read from _avatarYell, which EndYell only resets later, so
                // it still holds the level from before the yell.
                var prevLv = _context._avatarYell.Lv;
                var nowLv = _response.UserAvatarItemInfo.Lv;
                _context._avatarLvUp.SetOpen(true);
                _context._avatarLvUp.NotifyAnimation(_context._mstAvatarItem.CharaProfileID, prevLv, nowLv);
            }
        }

        /// <summary>
        /// Lvアップして体力も戻したタイミング
        /// </summary>
        public class AvatarLvUp : IAvatarState
        {
            private readonly IdolModel _context;

            public AvatarLvUp(IdolModel context, UserHallTopYellResponse response)
            {
                _context = context;
            }

            /// <summary>
            /// Closes the level-up display that LvUp opened.
            /// </summary>
            public void Execute()
            {
                _context._avatarLvUp.SetOpen(false);
            }
        }

        /// <summary>
        /// 全てのYellの処理が終わった部分
        /// </summary>
        public class EndYell : IAvatarState
        {
            private readonly IdolModel _context;
            private readonly UserHallTopYellResponse _response;

            public EndYell(IdolModel context, UserHallTopYellResponse response)
            {
                _context = context;
                _response = response;
            }

            /// <summary>
            /// Releases the input guard and applies the response's item info. It resets the yell
            /// component before returning to Top, so Top's MaxLv check sees the new level.
            /// </summary>
            public void Execute()
            {
                ((ReactiveProperty<bool>)_context._inputGuardModel.Guard).Value = false;
                _context._userAvatarItemInfo.Value = _response.UserAvatarItemInfo;
                // この時点のレスポンスのexpはapi+yell済みのexp値となっている. 差している時間partはTopにて
                _context._avatarYell.Reset(_response.UserAvatarItemInfo.Lv, _response.UserAvatarItemInfo.ExpDeriverDate, _response.UserAvatarItemInfo.ExpTmpGauge);

                _context.State = new Top(_context);
            }
        }

        private class Preview : IAvatarState
        {
            private readonly IdolModel _context;

            public Preview(IdolModel context)
            {
                _context = context;
            }

            /// <summary>
            /// Clears messages, the skin and experience gain, so the preview shows a still avatar
            /// in the standby loop.
            /// </summary>
            public void Execute()
            {
                _context._showMessage.Value = false;
                _context.ResetSkin();
                _context._avatarMessage.StopMessageLoop();
                _context.SetMotion(SITUATION.STANDBY, true);
                _context._avatarYell.StopExpUp();
            }
        }

        private class MusicSelect : IAvatarState
        {
            private readonly IdolModel _context;

            public MusicSelect(IdolModel context)
            {
                _context = context;
            }

            /// <summary>
            /// Only experience gain is stopped. Messages and motion are left unchanged.
            /// </summary>
            public void Execute()
            {
                _context._avatarYell.StopExpUp();
            }
        }

        private class LiveStart : IAvatarState
        {
            private readonly IdolModel _context;

            public LiveStart(IdolModel context)
            {
                _context = context;
            }

            /// <summary>
            /// Hides and stops messages and resets the skin before a live starts. Experience gain
            /// is not touched.
            /// </summary>
            public void Execute()
            {
                _context._showMessage.Value = false;
                _context._avatarMessage.StopMessageLoop();
                _context.ResetSkin();
            }
        }

        private class LiveEnd : IAvatarState
        {
            private readonly IdolModel _context;

            public LiveEnd(IdolModel context)
            {
                _context = context;
            }

            /// <summary>
            /// Only hides the current message. The message loop is not stopped.
            /// </summary>
            public void Execute()
            {
                _context._showMessage.Value = false;
            }
        }
    }
}
