// Stand-in for NGUI (UIAnchor): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>
/// Keeps its object on a side or corner of a container (a widget, a panel, any object's widgets)
/// or, with no container, of the camera's screen.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Camera uiCamera = null;
	public GameObject container = null;
	public Side side = Side.Center;
	public bool runOnlyOnce = true;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;

	protected Transform mTrans;
	protected Animation mAnim;
	protected Rect mRect = new Rect();
	protected UIRoot mRoot;
	protected bool mStarted = false;

	protected virtual void Awake()
	{
		mTrans = transform;
		mAnim = GetComponent<Animation>();
	}

	protected virtual void Start()
	{
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		// With no camera set, this stub takes Camera.main, unlike NGUI, which looks for the camera
		// that draws this object's layer.
		if (uiCamera == null) uiCamera = Camera.main;
		Update();
		mStarted = true;
	}

	protected virtual void OnEnable()
	{
		mStarted = false;
	}

	protected virtual void Update()
	{
		if (mAnim != null && mAnim.enabled && mAnim.isPlaying) return;
		if (mTrans == null) mTrans = transform;

		bool screen = false;
		UIWidget wc = container != null ? container.GetComponent<UIWidget>() : null;
		UIPanel pc = (container != null && wc == null) ? container.GetComponent<UIPanel>() : null;

		if (wc != null)
		{
			Bounds b = wc.CalculateBounds(container.transform.parent);
			mRect.x = b.min.x;
			mRect.y = b.min.y;
			mRect.width = b.size.x;
			mRect.height = b.size.y;
		}
		else if (pc != null)
		{
			if (pc.clipping == UIDrawCall.Clipping.None)
			{
				float ratio = (mRoot != null) ? (float)mRoot.activeHeight / Screen.height * 0.5f : 0.5f;
				mRect.xMin = -Screen.width * ratio;
				mRect.yMin = -Screen.height * ratio;
				mRect.xMax = -mRect.xMin;
				mRect.yMax = -mRect.yMin;
			}
			else
			{
				Vector4 cr = pc.finalClipRegion;
				mRect.x = cr.x - cr.z * 0.5f;
				mRect.y = cr.y - cr.w * 0.5f;
				mRect.width = cr.z;
				mRect.height = cr.w;
			}
		}
		else if (container != null)
		{
			Transform p = container.transform.parent;
			Bounds b = (p != null) ? NGUIMath.CalculateRelativeWidgetBounds(p, container.transform)
				: NGUIMath.CalculateRelativeWidgetBounds(container.transform);
			mRect.x = b.min.x;
			mRect.y = b.min.y;
			mRect.width = b.size.x;
			mRect.height = b.size.y;
		}
		else if (uiCamera != null)
		{
			screen = true;
			mRect = uiCamera.pixelRect;
		}
		else return;

		float cx = (mRect.xMin + mRect.xMax) * 0.5f;
		float cy = (mRect.yMin + mRect.yMax) * 0.5f;
		Vector3 v = new Vector3(cx, cy, 0f);

		if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight) v.x = mRect.xMax;
		else if (side == Side.Left || side == Side.TopLeft || side == Side.BottomLeft) v.x = mRect.xMin;
		if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft) v.y = mRect.yMax;
		else if (side == Side.Bottom || side == Side.BottomRight || side == Side.BottomLeft) v.y = mRect.yMin;

		v.x += pixelOffset.x + relativeOffset.x * mRect.width;
		v.y += pixelOffset.y + relativeOffset.y * mRect.height;

		if (screen)
		{
			if (uiCamera.orthographic)
			{
				v.x = Mathf.Round(v.x);
				v.y = Mathf.Round(v.y);
			}
			v.z = uiCamera.WorldToScreenPoint(mTrans.position).z;
			v = uiCamera.ScreenToWorldPoint(v);
		}
		else
		{
			v.x = Mathf.Round(v.x);
			v.y = Mathf.Round(v.y);
			if (pc != null) v = pc.cachedTransform.TransformPoint(v);
			else if (container != null)
			{
				Transform p = container.transform.parent;
				if (p != null) v = p.TransformPoint(v);
			}
			v.z = mTrans.position.z;
		}

		if (mTrans.position != v) mTrans.position = v;
		if (runOnlyOnce && Application.isPlaying) enabled = false;
	}
}
