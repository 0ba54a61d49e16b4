/*
 * Header of the story page showing the selected part's colour, name and new icon; after every page
 * transition it shows itself only if the current panel id is in SHOW_HEADER_PANEL.
 */
using UnityEngine;
using UniRx;

public class StoryHeader : PrefabBehaviour
{
	[SerializeField] private UIWidget backImage;
	[SerializeField] private UILabel nameLabel;
	[SerializeField] private GameObject newIcon;

	// ==============================

	protected void Start()
	{
		AppMgrs.page.NextSubject.Subscribe(e =>
		{
			SetActive(APP_DEFINE.STORY.SHOW_HEADER_PANEL.Contains(AppMgrs.page.CurrentPanelId));
		}).AddTo(this);
	}

	// 表示データ更新
	public void UpdateData(int partId, bool isNew)
	{
		// The indexer throws if partId is not in the scenario part master; 10001 and 10002 get
		// fixed names, and other parts get the PART_NO text formatted with partNo.
		var masterPartData = Cache.mst.scenarioPart[partId];

		backImage.SetWidgetColor(masterPartData.mainCol);

		switch (masterPartData.partId)
		{
			case 10001:
				nameLabel.SetLabel(MST_MESSAGE.STORY.SPECIAL);
				break;

			case 10002:
				nameLabel.SetLabel(MST_MESSAGE.STORY.EVENT);
				break;

			default:
				nameLabel.SetLabel(string.Format(MST_MESSAGE.STORY.PART_NO, masterPartData.partNo));
				break;
		}

		newIcon.SafeActive(isNew);
	}

	// ヘッダー表示
	public void SetActive(bool isActive)
	{
		this.SafeActive(isActive);
	}
}
