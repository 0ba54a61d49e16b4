/*
 * One selectable filter entry holding an integer type and a display name. Init sets its starting
 * state, and OnCheck plays the select sound and flips isSelect, showing or hiding objActive to
 * match.
 */
using UnityEngine;

public class SkillFilterButtonDataView : BaseDataView
{
	public UILabel lblFilterName;

	public UISprite spSelectMardSprite;

	public GameObject objActive;

	public bool isSelect;

	public ButtonComponent buttonComponent;

	private string filterName = string.Empty;

	public int filterType
	{
		get;
		private set;
	}

	public void Init(int type, string name, bool isSelect)
	{
		filterType = type;
		filterName = name;
		this.isSelect = isSelect;
		UtilComponent.SetLabel(lblFilterName, name);
		UtilComponent.SetActive(objActive, this.isSelect);
	}

	public void OnCheck()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
		isSelect = !isSelect;
		UtilComponent.SetActive(objActive, isSelect);
	}
}
