/*
 * Runs the character top screen, which shows the user's main deck in five slot positions.
 * ViewActionPrep sets the localized labels, creates a fresh Cache.charaSynthesisData and requests
 * "card/deck/top/index". The success handler updates the cached unread style ids and over-limit
 * item counts, queues image downloads and then calls ViewPreped. ViewActionWillApper resets the
 * cached state and rebuilds one view per filled slot, recording each character in charaList.
 * OpenPanorama later reads charaList to lay out full cards scaled to the screen. The button
 * handlers open the formation list and the up-status and brooch dialogs for the same main deck.
 */
using System.Collections.Generic;
using System.Linq;
using static APP_DEFINE;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class CharaTopPnaelController : PanelController
{
	/// <summary>
	/// Parents for the five deck slots, indexed by slotNo - 1, so slot 3 goes under tranceForms[2].
	/// ViewActionWillApper dereferences all five entries, so every one must be assigned in the
	/// Inspector.
	/// </summary>
	public Transform[] tranceForms = new Transform[5]{
		null,
		null,
		null,
		null,
		null
	};
	public UILabel deckName;
	public UILabel redValue;
	public UILabel blueValue;
	public UILabel greenValue;
	public GameObject arousalMask;
	public UILabel lblSkill;
	public UILabel lblSkillDescription;
	public UIPanel panoramaPanel;
	public UIGrid panoramaGrid;
	public Animator animator;
	public GameObject objCamera;
	public GameObject objPrinUp;
	public GameObject objCover;
	public GameObject objUpStatusIcon;
	[SerializeField]
	GameObject objActiveBroochButton = default;
	public UILabel lblNotice;
	public UILabel lblFormation;
	public UILabel lblPowerUp;
	public UILabel lblOverLimit;
	public UILabel lblArousal;
	public UILabel lblList;
	public UILabel lblStorage;
	public UILabel lblRabbitNote;
	public UILabel lblPurinUp;
	/// <summary>
	/// Holds one entry per filled main-deck slot, in slotDataDic enumeration order.
	/// ViewActionWillApper clears it and CreateMainDeck refills it; OpenPanorama reads it for both
	/// the card count and the card contents.
	/// </summary>
	List<ViewCharaData> charaList = new List<ViewCharaData>();
	float checkTime;

	#region ViewActionPrep

	protected override void ViewActionPrep()
	{
		SetLabels();
		// オーバーリミットアイテムの所持数の所得に使います
		Cache.charaSynthesisData = new CharaSynthesisData();
		// The request's success handler fills userItemDataDic on the object created just above, so
		// that object must exist before this call.
		ApiGetUserData();
	}

	void SetLabels()
	{
		UtilComponent.SetLabel( lblNotice, MST_MESSAGE.DECK.DECK_NOTICE );
		UtilComponent.SetLabel( lblFormation, MST_MESSAGE.DECK.DECK_FORMATION );
		UtilComponent.SetLabel( lblPowerUp, MST_MESSAGE.DECK.DECK_POWER_UP );
		UtilComponent.SetLabel( lblOverLimit, MST_MESSAGE.DECK.DECK_OVER_LIMIT );
		UtilComponent.SetLabel( lblArousal, MST_MESSAGE.DECK.DECK_AROUSAL );
		UtilComponent.SetLabel( lblList, MST_MESSAGE.DECK.DECK_LIST );
		UtilComponent.SetLabel( lblStorage, MST_MESSAGE.CHARA.CHARA_STORAGE_BUTTON_NAME );
		UtilComponent.SetLabel( lblRabbitNote, MST_MESSAGE.DECK.DECK_RABBIT_NOTE );
		UtilComponent.SetLabel( lblPurinUp, MST_MESSAGE.DECK.DECK_PURIN_UP );
	}

	protected override void ViewActionWillApper()
	{
		// This depends on Cache.charaSynthesisData having been set, as ViewActionPrep does. The
		// list and the slot children are cleared before rebuilding so that views and charaList
		// entries from an earlier appearance do not pile up.
		Cache.charaSynthesisData.Reset();
		charaList.Clear();
		for ( int i = 0; i < 5; i++ )
		{
			UtilComponent.DestroyChildren( tranceForms[i].gameObject );
		}
		CreateMainDeck();
		// アップステータス
		UserDeckData deckData = Cache.user.deck[ Cache.user.param.mainDeckNo ];
		UtilComponent.SetActive( objUpStatusIcon, deckData.isUpStatus );
		// ブローチ発動猶予背景アイコン
		objActiveBroochButton.SafeActive(deckData.HasBroochPassiveUpStatus);
		ViewDidApper();
	}

	protected override void ViewActionWillDisappear()
	{
		UtilComponent.SetActive( objCover, false );
		base.ViewActionWillDisappear();
	}

	protected override void CallSubTutorial()
	{
		if( panelDispOpt.SkipSubTutorial ) return;
		if( !Cache.isDbDownloadEnd ) return;

		subTutorialList = new List<MstSubTutorialData>();
		subTutorialIndex = 0;

		// On the first visit this shows only sub-tutorials that have no params. On later visits it
		// shows only the brooch-condition ones, and only once the main deck holds a brooch
		// character. Either branch marks the panel as seen before loading, so each set is shown
		// once.
		var panelId = panelDispOpt.PanelId;
		if (!Cache.kvsUser.IsLookedPanel(panelId))
		{
			subTutorialList = Cache.mst.GetSubTutorial(panelId)
			                        .Where(subTutorial => subTutorial.param.Count == 0)
			                        .ToList();

			Cache.kvsUser.SetPanelLooked(panelId);
		}
		else if (!Cache.kvsUser.IsLookedSpecifiedPanelLooked(panelId, SUB_TUTORIAL.CONDITION.BROOCH) && Cache.user.HasMainDeckCharaBrooch())
		{
			subTutorialList = Cache.mst.GetSubTutorial(panelId)
									.Where(subTutorial => subTutorial.param.ContainsKey("condition"))
									.Where(subTutorial => (int)subTutorial.param["condition"] == (int)SUB_TUTORIAL.CONDITION.BROOCH)
									.ToList();
			
			Cache.kvsUser.SetSpecifiedPanelLooked(panelId, SUB_TUTORIAL.CONDITION.BROOCH);
		}

		if( subTutorialList == null ) return;
		// Also runs when neither branch matched, with the empty list created above.
		LoadSubTutorialItem();
	}

	#endregion

	#region ApiGetUserData

	void ApiGetUserData()
	{
		IDictionary<object, object> sendData = new Dictionary<object, object>();
		// Sends an empty payload; a failure is routed to ApiErrorViewApper instead of the success
		// handler.
		ApiAccess api = new ApiAccess( "card/deck/top/index", sendData, ApiSuccessGetUserData, ApiErrorViewApper );
		AppMgrs.access.AccessSet( api );
	}

	void ApiSuccessGetUserData( Access access, AppData resultData )
	{
		// The mask covers the arousal button until the arousal step is opened; taps on it go to
		// OnArousalMask.
		UtilComponent.SetActive( arousalMask, !Cache.user.IsOpenedStep( USER_STEP.STEP_ID.AROUSAL ) );
		// Each unread-id list is replaced only when the server sends its key; otherwise the cached
		// list is kept as it is.
		if( resultData[ "action" ].ContainsKey( "unread_chara_style_ids" ) )
		{
			Cache.user.param.unreadCharaStyleIds.Clear();
			foreach( AppData data in resultData[ "action" ][ "unread_chara_style_ids" ] )
			{
				int id = data;
				Cache.user.param.unreadCharaStyleIds.Add( id );
			}
		}
		if( resultData[ "action" ].ContainsKey( "result_style_ids_for_story" ) )
		{
			Cache.user.param.unreadTvCharaStyleIds.Clear();
			foreach( AppData data in resultData[ "action" ][ "result_style_ids_for_story" ] )
			{
				int id = data;
				Cache.user.param.unreadTvCharaStyleIds.Add( id );
			}
		}
		// With server data, the dictionary holds the reported quantities. Without it, every master
		// over-limit item gets 0, so later lookups still find a key. Dictionary.Add throws if an
		// itemId repeats.
		var userItemdata = resultData[ "action" ][ "user_overlimit_item" ]; 
		Cache.charaSynthesisData.userItemDataDic = new Dictionary<int, int>();
		if( userItemdata != null )
		{
			foreach( AppData data in userItemdata )
			{
				var itemData = new ItemApiData( data );
				Cache.charaSynthesisData.userItemDataDic.Add( itemData.itemId, itemData.itemQuantity );
			}
		}
		else
		{
			foreach( KeyValuePair<int, MstOverLimitItemData> itemData in Cache.mst.overlimitItem )
			{
				Cache.charaSynthesisData.userItemDataDic.Add( itemData.Value.itemId, 0 );
			}
		}
		var bonusCampaignList = Cache.mst.GetOpenBonusCampaign();
		// The pudding-up marker shows when at least one open bonus campaign is a member campaign.
		UtilComponent.SetActive( objPrinUp, bonusCampaignList.Any( e => e.Value.IsMemberCampaign ) );
		ResourseDownLoad();
	}

	/// <summary>
	/// Queues small icons for every owned and stored character, choosing the secret image type by
	/// isSecret. It also queues every pudding item image and full card images for the filled
	/// main-deck slots, then signals ViewPreped.
	/// </summary>
	protected void ResourseDownLoad()
	{
		foreach( var data in Cache.user.chara )
		{
			UserCharaData userCharaData = data.Value;

			PreDownloader.AddImage( 
				CARD.ConvertCharaImageType( FILE.IMAGE_TYPE.CHARA_ICON_S, userCharaData.isSecret ), 
				userCharaData.charaId 
			);
		}

		foreach( var data in Cache.user.charaStorage )
		{
			UserCharaData userCharaData = data.Value;

			PreDownloader.AddImage( 
				CARD.ConvertCharaImageType( FILE.IMAGE_TYPE.CHARA_ICON_S, userCharaData.isSecret ), 
				userCharaData.charaId 
			);
		}

		foreach( var puddingItem in Cache.mst.puddingItem )
		{	
			PreDownloader.AddImage(
				FILE.IMAGE_TYPE.ITEM_PUDDING, 
				puddingItem.Value.ItemId
			);
		}

		int deckNo = Cache.user.param.mainDeckNo;
		UserDeckData userDeckData = Cache.user.deck[deckNo];

		foreach( var data in userDeckData.slotDataDic )
		{
			UserDeckSlotData deckSlotData = data.Value;

			if( deckSlotData.userCharaData != null )
			{
				UserCharaData userCharaData = deckSlotData.userCharaData;
				PreDownloader.AddCharaCardImage( userCharaData );
			}
		}
		
		ViewPreped();
	}

	#endregion


	public void CreateMainDeck()
	{
		int deckNo = Cache.user.param.mainDeckNo;
		// If the main deck number has no deck, nothing is built and the deck labels keep their
		// previous text.
		if( !Cache.user.deck.ContainsKey( deckNo ) ) return;
		UserDeckData userDeckData = Cache.user.deck[deckNo];

		foreach( var data in userDeckData.slotDataDic )
		{
			UserDeckSlotData deckSlotData = data.Value;

			if( deckSlotData.userCharaData != null )
			{
				charaList.Add( new ViewCharaData( deckSlotData.userCharaData.mstChara, deckSlotData.userCharaData.isSecret ) );

				UserCharaData userCharaData = deckSlotData.userCharaData;

				// The instance is named after the character, so charaId 1203 gives
				// "chara_ID::1203".
				CharaTopCharaDataView charaDataView =
					PrefabBehaviour.Load<CharaTopCharaDataView>( 
						PREFAB_PATH.PARTS.CHARA.CHARA_TOP_CHARA_DATA_VIEW,
						tranceForms[ deckSlotData.slotNo - 1 ],
						string.Format( "chara_ID::{0}", userCharaData.charaId )
					);

				charaDataView.Init( userCharaData );
				// A press on the slot opens the formation list for that slot through
				// GoCharaListPanel.
				charaDataView.InitBtn( charaDataView.pressBtn, GoCharaListPanel );
				charaDataView.SetBroochIcon( Cache.user.GetCharaEquipBroochDataList( userCharaData.charaUniqueId ) );
				charaDataView.SetCharaTopInfo( userDeckData, deckSlotData.slotId );
				charaDataView.ViewWillApper();
			}
		}
		SetDeckLabel( userDeckData );
	}

	void SetDeckLabel( UserDeckData userDeckData )
	{
		UtilComponent.SetLabel( deckName, userDeckData.name );
		// "{0:#,0}" adds group separators, so 1234567 is shown as "1,234,567" in a culture that
		// uses commas, and 0 as "0".
		UtilComponent.SetLabel( redValue, string.Format( "{0:#,0}", userDeckData.sumAttributeRedValue ) );
		UtilComponent.SetLabel( blueValue, string.Format( "{0:#,0}", userDeckData.sumAttributeBlueValue ) );
		UtilComponent.SetLabel( greenValue, string.Format( "{0:#,0}", userDeckData.sumAttributeGreenValue ) );
		// With no center character, the placeholder skill name and description messages are shown
		// instead.
		if( userDeckData.centerCharaData != null )
		{
			UtilComponent.SetLabel( lblSkill, userDeckData.centerCharaData.centerSkillName );
			UtilComponent.SetLabel( lblSkillDescription, userDeckData.centerCharaData.centerSkillComment );
		}
		else
		{
			UtilComponent.SetLabel( lblSkill, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_CENTER );
			UtilComponent.SetLabel( lblSkillDescription, MST_MESSAGE.CHARA.CHARA_NO_SKILL_DESCRIPTION );
		}
	}

	public void GoCharaListPanel( BaseDataView baseDataView )
	{
		CharaDataView charaDataView = (CharaDataView)baseDataView;
		int deckNo = Cache.user.param.mainDeckNo;
		UserDeckData userDeckData = Cache.user.deck[deckNo];
		CharaFormationListPanelDisplayOption displayOption =
			new CharaFormationListPanelDisplayOption( userDeckData, charaDataView.userCharaData, charaDataView.SlotId );
			if( charaDataView.userCharaData != null ) displayOption.AddRemoveCharaIds( charaDataView.userCharaData.charaUniqueId );
		AppMgrs.scene.Next( displayOption, false );
	}

	public void OnArousalMask()
	{
		Cache.user.ShowCheckDialogIfArousalLocked();
	}


	#region PanoramaView
	// パノラマ画面を開く
	public void OpenPanorama()
	{
		// Ignored while the scene manager reports any ongoing process, which prevents opening
		// during transitions.
		if( AppMgrs.scene.IsProcess( true, true, true, true ) ) return;

		// The cover blocks input until panoramaButtonEnable or InitPanorama lowers it.
		UtilComponent.SetActive( objCover, true );
		AppMgrs.scene.HideHeaderFooter( true, true );
		float fWidth = 0;
		float fHeight = 0;
		panoramaPanel.baseClipRegion = new Vector4( 0, 0, AppMgrs.screen.ManualSize.x, AppMgrs.screen.ManualSize.y ); //画面サイズにクリッピング処理を施す
		foreach( ViewCharaData charaData in charaList )
		{
			var cardView = PrefabBehaviour.Load<CharaCardDataView>(
				PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW,
				panoramaGrid.transform
			);
			cardView.CharaTopPanoramaInit( charaData );
			// The size comes from the first card and is used for all of them, which assumes every
			// card back texture has the same size.
			if( fWidth == 0f ) fWidth = cardView.charaBackImageView.GetComponent<UITexture>().localSize.x;
			if( fHeight == 0f ) fHeight = cardView.charaBackImageView.GetComponent<UITexture>().localSize.y;
			cardView.ViewWillApper();
		}
		panoramaGrid.Reposition();
		// For example, a 1280x720 screen, 4 characters and 400x800 cards give fWidthRate = 1280 /
		// 4 / 400 = 0.8 and fHeightRate = 720 / 800 = 0.9. Since there are more than two
		// characters, 0.8 is chosen.
		float fWidthRate = AppMgrs.screen.ManualSize.x / charaList.Count / fWidth;
		float fHeightRate = AppMgrs.screen.ManualSize.y / fHeight;
		AppMgrs.touch.pinch.targetScreenPinchComponent = panoramaGrid.GetComponent<ScreenPinchComponent>();
		AppMgrs.touch.pinch.fitWidthRate = fWidthRate;
		AppMgrs.touch.pinch.fitHeightRate = fHeightRate;
		//キャラの数で大きさを変える。2人以下だったら縦幅に、3人以上だったら横幅に合わせる
		if( charaList.Count <= 2 )
		{
			AppMgrs.touch.pinch.savePinchRate = fHeightRate;
		}
		else
		{
			AppMgrs.touch.pinch.savePinchRate = fWidthRate;
		}
		// The chosen rate is applied uniformly to x and y and is also stored as the pinch start
		// rate.
		panoramaGrid.transform.localScale = new Vector3( AppMgrs.touch.pinch.savePinchRate, AppMgrs.touch.pinch.savePinchRate, 1f );
		animator.SetTrigger( "ShowPanorama" );
	}

	/// <summary>
	/// Lowers the input cover that OpenPanorama raised.
	/// </summary>
	public void panoramaButtonEnable()
	{
		UtilComponent.SetActive( objCover, false );
	}

	// パノラマ画面を閉じる
	public void ClosePanorama()
	{
		// Input stays blocked during the hide animation until InitPanorama lowers the cover.
		UtilComponent.SetActive( objCover, true );
		AppMgrs.scene.ApearHeaderFooter( true, true );
		animator.SetTrigger( "HidePanorama" );
	}

	// パノラマカード生成
	public void InitPanorama()
	{
		UtilComponent.SetActive( objCover, false );
		// Destroys the cards and resets the position, clip offset, scale and pinch state, so the
		// next OpenPanorama starts from scale 1 with no leftover cards.
		UtilComponent.DestroyChildren( panoramaGrid.transform );
		panoramaPanel.transform.localPosition = Vector3.zero;
		panoramaPanel.clipOffset = Vector2.zero;
		panoramaGrid.transform.localScale = Vector3.one;
		panoramaGrid.GetComponent<ScreenPinchComponent>().AllReset();
	}
	#endregion

	public void OnInfoButton()
	{
		AppMgrs.audio.PlaySe( SE_ID.DONE );
		// Shows the up-status details for the current main deck.
		DialogManager.Show<UpStatusCheckDialogController>( false )
			.SetData( Cache.user.deck[ Cache.user.param.mainDeckNo ] );
	}

    public void OnActiveBroochButton()
    {
        AppMgrs.audio.PlaySe(SE_ID.DONE);
        var userDeckData = Cache.user.deck[Cache.user.param.mainDeckNo];
        // Collects the active brooch ids for the main deck and passes them, together with the
        // deck, to the detail dialog.
        var broochIdList = OtoSkillUtility.GetActiveBroochIdList(userDeckData, null, 0);

        DialogManager.Show<ActiveBroochDetailDialogController>(false)
            .SetData(broochIdList, userDeckData);
    }
}
