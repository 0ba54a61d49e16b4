/*
 * Shows what a stage costs to play: hearts (stamina) by default, or an event item icon for
 * item-consuming event stages. The normal Init picks between these. UpdateNeedCostView multiplies
 * the heart cost by the boost ratio and turns the label red when the player cannot pay. The
 * scenario Init shows the heart cost for a first run or a retry.
 */
using UnityEngine;

public class NeedCostView : PrefabBehaviour
{
	#region comp
	[SerializeField]
	private UILabel _costLabel;

	[SerializeField]
	private GameImageView _imageView;

	[SerializeField]
	private GameObject _heart;
	#endregion


	/// <summary>
	/// 通常時の初期化
	/// </summary>
	/// <param name="stageData"></param>
	/// <param name="ratio"></param>
	/// <param name="collectData"></param>
	public void Init(MstStageData stageData , int ratio = 1, MstEventCollectData collectData = null)
	{
		var eventStageData = stageData as MstEventStageData;
		// Item mode needs an event stage that consumes items and collect data; anything else falls
		// through to the heart display.
		if (eventStageData != null  && eventStageData.isConsumeItem && collectData != null)
		{
			// Starts as the small red item image; red, green and blue attributes switch to their
			// big-icon images, and other attributes keep this one.
			var imageType = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_RED;
			switch (collectData.mainAttribute)
			{
				case OtoAttribute.ATTRIB.RED:
					imageType = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_RED;
					break;
				case OtoAttribute.ATTRIB.GREEN:
					imageType = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_GREEN;
					break;
				case OtoAttribute.ATTRIB.BLUE:
					imageType = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_BLUE;
					break;
			}

			_heart.SafeActive(false);
			_imageView.SafeActive(true);
			this._imageView.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageType], eventStageData.eventId), false);
			// The item cost scales with the boost ratio, so 3 items at ratio 2 show "-6".
			UtilComponent.SetLabel(this._costLabel, string.Format("-{0}", eventStageData.lostItemCount * ratio));
			return;	//	アイテム消費ステージはこれ以降の処理をしない
		}

		_heart.SafeActive(true);
		_imageView.SafeActive(false);
		this.UpdateNeedCostView(stageData, ratio);

	}

	/// <summary>
	/// シナリオ時の初期化
	/// </summary>
	/// <param name="stageData"></param>
	/// <param name="isRetry"></param>
	public void Init(MstScenarioStageData stageData, bool isRetry)
	{
		_heart.SafeActive(true);
		_imageView.SafeActive(false);
		// Retries cost retlyLostHp instead of lost_hp.
		int costValue = !isRetry? stageData.lost_hp : stageData.retlyLostHp;

		UtilComponent.SetLabel(this._costLabel, string.Format("-{0}", costValue));
	}

	public void UpdateNeedCostView(MstStageData stageData, int ratio)
    {
        var needCost = stageData.lost_hp * ratio;
        // Current HP above the maximum is capped at hpMax before the comparison.
        var currentHp = (Cache.user.param.currentHp < Cache.user.param.hpMax) ? Cache.user.param.currentHp : Cache.user.param.hpMax;
        // 体力が足りてない場合は赤くする
        Color labelColor = ( needCost <= currentHp ) ? APP_DEFINE.COLOR.white : APP_DEFINE.COLOR.red;

        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
        {
            MstEventStageData eventStageData = stageData as MstEventStageData;
            MstEventData mstEventData;
            Cache.mst.mstEventData.TryGetValue(eventStageData.eventId, out mstEventData);

            switch (mstEventData.eventType)
            {
                // Loop events compare the cost with the loop page's event stamina instead of user
                // HP, and treat the current page as a LoopEventPageController.
                case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
                    labelColor = (stageData.lost_hp * ratio) <= ((LoopEventPageController)AppMgrs.page.CurrentPage).GetEventStamina().stamina ? APP_DEFINE.COLOR.white : APP_DEFINE.COLOR.red;
                    break;

                default:
                    break;
            }
        }


        UtilComponent.SetWidgetColor(_costLabel, labelColor);
        UtilComponent.SetLabel(_costLabel, string.Format("-{0}", stageData.lost_hp * ratio));
    }
}
