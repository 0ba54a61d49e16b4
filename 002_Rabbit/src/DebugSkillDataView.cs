/*
 * Shows one skill's ID, name and a comment line built from its activate and finish types, and
 * keeps a check box whose visibility toggles with each click.
 */
using UnityEngine;

public class DebugSkillDataView : BaseDataView 
{
	public UILabel labelSkillID;
	public UILabel labelSkillName;
	public UILabel labelSkillComment;

	public MstSkillData skillData;

	public GameObject checkBox;

	public bool isChecked = false;

	// Use this for initialization
	public void Init(MstSkillData skilldata)
	{
		skillData = skilldata;
		UtilComponent.SetLabel(labelSkillID,skillData.skillId);
		UtilComponent.SetLabel(labelSkillName,skillData.name);
		// Without a main effect, the comment label and the check box are left as they were, since
		// the finish type is read from that effect.
		if(skilldata.mainEffect == null) return;
		UtilComponent.SetLabel(labelSkillComment,skillData.comment + "(" + skillData.activateType + ":" +
			skillData.mainEffect.finishType);
		checkBox.SetActive(isChecked);
	}

	public void OnClick()
	{
		isChecked = !isChecked;
		checkBox.SetActive(isChecked);
	}
}
