/*
 * Snaps an NGUI scroll view, and an upper content object that follows it, to either an upper fit
 * point or its base position. Init must run first: it records the upper content's resting position
 * and hooks the drag callbacks. Each frame, Update compares the scroll view's local y with
 * basePoint and upperPoint. When the band changes, it sets fitType and calls StoppedMoving, which
 * starts SpringPanel animations toward that target. UpperFit toggles between the two targets by
 * hand and sets isForceFit, which pauses the band checks until the next drag starts.
 */
using UnityEngine;

public class UIScrollFitComponent : ContentsBehaviour
{
	//-------------------------------------------------
	/// <summary>ScrollView</summary>
	public UIScrollView scrollView;
	/// <summary>フィットさせる為の基準ポイント</summary>
	public Transform partViewTrance;
	/// <summary>フィットさせるポイント</summary>
	public Transform fitTrance;
	/// <summary>ScrollViewの上限位置</summary>
	public Transform upperPoint;
	/// <summary>ScrollViewの下限位置</summary>
	public Transform basePoint;
	/// <summary>Upperを下に移動させる為のオブジェクト</summary>
	public GameObject objUpperContens;
	/// <summary>Upperの上下移動アロー</summary>
	public GameObject objUpperArroy;
	//-------------------------------------------------
	/// <summary>上部画像位置</summary>
	private Vector3 tmpImagePos;

	/// <summary>
	/// Set by UpperFit and cleared by ResetIsForceFit on drag start; while true, only the below -50
	/// check in Update runs.
	/// </summary>
	private bool isForceFit;

	//-------------------------------------------------
	/// <summary>フィット位置</summary>
	public enum FIT_TYPE
	{
		NONE,
		/// <summary>上限</summary>
		UPERR,
		/// <summary>下限</summary>
		BASE
	}
	private FIT_TYPE fitType = FIT_TYPE.NONE;

	public void Start(){
	}

	//-------------------------------------------------
	public void Init(){
		this.tmpImagePos = this.objUpperContens.transform.localPosition;
		this.scrollView.onDragStarted = this.ResetIsForceFit;
		this.scrollView.onDragFinished = this.sdf;
		scrollView.ResetPosition ();
	}

	//-------------------------------------------------
	public void Update() {
		// ScrollViewの位置記憶
		float scrollViewY = this.scrollView.transform.localPosition.y;
		if(!this.isForceFit){
			// 表示画像の判定
			float basePos_y = this.basePoint.localPosition.y;
			float uperPos_y = this.upperPoint.localPosition.y;
			// The bounds are strict, so a y exactly on basePoint or upperPoint changes nothing;
			// the fitType guard starts the spring only on entering the band, not every frame.
			if(scrollViewY > basePos_y && scrollViewY < uperPos_y)
			{
				// 上限
				if(this.fitType != FIT_TYPE.UPERR)
				{
					this.fitType = FIT_TYPE.UPERR;
					this.StoppedMoving(); // 移動停止
				}
			}
			else if(scrollViewY < basePos_y && this.fitType != FIT_TYPE.BASE)
			{
				// 下限
				this.fitType = FIT_TYPE.BASE;
				this.StoppedMoving();	// 移動停止
			}
		}
		// Ignores isForceFit and fitType, so while y stays below -50 the BASE spring is restarted
		// every frame.
		if(scrollViewY < -50){
			this.fitType = FIT_TYPE.BASE;
			this.StoppedMoving();	// 移動停止
		}
	}

	//-------------------------------------------------
	/// <summary>
	/// Moves the contents to the current fit position
	/// </summary>
	public void StoppedMoving()
	{
		Vector3 vPos = Vector3.zero;
		Vector3 vTmp = Vector3.zero;

		if(!NGUITools.GetActive(this.scrollView)) return;
		// 判定
		switch(fitType)
		{
		case FIT_TYPE.NONE:
			return;
		case FIT_TYPE.UPERR:
			// 上
			Bounds topBounds = this.GetBounds(this.scrollView.transform, this.fitTrance);
			// Bounds with no extent give no target to scroll to, so the positions are left as they
			// are.
			if(topBounds.min.x == topBounds.max.x && topBounds.min.y == topBounds.max.y){
				return;
			}
			vPos = GetMoveingPos(topBounds);
			// The upper content moves two thirds as far vertically; for example, a vPos.y of 300
			// gives 200.
			vTmp = new Vector3(vPos.x,vPos.y / 1.5f,vPos.z);
			break;
		case FIT_TYPE.BASE:
			vPos = Vector3.zero;
			vTmp = this.tmpImagePos; // 戻す
			break;
		}

		SpringPanel.Begin(this.objUpperContens,vTmp, 13f).strength = 13f;
		SpringPanel.Begin(this.scrollView.panel.gameObject,vPos, 13f).strength = 8f;
	}

	//-------------------------------------------------
	/// <summary>
	/// Gets the widget bounds.
	/// </summary>
	/// <returns>The widget bounds.</returns>
	/// <param name="relativeTo">Relative to.</param>
	/// <param name="content">Content.</param>
	Bounds GetBounds(Transform relativeTo, Transform content)
	{
		return NGUIMath.CalculateRelativeWidgetBounds(relativeTo, content);
	}

	//-------------------------------------------------
	/// <summary>
	/// ポジションを求める
	/// </summary>
	Vector3 GetMoveingPos(Bounds bounds)
	{
		// Aligns the fitTrance bounds with the panel's clip region according to the content pivot,
		// and returns the scroll view position that does this.
		Vector2 pivotOffset = NGUIMath.GetPivotOffset(this.scrollView.contentPivot);

		// Turns off a SpringPanel on this component's own GameObject, if one is there.
		DisableSpring();

		Vector4 region = this.scrollView.panel.finalClipRegion;
		float hw = region.z * 0.5f;
		float hh = region.w * 0.5f;
		float mm_x = bounds.min.x + hw;
		float mm_y = bounds.max.x - hw;
		float mm_x2 = bounds.min.y + hh;
		float mm_y2 = bounds.max.y - hh;
		float product_x = Mathf.Lerp(mm_x, mm_y, pivotOffset.x);
		// Worked example: clip height 400 gives hh 200; bounds y from -600 to -100 give -400 and
		// -300; with a top pivot (pivotOffset.y 1) the Lerp yields -300, so with region.y 0 the y
		// grows by 300.
		float product_y = Mathf.Lerp(mm_y2, mm_x2, 1.0f - pivotOffset.y);
		Vector3 localPosition = this.scrollView.transform.localPosition;
		if (this.scrollView.canMoveHorizontally)
		{
			localPosition.x += region.x - product_x;
		}
		if (this.scrollView.canMoveVertically)
		{
			localPosition.y += region.y - product_y;
		}
		return localPosition;
	}

	//-------------------------------------------------
	/// <summary>
	/// 指定位置にフィットさせる
	/// </summary>
	[ContextMenu ("Upper Fit")]
	public void UpperFit()
	{
		// The sound and the force flag are set before the active check, so both happen even when
		// the scroll view is hidden.
		AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);

		this.isForceFit = true;

		if(!NGUITools.GetActive(this.scrollView)) return;

		// NONE and UPERR both go back to base, and BASE goes up; the content spring is softer here
		// (3) than in StoppedMoving (13).
		if(this.fitType != FIT_TYPE.BASE)
		{
			SpringPanel.Begin(this.objUpperContens, this.tmpImagePos, 13f).strength = 3f;
			SpringPanel.Begin (this.scrollView.panel.gameObject, Vector3.zero, 13f).strength = 8f;
			this.fitType = FIT_TYPE.BASE;
		}
		else
		{
			Bounds topBounds = this.GetBounds(this.scrollView.transform, this.fitTrance);
			if(topBounds.min.x == topBounds.max.x && topBounds.min.y == topBounds.max.y){
				return;
			}
			Vector3 vPos = GetMoveingPos(topBounds);
			Vector3 vTmp = new Vector3(vPos.x,vPos.y / 1.5f,vPos.z);
			SpringPanel.Begin(this.objUpperContens , vTmp, 13f).strength = 3f;
			SpringPanel.Begin (this.scrollView.panel.gameObject, vPos, 13f).strength = 8f;
			this.fitType = FIT_TYPE.UPERR;
		}
	}

	public void ResetIsForceFit(){
		this.isForceFit = false;
	}

	/// <summary>
	/// Drag-finished callback: it only handles ending below basePoint, and leaves the upper band to
	/// Update.
	/// </summary>
	public void sdf(){
		float scrollViewY = this.scrollView.transform.localPosition.y;
		float basePos_y = this.basePoint.localPosition.y;
		if(scrollViewY < basePos_y ){
			// 下限
			this.fitType = FIT_TYPE.BASE;
			this.StoppedMoving();	// 移動停止
		} 
		return ;
	}

	public void DisableSpring()
	{
		SpringPanel s = this.GetComponent<SpringPanel>();

		if (s != null) s.enabled = false;
	}
}
