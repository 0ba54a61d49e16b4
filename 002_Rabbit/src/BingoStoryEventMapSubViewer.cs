/*
 * Bingo story map view on the event top. Init loads map data and event items from the top response
 * and builds the map group view. Each button handler first checks isProcess, so nothing starts
 * while a gacha or map effect is running. Selecting a card opens the card panel, the live button
 * needs an active card, and the tips button replays the event title.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BingoStoryEventMapSubViewer : BingoBaseEventSubViewer
{
	[Header("Map")]
	[SerializeField] bool isEffectSelect = false;
	[SerializeField] Transform trPostGroupParent = null;
	[SerializeField] BingoEventMapDataView eventBingoStoryPostGroupDataView = null;

	/// <summary>
	/// Busy when the base viewer is busy, a gacha is executing, or the map view reports
	/// IsEffectChilled.
	/// </summary>
	public override bool isProcess
	{
		get
		{
			if (base.isProcess)
			{
				return true;
			}
			if(gachaMgr.isGachaExec) { return true; }
			if(eventBingoStoryPostGroupDataView.IsEffectChilled()) { return true; }

			return false;
		}
	}

	/// <summary>
	/// response is indexed without a null check, so callers must pass the top response.
	/// </summary>
	public override void Init (int eventId, AppData response = null)
	{
		base.Init (eventId);
		BingoEventData.instance.SetBingoMapData ();
		SetUseEventItemData (response [APP_DEFINE.RESULT_RES_ACTION] [APP_DEFINE.RESULT_RES_USER_EVENT_ITEM]);
		// カード画像描画
		SetPostInfo ();
	}

	protected void SetPostInfo ()
	{
		// Existing children are cleared first. A preset map view is re-initialised; otherwise one
		// is loaded under the parent and given its appear call.
		UtilComponent.DestroyChildren (trPostGroupParent);
		if(eventBingoStoryPostGroupDataView != null) {
			eventBingoStoryPostGroupDataView.Init (UpdateBingoCardList,UpdateInvitaitonList, isEffectSelect);
		} else {
			eventBingoStoryPostGroupDataView = PrefabBehaviour.Load<BingoEventMapDataView> (PREFAB_PATH.PARTS.EVENT.EVENT_BINGO_POST_GRUOP_DATA_VIEW, trPostGroupParent);
			eventBingoStoryPostGroupDataView.Init (UpdateBingoCardList,UpdateInvitaitonList, isEffectSelect);
			eventBingoStoryPostGroupDataView.ViewWillApper (null);
		}
	}

	protected override void UpdateEnd (MstEventBingoCardData mBingoCardData = null)
	{
		// Opens the card panel for the chosen card, stacked over the event option; mBingoCardData
		// must not be null here.
		if (isProcess) { return; }

		// 該当カードへスクロールを遷移させる
		AppMgrs.scene.Next ( 
			new EventDisplayOption ( eventId ), 
			new BingoEventCardPanelDisplayOption( eventId, mBingoCardData.bingoCardId )
		);
	}

	/// <summary>
	/// ガチャ実行時
	/// </summary>
	public void OnPushExecGacha()
	{
		if (isProcess) { return; }
		OnEventGacha();
	}

	public void OnPushEventLive()
	{
		if (isProcess) { return; }

		// アクティブになっていない場合はエラー
		if (BingoEventData.instance.activeBingoCardId <= 0) {
			DialogManager.Show<MessageDialogController>(false).SetMessage(MESSAGE_DEFINE.EVENT.EVENT_BINGO_NOT_SELECT);
			return;
		}

		// アクティブになっているカードへつなげる
		OnPushEventLiveBase (BingoEventData.instance.activeBingoCardId, BingoEventData.instance.activeBingoCardUniqueId);
	}

	/// <summary>
	/// ストーリー画面を起動する
	/// </summary>
	public void OnPushEventDetailType1()
	{
		if (isProcess) { return; }
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// Reports detail type 1 to the stored detail callback.
		eventDetailButtonCb(1);
	}


	public void OnOpneTips()
	{
		if (isProcess) { return; }
		OnReplayTitle ();
	}

	public void OnCloseTips()
	{
		UtilComponent.SetActive (objTips, false);
	}

	/// <summary>
	/// Shows the story-bundle title animation as a dialog that hides itself on decide; the title is
	/// marked seen as soon as loading starts.
	/// </summary>
	public void OnReplayTitle() {
		var mEventData = Cache.mst.mstEventData[eventId];
		var assetBundle = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, eventId);

		AssetBundleManager.Instance.LoadPrefab(assetBundle, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_STORY_TITLE_ANIM, (GameObject prefab) => {
			DialogManager.Show<EventBingoStoryTitleAnimator>( prefab, false ).SetData( eventId ).SetDecideAction(( object[] _ ) => {
				DialogManager.Hide();
			});
		});

		Cache.kvsUser.SetEventTitleEffectLooked( eventId, mEventData.eventType );
	}

}
