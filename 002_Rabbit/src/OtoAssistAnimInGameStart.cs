/*
 * Spawns a fully transparent copy of each assist item icon under a grid and plays an intro
 * animation. While it runs, the icons' alpha follows the animated iconsAlpha value. InitAnimator
 * must run first: it stores the completion callback, builds the icon list, and either starts the
 * animator or ends at once. Each Update then pushes iconsAlpha into every icon's forceAlpha and
 * checks whether the animator has reached its end state. Ending runs the callback and then
 * destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class OtoAssistAnimInGameStart : OtoBehavior
{
	System.Action endAction;

	public UIGrid assistItemRoot;
	public Animator myAnimator;
	public List<OtoAssistItemIcon> assistIconList;
	public float iconsAlpha = 0f;

	public string strBoolKeyActive = "isActive";
	public string strEndStateName = "End";


	public void InitAnimator(OtoStageConf conf, System.Action endAction)
	{
		this.endAction = endAction;
		assistIconList = new List<OtoAssistItemIcon>();
		if( assistItemRoot != null && conf.assistItemIcons != null )
		{
			foreach( var item in conf.assistItemIcons )
			{
				OtoAssistItemIcon instObj = InstantiateObjects(item.Value.gameObject, assistItemRoot.transform).GetComponent<OtoAssistItemIcon>();
				// With isForceAlpha set, the icon's display update applies forceAlpha instead of
				// its countdown fading, so the animated value drives it.
				instObj.isForceAlpha = true;
				instObj.Init();
				instObj.forceAlpha = 0;
				instObj.ChangeAlpha(0);
				
				assistIconList.Add( instObj );
			}
			
			assistItemRoot.Reposition();
		}
		// With no animator, or no icons to show, nothing would play, so the effect ends
		// immediately.
		if( myAnimator == null || assistIconList.Count == 0 )
		{
			EndEfefct();
		}
		else
		{
			myAnimator.SetBool(strBoolKeyActive, true );
		}
	}
	
	float preAlpha = int.MinValue;
	void Update()
	{
		if( preAlpha != iconsAlpha )
		{
			UpdateAlpha();
		}
		// EndEfefct only destroys the object when an endAction exists.
		if( myAnimator == null )
			return;
		// Only layer 0 is checked, and only by state name, so the end state must live on that
		// layer.
		AnimatorStateInfo animatorState = myAnimator.GetCurrentAnimatorStateInfo(0);
		if( animatorState.IsName(strEndStateName) )
		{
			EndEfefct();
		}
	}
	void UpdateAlpha()
	{
		if(assistIconList == null)
			return;

		foreach(OtoAssistItemIcon item in assistIconList)
		{
			item.forceAlpha = iconsAlpha;
		}
	}
	void EndEfefct()
	{
		if( endAction != null )
		{
			endAction();
			Destroy(gameObject);
		}
	}
}
