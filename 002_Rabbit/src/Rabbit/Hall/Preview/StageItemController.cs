/*
 * Turns UI callbacks on a stage item into UniRx streams. Click, drag begin and drag end emit Unit.
 * Drag turns the pointer delta into a target world position. Parent changes are forwarded from the
 * transform's own event.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

namespace Rabbit.Hall.Preview
{
    public class StageItemController : MonoBehaviour, IStageItemInput
    {
        private readonly Subject<Unit> _clickSubject = new Subject<Unit>();

        private readonly Subject<Unit> _dragBeginSubject = new Subject<Unit>();

        private readonly Subject<Vector3> _dragSubject = new Subject<Vector3>();

        private readonly Subject<Unit> _dragEndSubject = new Subject<Unit>();

        public IObservable<Unit> OnClickAsObservable() => _clickSubject;

        public IObservable<Unit> OnDragBeginAsObservable()
        {
            return _dragBeginSubject;
        }

        public IObservable<Vector3> OnDragAsObservable()
        {
            return _dragSubject;
        }

        public IObservable<Unit> OnDragEndAsObservable()
        {
            return _dragEndSubject;
        }

        public IObservable<Unit> OnParentChangedAsObservable() => this.OnTransformParentChangedAsObservable();

        public void OnClick()
        {
            _clickSubject.OnNext(Unit.Default);
        }

        public void OnDragBegin()
        {
            _dragBeginSubject.OnNext(Unit.Default);
        }

        /// <summary>
        /// The delta is in screen pixels. The item's position goes world to screen through the UI
        /// camera, the delta is added, and the result goes back to world; for example, screen (100,
        /// 200) with delta (5, −3) gives the world point under (105, 197). The screen z is kept, so
        /// depth does not change.
        /// </summary>
        public void OnDrag(Vector2 delta)
        {
            var screenPos = UICamera.mainCamera.WorldToScreenPoint(transform.position);
            screenPos += (Vector3) delta;
            var worldPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
            _dragSubject.OnNext(worldPos);
        }

        public void OnDragEnd()
        {
            _dragEndSubject.OnNext(Unit.Default);
        }
    }
    
    
    
}
