/*
 * Sits next to a Gesture and its detector components. Each detector property fetches its component
 * with GetComponent on first use and caches it. Setting, run from Awake, multiplies the serialized
 * thresholds by the screen unit size and writes them into the drag, tap and swipe detectors.
 * Static helpers test whether a screen point's ray hits a given transform and reduce a vector to
 * one of four directions.
 */
using UnityEngine;

namespace WelvoTo.Util {
[RequireComponent(typeof(Gesture))]
public class GestureCusom : MonoBehaviour {

	private BasicDetector basicDetector;
	public BasicDetector BasicDetector {
		get {
			// A missing component stays null, so it is looked up again on every access.
			if(basicDetector != null) {
				return basicDetector;
			}

			basicDetector = GetComponent<BasicDetector>();
			return basicDetector;
		}
	}

	private DragDetector dragDetector;
	public DragDetector DragDetector {
		get {
			if(dragDetector != null) {
				return dragDetector;
			}

			dragDetector = GetComponent<DragDetector>();
			return dragDetector;
		}
	}

	private TapDetector tapDetector;
	public TapDetector TapDetector {
		get {
			if(tapDetector != null) {
				return tapDetector;
			}

			tapDetector = GetComponent<TapDetector>();
			return tapDetector;
		}
	}

	private SwipeDetector swipeDetector;
	public SwipeDetector SwipeDetector {
		get {
			if(swipeDetector != null) {
				return swipeDetector;
			}

			swipeDetector = GetComponent<SwipeDetector>();
			return swipeDetector;
		}
	}

	private DualFingerDetector dualFingerDetector;
	public DualFingerDetector DualFingerDetector {
		get {
			if(dualFingerDetector != null) {
				return dualFingerDetector;
			}

			dualFingerDetector = GetComponent<DualFingerDetector>();

			return dualFingerDetector;
		}
	}

	#region パラメータ
	// ドラッグと判定する移動可能な距離
	[SerializeField]
	private int dragMinDragDistance = 15;

	// タップを判定する複数の指の位置の離れ具合
	[SerializeField]
	private float tapMultiTapPosSpacing = 20f;

	// タップを判定する複数の指の押し具合、タップ同士の時間
	[SerializeField]
	private float tapMaxFingerGroupDist = 200f;

	// スワイプを判定する移動距離
	[SerializeField]
	private float swipeMinDistance = 15f;

	// スワイプを判定する曲がり具合
	[SerializeField]
	private float swipeMaxDirectionChange = 35f;
	#endregion

	void Awake() {
		Setting();
	}

	public void Setting() {
		// Thresholds are in screen units: a unit size of 2 turns the drag minimum of 15 into 30.
		// The int cast truncates a fractional drag distance.
		float unit = AppMgrs.screen.ScreenUnitSize;
		this.DragDetector.minDragDistance = (int)(unit * dragMinDragDistance);
		this.TapDetector.multiTapPosSpacing = unit * tapMultiTapPosSpacing;
		this.TapDetector.maxFingerGroupDist = unit * tapMaxFingerGroupDist;
		this.SwipeDetector.minDistance = unit * swipeMinDistance;
		this.SwipeDetector.maxDirectionChange = unit * swipeMaxDirectionChange;
	}

	public static bool IsHit(Camera targetCamera, Transform targetTransForm, Vector2 pos) {

		Ray ray = targetCamera.ScreenPointToRay(pos);
		RaycastHit hit;
		// Only the nearest hit counts, so a target behind another collider returns false.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
			if(hit.transform == targetTransForm) {
				return true;
			}
		}

		return false;
	}

	public static DIRECTION GetSwipeDirection(SwipeInfo sw) {
		return GetDirection(sw.direction);
	}

	public static DIRECTION GetDirection(Vector2 delta) {

		var absX = Mathf.Abs(delta.x);
		var absY = Mathf.Abs(delta.y);

		var direction = DIRECTION.NONE;

		// Ties go horizontal and a zero vector gives RIGHT, so NONE is never returned.
		if(absX < absY) {
			direction = (delta.y < 0) ? DIRECTION.DOWN : DIRECTION.UP;
		} else {
			direction = (delta.x < 0) ? DIRECTION.LEFT : DIRECTION.RIGHT;
		}

		return direction;
	}

	public enum DIRECTION
    {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }
}

}
