/*
 * Turns raw click and drag callbacks into observable streams, using _event to drop a click that
 * belongs to a drag. Each subject is created lazily by its property, and a callback emits only
 * when that subject exists.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    public class AvatarEventTrigger : MonoBehaviour
    {
        [System.Flags]
        enum Event
        {
            None,
            Click = 1 << 0,
            Drag = 1 << 1,
        }
        Event _event;

        Subject<Unit> _onClick;
        Subject<Unit> _onDragStart;
        Subject<Vector2> _onDrag;
        Subject<Unit> _onDragEnd;

        public IObservable<Unit> OnClickAsObservable => _onClick ?? (_onClick = new Subject<Unit>());
        public IObservable<Unit> OnDragStartAsObservable => _onDragStart ?? (_onDragStart = new Subject<Unit>());
        public IObservable<Vector2> OnDragAsObservable => _onDrag ?? (_onDrag = new Subject<Vector2>());
        public IObservable<Unit> OnDragEndAsObservable => _onDragEnd ?? (_onDragEnd = new Subject<Unit>());

        public void OnClick()
        {
            // Clicks are dropped while the Drag flag is set; nothing sets the Click flag, so only
            // Drag matters here.
            if((_event & Event.Drag) != Event.None)
            {
                return;
            }
            if (_onClick != null)
            {
                _onClick.OnNext(Unit.Default);
            }
        }

        public void OnDragStart()
        {
            // Drag is recorded only when a drag-start subscriber exists, and OnDrag and OnDragEnd
            // forward only in that state.
            _event = Event.None;
            if (_onDragStart != null)
            {
                _event = _event | Event.Drag;
                _onDragStart.OnNext(Unit.Default);
            }
        }

        public void OnDrag(Vector2 delta)
        {
            if (_onDrag != null && _event == Event.Drag)
            {
                _onDrag.OnNext(delta);
            }
        }

        public void OnDragEnd()
        {
            // The flag is cleared only here and only when a drag-end subscriber exists. Otherwise
            // it stays Drag, blocking clicks, until the next OnDragStart resets it.
            if (_onDragEnd != null && _event == Event.Drag)
            {
                _event = Event.None;
                _onDragEnd.OnNext(Unit.Default);
            }
        }
    }
}
