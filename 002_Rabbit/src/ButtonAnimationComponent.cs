/*
 * Drives how a button looks. Selection toggles the select and unselect objects and plays a scale
 * tween. Pressing shows a press object and plays alpha and scale tweens. Activation shows or hides
 * an unactive object, swaps the base sprite, enables or disables the collider and dims widget
 * colours. The colours are captured once, on the first SetColors call, and each later call starts
 * from them, so repeated deactivation does not compound the dimming.
 */
using UnityEngine;

public class ButtonAnimationComponent : ContentsBehaviour {

	#region 押下アニメーション

	//選択時GroupActive
	[Header("--ボタン選択時設定項目--")]
	public GameObject objSelect;
	public GameObject objUnSelect;
	public TweenScale selectScale;
	public bool isSelect{get;protected set;}

	//押下時GroupActive
	[Header("--ボタン押下時設定項目--")]
	public GameObject objPress;
	public TweenScale pressScale;
	public TweenAlpha pressAlpha;
	protected bool isPress;
	#endregion

	#region ActiveUnActive
	[Header("--ボタンActive/UnActive設定項目--")]
	public BoxCollider boxColider;
	public GameObject objUnactive;
	public UIWidget[] colorWidgets;
	Color[] baseColors;
	public UISprite baseSprite;
	protected bool isActive;
	public enum ACTIVATE_TYPE{
		ALPHA,	//透明度を少し下げる。
		COLOR,	//明度を下げる。
	}
	public ACTIVATE_TYPE activateType = ACTIVATE_TYPE.COLOR;
	public float downRate = 0.5f;
	public string activeSpriteName = string.Empty;
	public string unactiveSpriteName = string.Empty;
	#endregion

	public override void Awake()
	{
		base.Awake();
	}

	void InitBaseColor()
	{
		baseColors = new Color[colorWidgets.Length];
		for(int i=0;i<baseColors.Length;i++)
		{
			baseColors[i] = colorWidgets[i].color;
		}
	}


	//選択アニメーション再生
	public void OnButtonSelect(bool isSelect)
	{
		this.isSelect = isSelect;
		UtilComponent.SetActive(objSelect, isSelect);
		UtilComponent.SetActive(objUnSelect, !isSelect);
		if(selectScale != null)
		{
			selectScale.Play(isSelect);
		}
	}

	//UnActive化
	public virtual void OnButtonActivate(bool isActive)
	{
		this.isActive = isActive;
		UtilComponent.SetActive(objUnactive, !isActive);
		SetColors(isActive);

		string spriteName = (isActive)
			? activeSpriteName : unactiveSpriteName;
		UtilComponent.SetSprite (baseSprite, spriteName);

		if(boxColider != null)
		{
			boxColider.enabled = this.isActive;
		}
	}

	protected void SetColors(bool isActive)
	{
		if(baseColors == null)
		{
			InitBaseColor();
		}
		for(int i=0;i<colorWidgets.Length;i++)
		{
			UIWidget w = colorWidgets[i];
			Color c = baseColors[i];
			if(!isActive){
				// With downRate 0.5, ALPHA turns (1,1,1,0.8) into alpha 0.4, while COLOR turns it
				// into (0.5,0.5,0.5,0.8), keeping the alpha.
				switch(this.activateType)
				{
				case ACTIVATE_TYPE.ALPHA:
					c.a = c.a * this.downRate;
					break;
				case ACTIVATE_TYPE.COLOR:
					float preA = c.a;
					c *= this.downRate;
					c.a = preA;
					break;
				}
			}
			w.color = c;
		}
	}

	protected virtual void OnPress(bool isPress)
	{
		// isActive starts false, so OnButtonActivate(true) must run before presses change
		// anything.
		if(!this.isActive)
		{
			return;
		}

		this.isPress = isPress;
		UtilComponent.SetActive(objPress, this.isPress);
		if(pressAlpha != null){
			pressAlpha.Play(isPress);
		}
		if(pressScale != null){
			pressScale.Play(isPress);
		}
	}

	protected virtual void OnHover(bool isOver)
	{
		// Leaving hover clears isPress without touching the press object or tweens.
		if(!isOver)
		{
			this.isPress = isOver;
		}
	}
}
