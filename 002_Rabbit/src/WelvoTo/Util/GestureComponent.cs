/*
 * Turns the shared Gesture event stream into tap and drag hooks for one collider object, for
 * subclasses to override. It subscribes on enable and unsubscribes on disable. It follows one drag
 * at a time by its index, and only drags and taps that start on this object pass the hit test.
 * Drag offsets are reported in local units as fractions of the source BoxCollider size.
 */
using UnityEngine;

namespace WelvoTo.Util
{
	[RequireComponent(typeof(BoxCollider))]
	[RequireComponent(typeof(Rigidbody))]
	public class GestureComponent : MonoBehaviour
	{
		public enum MODE
		{
			NONE,
			UPDOWN,
			SIDE,
		}

		[SerializeField]
		protected Transform source;

		[SerializeField]
		protected Camera eventCamera;

		private Vector2 dragStartPoint;

		private Vector3 sourceSize = Vector3.zero;
		private Vector3 SourceSize
		{
			get
			{
				// A zero vector counts as not yet read, so a zero-sized collider is read again on
				// every access.
				if ( sourceSize == Vector3.zero )
				{
					sourceSize = source.GetComponent<BoxCollider>().size;
				}
				return sourceSize;
			}
		}

		private Vector3 lossyScale = Vector3.zero;
		private Vector3 LossyScale
		{
			get
			{
				// Read once and cached, so later scale changes are not seen.
				if ( lossyScale == Vector3.zero )
				{
					lossyScale = transform.lossyScale;
				}
				return lossyScale;
			}
		}

		private Camera TargetCamera
		{
			get
			{
				if ( eventCamera != null )
				{
					return eventCamera;
				}
				// Falls back to a Camera in the parents and caches it in eventCamera.
				eventCamera = GetComponentInParent<Camera>();
				return eventCamera;
			}
		}

		/// <summary>
		/// -1 means no drag is being followed.
		/// </summary>
		private int currentDragIndex = -1;

		protected MODE dargStartMode
		{
			get;
			private set;
		}

		public void SetEventCamera( Camera eventCamera )
		{
			this.eventCamera = eventCamera;
		}

		void OnEnable()
		{
			this.dargStartMode = MODE.NONE;
			this.currentDragIndex = -1;

			Gesture.onShortTapE += OnShortTap;
			Gesture.onDraggingStartE += OnDraggingStart;
			Gesture.onDraggingE += OnDragging;
			Gesture.onDraggingEndE += OnDraggingEnd;
		}

		void OnDisable()
		{
			Gesture.onShortTapE -= OnShortTap;

			Gesture.onDraggingStartE -= OnDraggingStart;
			Gesture.onDraggingE -= OnDragging;
			Gesture.onDraggingEndE -= OnDraggingEnd;
		}

		protected virtual void OnDraggingStart( DragInfo dragInfo )
		{
			// A new drag is ignored while another is followed, so only the first one to hit this
			// object is tracked.
			if ( !currentDragIndex.Equals( -1 ) )
			{
				return;
			}

			if ( !IsHit( dragInfo.pos ) )
			{
				return;
			}

			// Subtracting the first delta makes the start point the position before the drag
			// began, so the offset includes that first movement.
			this.dragStartPoint = dragInfo.pos - dragInfo.delta;
			// The mode is fixed from the first delta and reset only when the drag ends.
			this.dargStartMode = GetMode( dragInfo.delta );
			
			var diffValue = DraggingDirection( dragInfo );
			EventDraggingStart( dragInfo, diffValue );
			
			currentDragIndex = dragInfo.index;
		}

		private MODE GetMode( Vector2 diff )
		{
			switch ( GestureCusom.GetDirection( diff ) )
			{
				case GestureCusom.DIRECTION.LEFT:
				case GestureCusom.DIRECTION.RIGHT:
					return MODE.SIDE;
				case GestureCusom.DIRECTION.UP:
				case GestureCusom.DIRECTION.DOWN:
					return MODE.UPDOWN;
				default:
					return MODE.NONE;
			}
		}

		private void OnDragging( DragInfo dragInfo )
		{
			if ( !dragInfo.index.Equals( currentDragIndex ) )
			{
				return;
			}

			var diffValue = DraggingDirection( dragInfo );

			EventDragging( dragInfo, diffValue );
		}

		protected virtual void OnDraggingEnd( DragInfo dragInfo )
		{
			if ( !dragInfo.index.Equals( currentDragIndex ) )
			{
				return;
			}

			var diffValue = DraggingDirection( dragInfo );
			EventDraggingEnd( dragInfo, diffValue );

			// Frees the component to accept a new drag.
			currentDragIndex = -1;
			this.dargStartMode = MODE.NONE;
		}

		private Vector2 DraggingDirection( DragInfo dragInfo )
		{
			var startPos = TargetCamera.ScreenToWorldPoint( dragStartPoint );
			var endPos = TargetCamera.ScreenToWorldPoint( dragInfo.pos );

			// Example: a world offset of 1 at lossy scale 0.5 is 2 local units; with a source size
			// of 4 it becomes 0.5.
			var diffValue = new Vector2( ( endPos.x - startPos.x ) / LossyScale.x, ( endPos.y - startPos.y ) / LossyScale.y );
			var diffRateground = new Vector2( diffValue.x / SourceSize.x, diffValue.y / SourceSize.y );

			return diffRateground;
		}

		private void OnShortTap( Vector2 pos )
		{
			if ( !IsHit( pos ) )
			{
				return;
			}

			EventTap( pos );
		}

		protected bool IsHit( Vector2 pos )
		{
			return GestureCusom.IsHit( TargetCamera, this.transform, pos );
		}

		protected virtual void EventDraggingStart( DragInfo dragInfo, Vector2 diff )
		{
		}

		protected virtual void EventDragging( DragInfo dragInfo, Vector2 diff )
		{
		}

		protected virtual void EventDraggingEnd( DragInfo dragInfo, Vector2 diff )
		{
		}
		
		protected virtual void EventTap( Vector2 pos )
		{
		}
	}
}
