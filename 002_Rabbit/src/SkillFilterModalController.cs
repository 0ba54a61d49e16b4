/*
 * Skill filter modal. It loads the skill types for the "skillSortType" option from master data,
 * copies the preselected types, and builds one toggle button per type. On done it hands the chosen
 * list to skillGroupCallback. Selection lives in selectSkillGroup, shared by the button handler
 * and both closing buttons. objMask is shown whenever nothing is selected.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SkillFilterModalController : ModalController {
	public UIGrid gridFilterButtonParent;
	public GameObject objMask;

	private int filterType= 0;
	private IDictionary<int, string> skillTypeData = new Dictionary<int,string>();
	private List<int> selectSkillGroup = new List<int>();

	public SkillFilterModalDisplayOption skillFilterModalDispOpt {
		get { return prefabDispOpt as SkillFilterModalDisplayOption; }
	}

	protected override void ViewActionPrep(){
		skillTypeData.Clear();
		skillTypeData = Cache.mst.GetSkillTypeData((int)skillFilterModalDispOpt.option["skillSortType"]);
		selectSkillGroup.Clear();

		// Only the SCOUT filter type builds buttons and calls ViewPreped. Other types leave the
		// grid untouched and do not call it.
		switch((APP_DEFINE.SORT.SORT_TYPE)((int)skillFilterModalDispOpt.option["filterModalType"])){
		case APP_DEFINE.SORT.SORT_TYPE.SCOUT:
			selectSkillGroup.Clear();
			if ((List<int>)skillFilterModalDispOpt.option ["selectedSkillType"] != null) {
				foreach (int s in (List<int>)skillFilterModalDispOpt.option["selectedSkillType"]) {
					selectSkillGroup.Add (s);
				}
			}

			UtilComponent.SetActive (objMask, selectSkillGroup.Count == 0);
			CreateFiterButton();
			break;
		}
	}

	private void CreateFiterButton(){
		// Old buttons are destroyed before rebuilding, so a reshow does not stack duplicates.
		UtilComponent.DestroyChildren (gridFilterButtonParent.gameObject);

		//フィルターボタンで選んでいるスキルグループを保持
		foreach (KeyValuePair<int, string> keyValue in skillTypeData) {
			var view = PrefabBehaviour.Load<SkillFilterButtonDataView>( PREFAB_PATH.PARTS.FILTER.SKILL_FILTER_BUTTON_VIEW, gridFilterButtonParent.transform, keyValue.Value );
			view.Init( keyValue.Key, keyValue.Value, selectSkillGroup.Contains(keyValue.Key) );
			view.InitBtn( view.buttonComponent, OnFilterButton );
			view.ViewWillApper();
		}
		gridFilterButtonParent.Reposition();
		ViewPreped();
	}

	public void OnFilterButton(BaseDataView data){
		SkillFilterButtonDataView skillView = data as SkillFilterButtonDataView;

		int skillType = skillView.filterType;
		if (skillView.isSelect == false) {
			selectSkillGroup.Add (skillType);
		} else {
			selectSkillGroup.Remove (skillType);
		}

		// Keeps the mask in step with the selection, as on first display.
		UtilComponent.SetActive (objMask, selectSkillGroup.Count == 0);
	}

	public void OnDoneButton(){
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
		// The callback receives selectSkillGroup itself, not a copy.
		skillFilterModalDispOpt.skillGroupCallback (selectSkillGroup);
		HideModal ();
	}

	public void OnOffButton(){
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.CANCEL );
		// Off clears the selection and reports the now empty list through the same callback as
		// done.
		selectSkillGroup.Clear ();
		skillFilterModalDispOpt.skillGroupCallback (selectSkillGroup);
		HideModal ();
	}
}
