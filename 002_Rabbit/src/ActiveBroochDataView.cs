/*
 * Fills a brooch skill panel by loading the icon image for the brooch id and writing the skill's
 * name and detail text into two labels.
 */
using UnityEngine;

public class ActiveBroochDataView : BaseDataView
{
	[SerializeField]
	private GameImageView iconImageView;

	[SerializeField]
	private UILabel skillName;

	[SerializeField]
	private UILabel skillDescription;

	//
	// Public Methods
	//
	public void Init(int broochId, IBroochSkillViewData skillView)
	{
		iconImageView.LoadImage(broochId);
		skillName.SetLabel(skillView.Name);
		skillDescription.SetLabel(skillView.DetailComment);
	}
}
