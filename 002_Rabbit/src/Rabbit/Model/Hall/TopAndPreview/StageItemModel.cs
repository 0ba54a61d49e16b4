/*
 * Holds the placement of one stage item: position, sorting order, facing direction and whether it
 * is placed. It is filled from a server body and written back in ToBody or OverwriteData.
 * StartMove, Move and EndMove drive a drag. On the first move of a drag, CorrectDragPivot can snap
 * the position once to a point from an external getter. SetEventPosition skips the next
 * correction, and EndMove and ResetCorrectVectorGetter re-arm it.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class StageItemModel : IAvatarSetSerializer
    {
        private const float TopDragSize = 200f;
        private const float CenterDragSize = 250f;
        private UserHallTopIndexResponse.AvatarSet.Body _bodyResponse;
        private readonly Subject<UniRx.Unit> _onMove = new Subject<UniRx.Unit>();
        private readonly ReactiveProperty<bool> _located;
        private readonly ReactiveProperty<int> _sortingOrder = new ReactiveProperty<int>();
        private readonly ReactiveProperty<Vector2> _position;
        private readonly ReactiveProperty<bool> _direction;
        private readonly ReactiveProperty<bool> _locating = new ReactiveProperty<bool>();
        private readonly Subject<bool> _activeParticle = new Subject<bool>();
        private readonly ReactiveProperty<bool> _focus = new ReactiveProperty<bool>();

        /// <summary>
        /// Supplies the snap position. While it is null, no correction happens.
        /// </summary>
        private Func<Vector2> _correctTouchPositionGetter;
        /// <summary>
        /// True once the current drag has been corrected, or when the position came from server
        /// data.
        /// </summary>
        private bool _isCorrect;
        /// <summary>
        /// Makes the next CorrectDragPivot call do nothing except clear this flag.
        /// </summary>
        private bool _isEvent;

        /// <summary>
        /// Any non-zero allowDirection counts as allowed. A placed item starts with _isCorrect
        /// true, so its first drag does not snap.
        /// </summary>
        public StageItemModel(int avatarItemID, int uniqueNumber, UserHallTopIndexResponse.AvatarSet.Body bodyResponse, int allowDirection)
        {
            AvatarItemID = avatarItemID;
            UniqueNumber = uniqueNumber;
            AllowDirection = allowDirection != 0;
            _located = new ReactiveProperty<bool>(bodyResponse != null);
            _bodyResponse = bodyResponse;
            _isCorrect = _located.Value;

            if (_located.Value)
            {
                _position = new ReactiveProperty<Vector2>(new Vector2(_bodyResponse.X, _bodyResponse.Y));
                _direction = new ReactiveProperty<bool>(_bodyResponse.Direction != 0);
                _sortingOrder = new ReactiveProperty<int>(_bodyResponse.Z);
            }
            else
            {
                _position = new ReactiveProperty<Vector2>();
                _direction = new ReactiveProperty<bool>();
                _sortingOrder = new ReactiveProperty<int>();
            }
        }

        public int AvatarItemID { get; private set; }

        public int UniqueNumber { get; private set; }

        public Vector2 Size { get; set; }

        public MODE Mode { get; set; }

        public bool AllowDirection { get; private set; }

        public bool CanDrag { get; private set; }

        public IObservable<UniRx.Unit> OnMoveAsObservable
        {
            get { return _onMove; }
        }

        public IReactiveProperty<bool> Located
        {
            get { return _located; }
        }

        public IReactiveProperty<int> SortingOrder
        {
            get { return _sortingOrder; }
        }

        public IReactiveProperty<Vector2> Position
        {
            get { return _position; }
        }

        public IReactiveProperty<bool> Direction
        {
            get { return _direction; }
        }

        public IReadOnlyReactiveProperty<bool> OnFocus
        {
            get { return _focus; }
        }

        public IReadOnlyReactiveProperty<bool> Locating
        {
            get { return _locating; }
        }

        public IObservable<bool> OnActiveParticle
        {
            get { return _activeParticle; }
        }

        public void SetCorrectTouchPositionGetter(Func<Vector2> getter)
        {
            _correctTouchPositionGetter = getter;
        }

        public void SetMode(MODE mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// Each call does one of three things: it consumes a pending event flag and returns, it
        /// does nothing if the drag is already corrected or no getter exists, or it snaps to the
        /// getter's position and marks the drag corrected.
        /// </summary>
        public void CorrectDragPivot()
        {
            if (_isEvent)
            {
                _isEvent = false;
                return;
            }

            if (_isCorrect || _correctTouchPositionGetter == null) return;
            _isCorrect = true;
            _position.Value = _correctTouchPositionGetter();
        }

        public void StartMove()
        {
            var touchPosition = UICamera.lastTouchPosition;
            // The touch is converted with UICamera.currentCamera, while the hit test uses
            // Camera.main.
            var position = UICamera.currentCamera.ScreenToWorldPoint(touchPosition);
            _locating.Value = true;
            _position.Value = position;
            // The raw touch position is set first, and this call may then replace it with the
            // corrected one.
            CorrectDragPivot();
        }

        public void Move(Vector2 delta)
        {
            CorrectDragPivot();
            _onMove.OnNext(Unit.Default);
        }

        public void EndMove()
        {
            CorrectDragPivot();
            _locating.Value = false;
            // Clearing the flag after every drag means that later drags of a placed item can snap
            // as well.
            _isCorrect = false;
        }

        public void SetFocus(bool focus)
        {
            if (Mode == MODE.PREVIEW)
                _focus.Value = focus;
        }

        public void Reset()
        {
            _bodyResponse = null;
            _located.Value = false;
        }

        public void Flip()
        {
            _direction.Value = !_direction.Value;
        }

        public void SetActiveParticle(bool active)
        {
            _activeParticle.OnNext(active);
        }

        public bool ContainsDragStartPosition(Vector2 dragStartPosition)
        {
            CanDrag = false;
            if (Mode == MODE.PREVIEW)
            {
                var pos = Camera.main.WorldToScreenPoint(_position.Value);
                // The hit box is centred horizontally on the item and extends upward from its
                // screen position. For example, a screen position of (400, 100) and a Size of (80,
                // 120) give x from 360 to 440 and y from 100 to 220.
                var rect = new Rect(pos.x - Size.x / 2, pos.y, Size.x, Size.y);
                CanDrag = rect.Contains(dragStartPosition);
            }

            return CanDrag;
        }

        /// <summary>
        /// A null body only clears the located flag. Position, order and direction keep their last
        /// values.
        /// </summary>
        public void UpdateData(UserHallTopIndexResponse.AvatarSet.Body body)
        {
            _bodyResponse = body;
            _located.Value = _bodyResponse != null;
            if (_located.Value)
            {
                _position.Value = new Vector2(_bodyResponse.X, _bodyResponse.Y);
                _sortingOrder.Value = _bodyResponse.Z;
                _direction.Value = _bodyResponse.Direction != 0;
                _isCorrect = true;
            }
        }

        public void OverwriteData()
        {
            // Convert.ToInt32 turns the direction into 1 for true and 0 for false, matching how
            // the constructor reads Direction.
            if (_located.Value)
                _bodyResponse = new UserHallTopIndexResponse.AvatarSet.Body(AvatarItemID, _position.Value.x, _position.Value.y, _sortingOrder.Value, Convert.ToInt32(_direction.Value));
            else
                _bodyResponse = null;
        }

        /// <summary>
        /// Returns null, not an empty list, when the item is not placed.
        /// </summary>
        public System.Collections.Generic.List<UserHallTopIndexResponse.AvatarSet.Body> ToBody()
        {
            System.Collections.Generic.List<UserHallTopIndexResponse.AvatarSet.Body> body = null;
            if (_located.Value)
            {
                body = new System.Collections.Generic.List<UserHallTopIndexResponse.AvatarSet.Body>(1);
                body.Add(new UserHallTopIndexResponse.AvatarSet.Body(AvatarItemID, _position.Value.x, _position.Value.y, _sortingOrder.Value, Convert.ToInt32(_direction.Value)));
            }

            return body;
        }

        /// <summary>
        /// Dropping the getter turns off pivot correction until a new getter is set.
        /// </summary>
        public void Unsubscribe()
        {
            _isCorrect = false;
            _correctTouchPositionGetter = null;
        }

        public void ResetCorrectVectorGetter()
        {
            _isCorrect = false;
        }

        /// <summary>
        /// Makes the next pivot correction do nothing, so a position set from outside is not
        /// overwritten.
        /// </summary>
        public void SetEventPosition()
        {
            _isEvent = true;
        }
    }
}
