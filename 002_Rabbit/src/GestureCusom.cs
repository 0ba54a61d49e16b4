/*
 * Scales the pixel thresholds of the gesture detectors on this object by
 * AppMgrs.screen.screenUnitSize, so gestures need the same physical movement on any screen.
 * Detector components are looked up on first access and cached. Static helpers provide a raycast
 * hit test and reduce a 2D vector to one of four screen directions.
 */
using UnityEngine;


[RequireComponent (typeof(Gesture))]
public class GestureCusom : MonoBehaviour {

    public enum DIRECTION {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT,
    }


	BasicDetector _basicDetector = null;
    public BasicDetector basicDetector
    {
        get
        {
            if(_basicDetector != null) return _basicDetector;
            _basicDetector = GetComponent<BasicDetector>();
            return _basicDetector;
        }
    }
    DragDetector _dragDetector = null;
    public DragDetector dragDetector
    {
        get
        {
            if(_dragDetector != null) return _dragDetector;
            _dragDetector = GetComponent<DragDetector>();
            return _dragDetector;
        }
    }
    TapDetector _tapDetector = null;
    public TapDetector tapDetector
    {
        get
        {
            if(_tapDetector != null) return _tapDetector;
            _tapDetector = GetComponent<TapDetector>();
            return _tapDetector;
        }
    }
    SwipeDetector _swipeDetector = null;
    public SwipeDetector swipeDetector
    {
        get
        {
            if(_swipeDetector != null) return _swipeDetector;
            _swipeDetector = GetComponent<SwipeDetector>();
            return _swipeDetector;
        }
    }

    DualFingerDetector _dualFingerDetector = null;
    public DualFingerDetector dualFingerDetector
    {
        get
        {
            if(_dualFingerDetector != null) return _dualFingerDetector;
            _dualFingerDetector = GetComponent<DualFingerDetector>();
            return _dualFingerDetector;
        }
    }

    public int dragMinDragDistance = 15;
    public float tapMultiTapPosSpacing = 20;
    public float tapMaxFingerGroupDist = 200;
    public float swipeMinDistance = 15;
    public float swipeMaxDirectionChange = 35;

    void Awake() {
        this.Setting();
    }

    /// <summary>
    /// Each inspector value is multiplied by the unit size. For example, a unit size of 2 and
    /// dragMinDragDistance 15 give a minimum drag of 30, truncated to int. The method is public, so
    /// it can be run again to reapply the scale.
    /// </summary>
    public void Setting() {
        float val = AppMgrs.screen.screenUnitSize;

        this.dragDetector.minDragDistance = (int)(val * dragMinDragDistance);
        this.tapDetector.multiTapPosSpacing = val * tapMultiTapPosSpacing;
        this.tapDetector.maxFingerGroupDist = val * tapMaxFingerGroupDist;
        this.swipeDetector.minDistance = val * swipeMinDistance;
        this.swipeDetector.maxDirectionChange = val * swipeMaxDirectionChange;
    }


    #region あたり判定
    
    /// <summary>
    /// あたり判定のみ行う. 
    /// 指定したカメラからのピックアップのみ行うので、あらかじめカメラを固定しておくこと。
    /// </summary>
    public static bool IsHit(Camera targetCamera, Transform targetTransForm, Vector2 pos) {
        // Physics.Raycast reports only the nearest collider, so the test fails when another
        // collider lies in front of the target.
        Ray ray = targetCamera.ScreenPointToRay(pos);
        RaycastHit hit;

        if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
            if(hit.transform == targetTransForm) {
                return true;
            }
        }
        return false;
    }
    #endregion あたり判定

    #region DIRECTION

    /// <summary>
    /// スワイプからスクリーン４方向取得(等価判定は無し完全比較
    /// </summary>
    public static DIRECTION GetSwipeDirection(SwipeInfo sw) {
        // Passes the swipe's direction vector through the same four-way test as GetDirection.
        return GetDirection(sw.direction);
    }

    public static DIRECTION GetDirection(Vector2 delta) {

        float absX = Mathf.Abs(delta.x);
        float absY = Mathf.Abs(delta.y);

        DIRECTION ret = DIRECTION.NONE;

        // Ties count as horizontal: (3,3) and even (0,0) give RIGHT, so NONE is never returned.
        if(absX < absY) {
            ret = delta.y >= 0 ? DIRECTION.UP : DIRECTION.DOWN;
        } else {
            ret = delta.x >= 0 ? DIRECTION.RIGHT : DIRECTION.LEFT;
        }

        return ret;
    }

    #endregion DIRECTION
}
