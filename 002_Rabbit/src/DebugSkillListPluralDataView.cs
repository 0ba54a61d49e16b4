/*
 * Binds skill panel data to a child view, resets the scroll panel to its top, and sizes a box
 * collider from the view's label size; each click calls IncrementDrowLv on the data and redraws
 * the view.
 */
using UnityEngine;

public class DebugSkillListPluralDataView : BaseDataView
{
	private DebugSkillListPanelData skillPlual;

	public UIPanel scrollViewPanel;
	public BoxCollider charaBoxCollider;
	public BoxCollider boxCollider;

	private float initViewsYPosition;
	public DebugSkillListDataView view;

	private bool isInit = true;

	public void PlualInit(DebugSkillListPanelData panelData)
	{
        skillPlual = panelData;

		if(view != null)
		{
            view.InitSkillDataView(skillPlual);
		}

		// Both the position y and the clip offset y go to zero, so the clipped area stays aligned
		// with the panel.
		scrollViewPanel.transform.localPosition = new Vector2(scrollViewPanel.transform.position.x, 0 );
		scrollViewPanel.clipOffset = new Vector2(scrollViewPanel.clipOffset.x, 0);

		// Exactly one matching character disables the collider; zero or several enable it.
		if (skillPlual.idMatchChara.Count == 1) {
			charaBoxCollider.enabled = false;
						
		} else {
			charaBoxCollider.enabled = true;
		}

		BoxColliderReSize ();
		// This must follow the resize. Center y is minus half the height, so the collider extends
		// downward from the origin; a height of 200 gives center y -100.
		boxCollider.center = new Vector3 (boxCollider.center.x, -(boxCollider.size.y / 2), boxCollider.center.z);
	}

	private void BoxColliderReSize()
	{
		boxCollider.size = new Vector2 (680f, view.lblCharaSize.y);
	}

	private void SkillLvUpper()
	{
        skillPlual.IncrementDrowLv();
        view.InitSkillDataView(skillPlual);
	}

	public void OnSkillClick()
	{
		SkillLvUpper ();
	}
}
