/*
 * Shows one mission in a modal. The title is the map name, looked up by the mission's event id and
 * map id. The map image loads only for a cleared mission; otherwise the view root is moved to the
 * origin.
 */
using UnityEngine;

public class AppealEventContentViewModalController : ModalController
{
	/// <summary>
	/// マップ画像
	/// </summary>
	[SerializeField]
	private GameImageView _mapOpenImageView;

	[SerializeField]
	private AppealEventUnlockDataView _unlockDataView;

	[SerializeField]
	private Transform transViewRoot;

	protected override void ViewActionPrep()
	{
		AppealEventContentViewModalDisplayOption optAppealEvView = modalDispOpt as AppealEventContentViewModalDisplayOption;

		_unlockDataView.Init(optAppealEvView._userContentData);

		//--マップ情報
		//開放済みならマップの設定
		int mapId = optAppealEvView._userContentData._mstContentData.mapId;
		int eventId = optAppealEvView._userContentData._mstContentData.eventId;
		MstEventAppealMapData mstMapData = Cache.mst.eventAppealMapData[eventId][mapId];
		UtilComponent.SetLabel(lblTitle, mstMapData.GetMapName());

		if (optAppealEvView._userContentData._missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
		{
			_mapOpenImageView.LoadImageName(mstMapData.imageUrl, false);
		}
		else
		{
			transViewRoot.localPosition = Vector3.zero;
		}

		base.ViewActionPrep();
	}
}
