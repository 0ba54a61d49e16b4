/*
 * An item cell that shows or hides its got icon from isGet.
 */
using UnityEngine;

public class MissionRewardGroupItemDataView : ItemInfoDataView {

	public UISprite spGetIcon;

	public void SetGetIcon(bool isGet){
		UtilComponent.SetActive(spGetIcon, isGet);
	}
}
