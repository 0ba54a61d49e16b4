// Stand-in for NGUI (UICamera): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI's event system. A tap names its object (the host's tap, or its own OnPress/OnClick messages);
/// the touch screen's finger is cast against the colliders (Raycast: the object drawn on top); either way
/// the events go out the way NGUI does. The state the game reads is kept here: the event mask, current camera and touch,
/// last positions, hovered, selected and fall-through objects.
/// </summary>
[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	public static List<UICamera> list = new List<UICamera>();

	/// <summary>One pointer's state.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public Camera pressedCam;
		public GameObject last;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public float pressTime = 0f;
		public float clickTime = 0f;
		public bool touchBegan = true;
		public bool pressStarted = false;
		public bool dragStarted = false;
		public int ignoreDelta = 0;

		public bool isOverUI
		{
			get { return current != null && current != fallThrough; }
		}
	}

	public enum EventType
	{
		World_3D,
		UI_3D,
		World_2D,
		UI_2D,
	}

	public EventType eventType = EventType.UI_3D;
	public LayerMask eventReceiverMask = -1;
	public bool useMouse = true;
	public bool useTouch = true;
	public bool allowMultiTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
	public float dragThreshold = 4f;
	public float tooltipDelay = 1f;

	/// <summary>The UI camera that handles the current event.</summary>
	public static UICamera current = null;
	public static Camera currentCamera = null;
	public static MouseOrTouch currentTouch = null;
	public static int currentTouchID = -100;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;
	/// <summary>Receives the events that hit no object.</summary>
	public static GameObject fallThrough = null;
	/// <summary>Receives a copy of every event.</summary>
	public static GameObject genericEventHandler = null;
	public static bool isDragging = false;

	static GameObject mHover;
	static GameObject mSelected;
	static GameObject mLastClick;
	static readonly MouseOrTouch mTouch = new MouseOrTouch();

	Camera mCam;

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = GetComponent<Camera>();
			return mCam;
		}
	}

	/// <summary>Camera of the first UI camera.</summary>
	public static Camera mainCamera
	{
		get
		{
			UICamera c = eventHandler;
			return c != null ? c.cachedCamera : null;
		}
	}

	public static UICamera eventHandler
	{
		get
		{
			for (int i = 0; i < list.Count; ++i)
			{
				UICamera c = list[i];
				if (c != null && c.enabled && c.gameObject.activeInHierarchy) return c;
			}
			return null;
		}
	}

	public static GameObject hoveredObject
	{
		get { return mHover; }
		set
		{
			if (mHover == value) return;
			if (mHover != null) Notify(mHover, "OnHover", false);
			mHover = value;
			if (mHover != null) Notify(mHover, "OnHover", true);
		}
	}

	/// <summary>The selected object; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new one.</summary>
	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (mSelected != null) Notify(mSelected, "OnSelect", true);
		}
	}

	public static int touchCount
	{
		get { return currentTouch != null && currentTouch.pressed != null ? 1 : 0; }
	}

	public static bool IsHighlighted(GameObject go)
	{
		return go != null && mHover == go;
	}

	public static bool IsPressed(GameObject go)
	{
		return go != null && mTouch.pressed == go;
	}

	/// <summary>Sends a message to the object (and to the generic handler), as NGUI events are delivered.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		Send(go, funcName, obj);
		if (genericEventHandler != null && genericEventHandler != go) Send(genericEventHandler, funcName, obj);
	}

	static void Send(GameObject go, string funcName, object obj)
	{
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Is the object on a layer that some UI camera listens to? With no UI camera everything is.</summary>
	public static bool IsReceiving(GameObject go)
	{
		if (go == null) return false;
		bool any = false;
		for (int i = 0; i < list.Count; ++i)
		{
			UICamera c = list[i];
			if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
			any = true;
			if ((c.eventReceiverMask.value & (1 << go.layer)) != 0) return true;
		}
		return !any;
	}

	/// <summary>
	/// A tap at a screen position on the object (null: on nothing): OnPress(true), OnPress(false),
	/// OnClick, with selection; an object no UI camera listens to, or whose collider is off, gets nothing, an empty tap goes
	/// to fallThrough.
	/// </summary>
	public static void Tap(GameObject go, Vector2 screenPos)
	{
		Tap(go, screenPos, go != null ? go.transform.position : Vector3.zero);
	}

	/// <summary>A tap as above, hitting the object at a world point (what lastWorldPosition reports, e.g. for a label's link).</summary>
	public static void Tap(GameObject go, Vector2 screenPos, Vector3 worldPos)
	{
		if (go != null && !IsReceiving(go)) return;
		// An object whose collider is off is not hit, as NGUI's raycast misses it.
		Collider col = go != null ? go.GetComponent<Collider>() : null;
		if (col != null && !col.enabled) return;
		Press(go, screenPos, worldPos);
		Release();
	}

	/// <summary>
	/// A drag on the object from one screen point to another in the given number of moves:
	/// OnPress(true), OnDragStart, OnDrag(delta) per move, OnDragEnd, OnPress(false); no OnClick.
	/// </summary>
	public static void Drag(GameObject go, Vector2 from, Vector2 to, int steps)
	{
		if (go != null && !IsReceiving(go)) return;
		if (steps < 1) steps = 1;
		Press(go, from, go != null ? go.transform.position : Vector3.zero);
		StartDrag();
		for (int i = 1; i <= steps; ++i) Move(Vector2.Lerp(from, to, (float)i / steps));
		Release();
	}

	/// <summary>A touch or click begins on the object (null: on nothing, so fallThrough): hover, OnPress(true), selection.</summary>
	static void Press(GameObject go, Vector2 screenPos, Vector3 worldPos)
	{
		UICamera handler = eventHandler;
		current = handler;
		currentCamera = handler != null ? handler.cachedCamera : null;
		currentTouchID = -1;
		currentTouch = mTouch;
		lastTouchPosition = screenPos;
		lastWorldPosition = worldPos;

		GameObject target = go != null ? go : fallThrough;
		mTouch.lastPos = mTouch.pos;
		mTouch.pos = screenPos;
		mTouch.delta = Vector2.zero;
		mTouch.totalDelta = Vector2.zero;
		mTouch.current = target;
		mTouch.last = target;
		mTouch.pressed = target;
		mTouch.dragged = target;
		mTouch.pressStarted = true;
		mTouch.dragStarted = false;
		mTouch.pressTime = Time.realtimeSinceStartup;
		isDragging = false;

		hoveredObject = target;
		Notify(target, "OnPress", true);
		selectedObject = target;
	}

	static void StartDrag()
	{
		isDragging = true;
		mTouch.dragStarted = true;
		Notify(mTouch.pressed, "OnDragStart", null);
	}

	/// <summary>The pressed touch moves to a screen point: OnDrag(delta) once it drags, and OnDragOut/OnDragOver as it passes from one object to another.</summary>
	static void Move(Vector2 p)
	{
		mTouch.lastPos = mTouch.pos;
		mTouch.pos = p;
		mTouch.delta = p - mTouch.lastPos;
		mTouch.totalDelta += mTouch.delta;
		lastTouchPosition = p;
		if (!mTouch.dragStarted) return;
		Notify(mTouch.pressed, "OnDrag", mTouch.delta);
		// the dragged finger leaves one object for another: OnDragOut to the one it leaves, OnDragOver to the one it enters
		GameObject over = Raycast(p);
		if (over == mTouch.last) return;
		Notify(mTouch.last, "OnDragOut", mTouch.dragged);
		Notify(over, "OnDragOver", mTouch.dragged);
		mTouch.last = over;
	}

	/// <summary>The pressed touch ends: OnDragOut to the object under it and OnDragEnd after a drag, OnPress(false), and OnClick when it did not drag (and OnDoubleClick after a click on it less than 0.25 s before).</summary>
	static void Release()
	{
		GameObject target = mTouch.pressed;
		bool dragged = mTouch.dragStarted;
		// after a drag the object under the finger gets OnDragOut, then the dragged one OnDragEnd
		if (dragged) { Notify(mTouch.last, "OnDragOut", mTouch.dragged); Notify(target, "OnDragEnd", null); }
		isDragging = false;
		mTouch.dragStarted = false;
		Notify(target, "OnPress", false);
		if (!dragged && target != null && mTouch.pressed == target)
		{
			Notify(target, "OnClick", null);
			// a second click on the object within a fourth of a second is also a double click
			if (mLastClick == target && mTouch.clickTime + 0.25f > Time.realtimeSinceStartup) Notify(target, "OnDoubleClick", null);
			mLastClick = target;
		}
		mTouch.clickTime = Time.realtimeSinceStartup;
		mTouch.pressed = null;
		mTouch.dragged = null;
		mTouch.pressStarted = false;
		// the camera stays current after the event, as the game reads it when the event is over
		currentTouch = null;
		currentTouchID = -100;
	}

	/// <summary>
	/// The object under a screen point: of the enabled box colliders that a UI camera's ray meets on a layer the camera listens to, the one
	/// drawn on top, as NGUI orders its hits: the one drawn by the deepest camera (the camera above it, as the game puts its dialogs under
	/// DialogManager's camera; else the UI camera itself), then in the deepest panel (UIPanel.depth), then the nearest.
	/// </summary>
	public static GameObject Raycast(Vector2 screenPos)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			UICamera c = list[i];
			if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || c.cachedCamera == null) continue;
			GameObject top = null;
			float topCamera = 0f, topDistance = 0f;
			int topPanel = 0;
			foreach (RaycastHit hit in Physics.RaycastAll(c.cachedCamera.ScreenPointToRay(screenPos)))
			{
				GameObject go = hit.collider.gameObject;
				if ((c.eventReceiverMask.value & (1 << go.layer)) == 0) continue;
				Camera cam = NGUITools.FindInParents<Camera>(go);
				UIPanel panel = UIPanel.Find(go.transform);
				float camDepth = cam != null ? cam.depth : c.cachedCamera.depth;
				int panelDepth = panel != null ? panel.depth : 0;
				if (top == null || camDepth > topCamera || (camDepth == topCamera && (panelDepth > topPanel || (panelDepth == topPanel && hit.distance <= topDistance))))
				{
					top = go;
					topCamera = camDepth;
					topPanel = panelDepth;
					topDistance = hit.distance;
				}
			}
			if (top != null) return top;
		}
		return null;
	}

	/// <summary>
	/// The touch screen, once a frame, by the first UI camera: a finger that begins presses the object under it,
	/// moving past the drag threshold drags it, lifting releases it (OnClick when it did not drag).
	/// </summary>
	protected virtual void Update()
	{
		if (this != eventHandler || !useTouch || Input.touchCount == 0) return;
		Touch t = Input.GetTouch(0);
		if (t.phase == TouchPhase.Began)
		{
			GameObject hit = Raycast(t.position);
			Press(hit, t.position, hit != null ? hit.transform.position : Vector3.zero);
		}
		if (mTouch.pressed == null && !mTouch.pressStarted) return;
		currentTouch = mTouch;
		currentTouchID = t.fingerId;
		if (t.phase == TouchPhase.Moved)
		{
			if (!mTouch.dragStarted && (mTouch.totalDelta + t.deltaPosition).magnitude > dragThreshold) StartDrag();
			Move(t.position);
		}
		if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) Release();
	}

	/// <summary>The submit key: OnSubmit goes to the selected object (a selected UIInput submits).</summary>
	public static void Submit()
	{
		if (mSelected != null) Notify(mSelected, "OnSubmit", null);
	}

	protected virtual void Awake()
	{
		mCam = GetComponent<Camera>();
	}

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
		if (currentCamera == null) currentCamera = cachedCamera;
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
		if (current == this) current = null;
		if (currentCamera == mCam) currentCamera = mainCamera;
	}
}
