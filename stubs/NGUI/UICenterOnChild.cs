// Stand-in for NGUI (UICenterOnChild): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>
/// Brings one child of its object to a point of the scroll view's panel (centerValue: 0 the
/// bottom-left corner, 0.5 the centre, 1 the top-right corner) with a SpringPanel: the chosen child
/// (CenterOn) or, after a drag, the child nearest that point (Recenter).
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public float nextPageThreshold = 0f;
	/// <summary>Where in the panel the child is brought, between its bottom-left (0) and top-right (1) corners.</summary>
	public float centerValue = 0.5f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject
	{
		get { return mCenteredObject; }
	}

	protected virtual void Start()
	{
		Recenter();
	}

	protected virtual void OnEnable()
	{
		if (mScrollView != null) mScrollView.centerOnChild = this;
	}

	protected virtual void OnDisable()
	{
		if (mScrollView != null && mScrollView.centerOnChild == this) mScrollView.centerOnChild = null;
	}

	void FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView != null) mScrollView.centerOnChild = this;
		}
	}

	Vector3 PanelPoint(UIPanel panel)
	{
		Vector3[] corners = panel.worldCorners;
		return corners[2] * centerValue + corners[0] * (1f - centerValue);
	}

	/// <summary>Centres the child nearest the panel's point.</summary>
	[ContextMenu("Execute")]
	public void Recenter()
	{
		FindScrollView();
		if (mScrollView == null || mScrollView.panel == null) return;
		Transform trans = transform;
		if (trans.childCount == 0) return;
		Vector3 point = PanelPoint(mScrollView.panel);
		float min = float.MaxValue;
		Transform closest = null;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqr = (t.position - point).sqrMagnitude;
			if (sqr < min)
			{
				min = sqr;
				closest = t;
			}
		}
		CenterOn(closest, point);
	}

	/// <summary>Centres the given child.</summary>
	public void CenterOn(Transform target)
	{
		FindScrollView();
		if (mScrollView != null && mScrollView.panel != null)
		{
			CenterOn(target, PanelPoint(mScrollView.panel));
		}
	}

	void CenterOn(Transform target, Vector3 panelPoint)
	{
		UIPanel panel = mScrollView.panel;
		if (target != null && panel != null)
		{
			Transform panelTrans = panel.cachedTransform;
			mCenteredObject = target.gameObject;
			Vector3 cp = panelTrans.InverseTransformPoint(target.position);
			Vector3 cc = panelTrans.InverseTransformPoint(panelPoint);
			Vector3 offset = cp - cc;
			if (!mScrollView.canMoveHorizontally) offset.x = 0f;
			if (!mScrollView.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;

		if (onCenter != null) onCenter(mCenteredObject);
	}
}
