/*
 * Turns global Gesture tap and drag events into per-object callbacks. A drag is accepted only if
 * it begins on this object, tested by raycast from the event camera, and that finger's index is
 * then followed until the drag ends. Offsets are converted from screen to world space, then
 * divided by this object's lossy scale and the source BoxCollider size, so subclasses get movement
 * as a fraction of the source's size. Subclasses override the Event* hooks and can read
 * dargStartMode, which records whether the first drag delta was mostly horizontal or vertical.
 */
using UnityEngine;


[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(BoxCollider))]
public class GestureComponent : MonoBehaviour {

	public enum MODE {
		NONE,
		UPDOWN,
		SIDE,
	}

	#region IVAR
	public Transform source;
	
	// イベント対象カメラ
	public Camera eventCamera;

	// ドラッグ開始
	private Vector2 dragStartPoint = Vector2.zero;

	/// <summary>
	/// Zero means not yet cached, so a collider whose size really is zero is read again on every
	/// access.
	/// </summary>
	private Vector3 _sourceSize = Vector3.zero;
    private Vector3 sourceSize {
        get {
            if(_sourceSize == Vector3.zero) {
                _sourceSize = source.GetComponent<BoxCollider>().size;
            }
            return _sourceSize;
        }
    }

	/// <summary>
	/// Cached on first use, so later changes to the object's scale are not picked up.
	/// </summary>
	private Vector3 _lossyScale = Vector3.zero;
    private Vector3 lossyScale {
        get {
            if(_lossyScale == Vector3.zero) {
                _lossyScale = transform.lossyScale;
            }
            return _lossyScale;
        }
    }

	// ドラッグ中判定用. index:-1は何もしていないことを表すスペシャルインデックス
	private int currentDragIndex = -1;

    /// <summary>
    /// Set from the first drag delta, and set back to NONE on enable and when the tracked drag
    /// ends.
    /// </summary>
    protected MODE dargStartMode{ get; private set; }
	
	#endregion
	
	/// <summary>
	/// Falls back to a Camera on this object or a parent, and stores it in eventCamera so the
	/// lookup runs once.
	/// </summary>
	private Camera targetCamera
    {
        get
        {
            if(eventCamera != null) return eventCamera;
            eventCamera = GetComponentInParent<Camera>();
            return eventCamera;
        }
    }
	
	#region MonoBehaviour

	/// <summary>
	/// Clears drag state so that a drag cut off by disabling cannot block every later drag.
	/// </summary>
	void OnEnable(){
        dargStartMode = MODE.NONE;
        currentDragIndex = -1;
		Gesture.onShortTapE += OnShortTap;
        Gesture.onDraggingStartE += OnDraggingStart;
        Gesture.onDraggingE += OnDragging;
        Gesture.onDraggingEndE += OnDraggingEnd;
	}
	
	void OnDisable(){

		Gesture.onShortTapE -= OnShortTap;
        Gesture.onDraggingStartE -= OnDraggingStart;
        Gesture.onDraggingE -= OnDragging;
        Gesture.onDraggingEndE -= OnDraggingEnd;
	}

	#endregion MonoBehaviour
	
	#region ドラッグ関連

	// ドラッグ開始
	protected virtual void OnDraggingStart(DragInfo dragInfo){

		// Only one finger is tracked at a time; drags from other fingers are ignored until the
		// current one ends.
		if(!currentDragIndex.Equals(-1)){
			return;
		}

		// あたり判定
		if(!IsHit(dragInfo.pos)){
			return;
		}

        // pos minus delta is where the finger was before its first movement, the origin for every
        // later offset in this drag.
        dragStartPoint = dragInfo.pos - dragInfo.delta;
        dargStartMode = GetMode(dragInfo.delta);

		Vector2 diff = DraggingDirection(dragInfo);

		EventDraggingStart(dragInfo, diff);

		// Stored after the hook runs, so OnDragging and OnDraggingEnd react only to this finger.
		currentDragIndex = dragInfo.index;

	}

    private MODE GetMode(Vector2 diff) {
        var d = GestureCusom.GetDirection(diff);
        switch(d) {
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
	
	private void OnDragging(DragInfo dragInfo){
		
		if(dragInfo.index != currentDragIndex){
			return;
		}

        Vector2 diff = DraggingDirection(dragInfo);

        EventDragging(dragInfo, diff);
     }
	
	protected virtual void OnDraggingEnd(DragInfo dragInfo){
		
		if(dragInfo.index != currentDragIndex){
			return;
		}

        Vector2 diff = DraggingDirection(dragInfo);

        EventDraggingEnd(dragInfo, diff);

		// Back to the -1 idle marker so the next drag on this object can start.
		currentDragIndex = -1;
        dargStartMode = MODE.NONE;
	}
	
	private Vector2 DraggingDirection(DragInfo dragInfo){
		
		Vector3 startPoint = targetCamera.ScreenToWorldPoint(dragStartPoint);
		Vector3 endPoint = targetCamera.ScreenToWorldPoint(dragInfo.pos);

		// Example: a world offset of 2 on x with lossy scale 2 gives 1, and a collider size of 0.5
		// then gives 2 below, meaning twice the source's width.
		Vector2 diff = new Vector2((endPoint.x - startPoint.x) / lossyScale.x,  (endPoint.y - startPoint.y) / lossyScale.y);
		
		// ドラッグ量
		Vector2 ret = new Vector2(diff.x / sourceSize.x, diff.y / sourceSize.y);
		return ret;
	}
	#endregion ドラッグ関連

    #region タップ関連
	private void OnShortTap(Vector2 pos){
		
		if(!IsHit(pos)){
			return;
		}
		
		EventTap(pos);
	}
    #endregion タップ関連

	#region 便利機能
	protected bool IsHit(Vector2 pos){
		return GestureCusom.IsHit(targetCamera, transform, pos);
	}
	#endregion 便利機能

	#region イベント定義まとめ場所

    protected virtual void EventDraggingStart(DragInfo dragInfo, Vector2 diff){}
    protected virtual void EventDragging(DragInfo dragInfo, Vector2 diff){}
    protected virtual void EventDraggingEnd(DragInfo dragInfo, Vector2 diff){}

	protected virtual void EventTap(Vector2 pos){}

    #endregion イベント定義まとめ場所
}
