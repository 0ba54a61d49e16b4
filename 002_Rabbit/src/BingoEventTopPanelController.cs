/*
 * Drives the bingo event top page through the panel base class's prep, instantiate and appear
 * steps. Prep sends the bingo top request. Its success handler stores the response, queues the
 * event's bundles, BGM and selectable-character images for download, then reports prep done.
 * Instantiation loads the top prefab, then the title animation on a first visit, then the
 * character-select prefab while no character is chosen; each step calls the base instantiate only
 * when its part of the chain ends. On appear it plays the first-visit title or a sub tutorial and
 * shows character select or the card view. On a repeat display it hides itself and requests the
 * data again before showing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BingoEventTopPanelController : EventTopPanelControllerBase
{
	/// <summary>
	/// Parent for the character-select prefab; a preset charaSelectViewer skips loading it.
	/// </summary>
	[SerializeField] Transform trCharaSelectRoot = null;
	[SerializeField] BingoEventCharaSelectViewer charaSelectViewer = null;

	/// <summary>
	/// Parent for the top prefab; a preset bingoEventTopSubViewer skips loading it.
	/// </summary>
	[SerializeField] Transform tranPrefabRoot = null;
	[SerializeField] BingoBaseEventSubViewer bingoEventTopSubViewer = null;

	/// <summary> TOPで読みっふみτ使用するアセットバンドル</summary>
	[SerializeField] Transform trBgAssetBundleRoot = null;
	[SerializeField] GameObject objAssetBundleIns = null;

	/// <summary>
	/// Last bingo top response; every InitBingoCardSubViewer call passes it to the card view, so it
	/// must be set first.
	/// </summary>
	AppData resultData = null;

	protected override bool isLoadBgm { get { return true; }}
	/// <summary>
	/// Set once the character-select viewer has been initialised, so later appear passes don't
	/// register its callback again.
	/// </summary>
	bool isViewCharaSelect = false;
	/// <summary>
	/// Prep only starts the request; prep completion is reported from ResourseDownLoad after the
	/// response arrives.
	/// </summary>
	protected override void ViewActionPrep()
	{
		ApiGetEventData ();
	}


	/// <summary>
	/// An existing card view is initialised at once; otherwise the top bundle is loaded behind the
	/// wall loader and InstantiatedTopBundle continues the chain.
	/// </summary>
	protected override void ViewActionInstantiate()
	{
		// 既に生成済みであれば
		if(bingoEventTopSubViewer != null)
		{
			InitBingoCardSubViewer ();
			base.ViewActionInstantiate ();
		}
		else
		{
			var bundleFileName = string.Format (APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);
			var prefabFileName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP;

			InstantiateAssetBundle (bundleFileName, prefabFileName, tranPrefabRoot
				, InstantiatedTopBundle, loaderType: APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
		}
	}

	/// <summary>
	/// The loaded card view stays hidden until InitBingoCardSubViewer activates it.
	/// isSplitTitleAsset, set only in ResourseDownLoad, picks the separate title bundle; otherwise
	/// the title prefab comes from the top bundle.
	/// </summary>
	void InstantiatedTopBundle( GameObject topPrefab ) {
		// TOP画像は非表示での生成となる
		bingoEventTopSubViewer = topPrefab.GetComponent<BingoBaseEventSubViewer>();
		UtilComponent.SetActive( bingoEventTopSubViewer, false );

		//初回のみロゴ＆OP表示
		if (!Cache.kvsUser.IsLookedEventTitleEffect( targetEventId, Cache.mst.mstEventData [targetEventId].eventType )) {
			var titleBundle = isSplitTitleAsset
				? string.Format (APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TITLE, targetEventId)
				: string.Format (APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);
			var titlePrefab = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_STORY_TITLE_ANIM;

			//トップロード時に分割ロゴの専用データベースから読み込むように変更
			AppMgrs.assettBndle.LoadPrefab(titleBundle, titlePrefab, this.InstantiatedTitleEffectBundle);
		} else {
			// Character select is needed only when the event uses it and no character id above
			// zero is stored.
			if(Cache.mst.bingoData[targetEventId].isCharaSelect && BingoEventData.instance.charaSelectId <= 0) {
				InstantiateCharaSelectBundle ();
			} else {
				base.ViewActionInstantiate ();
			}
		}
	}

	/// <summary>
	/// Set only when the title prefab is loaded, that is on a first visit; ViewActionWillApper uses
	/// it under the same first-visit check.
	/// </summary>
	EventBingoStoryTitleAnimator titleEffectViewer;
	bool isSplitTitleAsset = false;
	void InstantiatedTitleEffectBundle(GameObject titleEffect) {
		titleEffectViewer = titleEffect.GetComponent<EventBingoStoryTitleAnimator>();

		if(Cache.mst.bingoData[targetEventId].isCharaSelect && BingoEventData.instance.charaSelectId <= 0) {
			InstantiateCharaSelectBundle ();
		} else {
			base.ViewActionInstantiate ();
		}
	}

	/// <summary>
	/// Ends the instantiate chain: base.ViewActionInstantiate runs at once when a viewer exists, or
	/// from the load callback after the viewer is stored.
	/// </summary>
	void InstantiateCharaSelectBundle()
	{
		// 既に生成済みであれば
		if(charaSelectViewer != null)
		{
			base.ViewActionInstantiate ();
		}
		else
		{
			var bundleFileName = string.Format (APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);
			var prefabFileName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_CHARA_SELECT;

			InstantiateAssetBundle (bundleFileName, prefabFileName, trCharaSelectRoot
				, (GameObject instance) => {
					charaSelectViewer = instance.GetComponent<BingoEventCharaSelectViewer> ();
					base.ViewActionInstantiate ();
				}, loaderType: APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
		}
	}

	/// <summary>
	/// Closes an open page transition first. On a repeat display the page is hidden and the data
	/// requested again; ApiSuccessGetEventData then re-activates it and runs the base appear.
	/// </summary>
	protected override void ViewActionWillApper()
	{
		if (AppMgrs.page.Transitioner.status == TransitionComponent.Status.OPENED) {
			AppMgrs.page.Transitioner.Close ();
		}

		//初回のみロゴ＆OP表示
		if ( !Cache.kvsUser.IsLookedEventTitleEffect( targetEventId, Cache.mst.mstEventData [getEventId].eventType ) ) {
			// The title is marked seen right after the dialog is shown, so later displays take the
			// sub tutorial branch. On decide, the dialog starts the event story when special story
			// data exists; otherwise it hides the modal and runs the sub tutorial.
			DialogManager.Show<EventBingoStoryTitleAnimator>( titleEffectViewer.gameObject, false ).SetData( targetEventId )
				.SetDecideAction(
					(object[] _) => {
						if (Cache.mst.eventSpecialStoryData.ContainsKey(getEventId)) {
							PlayStory();
						} else {
							AppMgrs.scene.HideModal();
							CallSubTutorial();
					}
				});
			Cache.kvsUser.SetEventTitleEffectLooked( targetEventId, Cache.mst.mstEventData [getEventId].eventType );
		} else {
			CallSubTutorial();
		}

		//キャラ選択パネルが無ければそのまま表示を行う
		InitCharaSelectViewer();

		// APIレスポンス後に表示
		if (despleyed)
		{
			base.gameObject.SetActive (false);
			ApiGetEventData ();
		}
		else
		{
			base.ViewActionWillApper ();
		}
	}

	protected override void ViewActionDidApper()
	{
	}

	/// <summary>
	/// イベントストーリーを見る場合
	/// </summary>
	void PlayStory() {
		// Uses the first entry of the event's special story data; if that scenario is missing from
		// master data, nothing happens.
		var scenarioStoryId = Cache.mst.eventSpecialStoryData[getEventId].First().Value.scenarioStoryId;

		// 表示するシナリオストーリーが見つからない場合は何もしない
		if(Cache.mst.scenarioStory.ContainsKey(scenarioStoryId) == false) return;

		Cache.storySelectData.SetScenarioData(scenarioStoryId);

		// The scene changes only after the transition has opened; ViewActionWillApper closes an
		// opened transition when this page appears again.
		AppMgrs.page.Transitioner.Open(() => {
			AppMgrs.scene.Next ( 
				new EventStoryAdventurePanelDisplayOption ( getEventId )
			);
		});
	}

	/// <summary>
	/// キャラクター選択パネル
	/// </summary>
	void InitCharaSelectViewer()
	{
		// While a character is still to be chosen, the select viewer is initialised once. Picking
		// a character stores its id, builds the card view and shows the confirmation dialog from
		// the event dialog bundle. Otherwise the card view is built directly.
		if (Cache.mst.bingoData [targetEventId].isCharaSelect 
			&& BingoEventData.instance.charaSelectId <= 0)
		{
			// キャラクター選択ページを色々とバグらせないために
			// ※ 生成は早い段階で済ませておく
			if (isViewCharaSelect)
			{
				return;
			}
			isViewCharaSelect = true;
			charaSelectViewer.Init (getEventId, (_chara_select_id) => {
				BingoEventData.instance.UpdateCharaSelectId (_chara_select_id);
				
				// トップへ遷移したときに生成するよう処理変更
				InitBingoCardSubViewer ();
				AssetBundleManager.Instance.LoadPrefab (APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog (targetEventId), APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BINGO_CHARA_CONFILM_CHECK, (GameObject prefab) => {
					DialogManager.Show<DialogController> (prefab, false);
				});
			});
		}
		else
		{
			InitBingoCardSubViewer ();
		}
	}

	void InitBingoCardSubViewer()
	{	
		// キャラ選択で使用したアセットバンドル回収
		Resources.UnloadUnusedAssets ();
		// The select viewer is destroyed and deactivated, then the card view is shown and filled
		// from resultData; its detail button reports to OnDetailType.
		UtilComponent.DestroyObj (charaSelectViewer);
		UtilComponent.SetActive (charaSelectViewer, false);
		UtilComponent.SetActive (bingoEventTopSubViewer, true);


		bingoEventTopSubViewer.Init (targetEventId, resultData);
		bingoEventTopSubViewer.SetDetailButton(OnDetailType);
	}


	/// <summary>
	/// API：イベント情報取得
	/// </summary>
	protected void ApiGetEventData()
	{
		// The event id is read from the display option on every request, so targetEventId holds
		// only after the first call.
		targetEventId = GetOption<EventPanelDisplayOptionBase>().eventId;

		var dic = new Dictionary<object, object>(){
			{ "event_id", targetEventId }
		};

		var param = new ApiAccess(
			string.Format("event/{0}/bingo/top", targetEventId),
			dic,
			ApiSuccessGetEventData,
			(access) => {
			ApiErrorViewApper(access);
			if (despleyed)
                {base.gameObject.SetActive(true);}
			}
		);
		AppMgrs.access.AccessSet (param);
	}


	protected void ApiSuccessGetEventData(Access access, AppData response)
	{
		resultData = response;

		// Bingo state from the response is stored before the card view reads it.
		BingoEventData.instance.SetBingoMustData (getEventId, resultData[APP_DEFINE.RESULT_RES_ACTION]);

		if(bingoEventTopSubViewer != null )
		{
			bingoEventTopSubViewer.Init(targetEventId, resultData);
		}


		// API成功後に表示(アセットバンドルが生成済みであれば反映)
		if (despleyed)
		{
			// A refresh skips the download queue and finishes the appear step that
			// ViewActionWillApper deferred.
			base.gameObject.SetActive (true);
			base.ViewActionWillApper ();
		}
		else
		{
			// First load: queue downloads, which also ends the prep step.
			ResourseDownLoad (targetEventId);
		}
	}

	protected void ResourseDownLoad(int eventId) {
		// The title bundle is queued only if it is found in the resource data; isSplitTitleAsset
		// then makes InstantiatedTopBundle load the title from it.
		var splitTitleList = ResourceDataPack.instance.GetResourceFileOne(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET]+string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TITLE, getEventId));
		if(splitTitleList != null) {
			PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TITLE, eventId));
			isSplitTitleAsset = true;
		}
		PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, eventId));
		PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, eventId));
		PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, eventId));
		// The story bundle is queued only when the event's bingo data flags it.
		if(Cache.mst.bingoData[eventId].storyAssetBundleFlg) {
			PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, eventId));
		}
		// The event BGM cue sheet, chosen by the master bgmId, is queued as a temporary binding.
		PreDownloader.AddAcb(string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[eventId].bgmId), AppCriAtom.BIND_TYPE.TEMP, true);

		if(Cache.mst.bingoData[eventId].isCharaSelect) {
			MstEventCharaSelectData mEventCharaSelectData = Cache.mst.eventCharaSelect[eventId];
			foreach( var pair in mEventCharaSelectData.charaDataDic) {
				// Only selectable characters whose IsSetItem is false get images. Character and
				// secret-character drops queue four image types each; other drop types queue none.
				if (!pair.Value.IsSetItem) {
					EventSelectCharaData mEventSelectCharaData = pair.Value;
					switch (mEventSelectCharaData.GetItemData().dropType) {
						case APP_DEFINE.DROP_TYPE.CHARA :
							PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S, mEventSelectCharaData.itemId);
							PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC	, mEventSelectCharaData.itemId);
							PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L	, mEventSelectCharaData.itemId);
							PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M	, mEventSelectCharaData.itemId);
							break;
						case APP_DEFINE.DROP_TYPE.SECRET_CHARA :
							PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S, mEventSelectCharaData.itemId);
							PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_MUSIC	, mEventSelectCharaData.itemId);
							PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_L	, mEventSelectCharaData.itemId);
							PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_M	, mEventSelectCharaData.itemId);
							break;
					}
				}
			}
		}

		// Tells the base class prep is finished once everything is queued.
		ViewPreped ();
	}
}
