/*
 * Classifies a press on an avatar icon as a click, long press, scroll or upward drag and publishes
 * each through lazily created subjects. OnPress(true) clears _event and starts a one-shot timer.
 * Whichever of the timer, the release or the first large enough drag sets _event first wins,
 * because the other paths return once it is non-None. Only an upward drag goes on to forward
 * deltas and a drag end, and _event stays set until the next press down.
 */
using System;
using System.Threading;

using UniRx;

using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    public class AvatarIconEventTrigger : MonoBehaviour
    {
        [SerializeField] float _longPressThreshold = 1;
        [SerializeField] float _dragThreshold = 5;
        [SerializeField] float _upAngle = 45;

 

        Subject<Unit> _onClick;
        Subject<Unit> _onLongPress;
        Subject<bool> _onScroll;
        Subject<Unit> _onDragUp;
        Subject<Vector2> _onDrag;
        Subject<Unit> _onDragEnd;

        public IObservable<Unit> OnClickAsObservable => _onClick ?? (_onClick = new Subject<Unit>());
        public IObservable<Unit> OnLongPressAsObservable => _onLongPress ?? (_onLongPress = new Subject<Unit>());
        public IObservable<bool> OnScrollAsObservable => _onScroll ?? (_onScroll = new Subject<bool>());
        public IObservable<Unit> OnDragUpAsObservable => _onDragUp ?? (_onDragUp = new Subject<Unit>());
        public IObservable<Vector2> OnDragAsObservable => _onDrag ?? (_onDrag = new Subject<Vector2>());
        public IObservable<Unit> OnDragEndAsObservable => _onDragEnd ?? (_onDragEnd = new Subject<Unit>());

        [Flags]
        enum Event
        {
            None = 0,
            Scroll = 1 << 0,
            DragUp = 1 << 1,
            LongPress = 1 << 2,
            Click = 1 << 3,
            Release = 1 << 4,
        }
        Event _event;
        IDisposable _longPressTimer;

        public void OnPress(bool isDown)
        {
            if (isDown)
            {
                _event = Event.None;
                // Any timer left from an earlier press is disposed so only the latest press can
                // fire a long press.
                _longPressTimer?.Dispose();
                _longPressTimer = Observable.Timer(TimeSpan.FromSeconds(_longPressThreshold)).First().Subscribe(e =>
                {
                    if(_event > Event.None)
                    {
                        return;
                    }
                    // A long press is claimed only when it has a subscriber. It also emits false
                    // on the scroll stream, which needs OnScrollAsObservable to have been read so
                    // that _onScroll exists.
                    if (_onLongPress != null)
                    {
                        _event = Event.LongPress;
                        _onLongPress.OnNext(Unit.Default);
                        _onScroll.OnNext(false);
                        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.HALL_CATEGORY_OPEN);
                    }
                });
            }
            else
            {
                if(_event > Event.None)
                {
                    return;
                }
                if (_onClick != null)
                {
                    _event = Event.Click;
                    _onClick.OnNext(Unit.Default);
                }
                // Release is set even after a click, so a drag after release stays unclassified
                // and the pending timer finds _event set and does nothing.
                _event = Event.Release;
            }
        }

        public void OnDrag(Vector2 delta)
        {
            if(_event == Event.None)
            {
                // Movement under _dragThreshold leaves the gesture open; with the default 5, a
                // delta of (3,3), length about 4.24, is ignored.
                if(delta.magnitude < _dragThreshold)
                {
                    return;
                }
                var angle = Vector2.Angle(delta, Vector2.up);
                // Vector2.Angle returns 0 to 180 degrees, so only angle < _upAngle decides. With
                // the default 45, (3,4) is about 36.9 degrees from up and becomes DragUp, while
                // (4,3) is about 53.1 degrees and becomes Scroll.
                _event = (-_upAngle < angle && angle < _upAngle) ? Event.DragUp : Event.Scroll;
                if ((_event & Event.DragUp) > Event.None)
                {
                    if (_onDragUp != null)
                    {
                        _onDragUp.OnNext(Unit.Default);
                    }
                }
                // The scroll stream gets true for a scroll and false for an upward drag; this also
                // needs _onScroll to exist.
                _onScroll.OnNext((_event & Event.Scroll) > Event.None);
            }
            else if((_event & Event.DragUp) > Event.None)
            {
                OnUpDrag(delta);
            }
        }

        void OnUpDrag(Vector2 delta)
        {
            if (_onDrag != null)
            {
                _onDrag.OnNext(delta);
            }
        }

        public void OnDragEnd()
        {
            if ((_onDragEnd != null && (_event & Event.DragUp) > Event.None))
            {
                _onDragEnd.OnNext(Unit.Default);
            }
        }

        void OnDestroy()
        {
            _longPressTimer?.Dispose();
        }
    }
}
