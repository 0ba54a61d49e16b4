/*
 * Drives the info panel. On preparation it asks the server for the current info version, downloads
 * the info JSON only when that version differs from the locally stored one or the file is missing,
 * queues all info images and then reports the panel prepared. On appearing it shows an error
 * dialog if the fetch failed, computes the newest update time per info type for the badges, and
 * builds the topic list. Tab buttons rebuild the list for one info type, and each rebuild records
 * a view time per type in the local cache, which the badge check compares against. Banner and
 * long-text taps are guarded by the base class's process counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// インフォページ_トップパネルのコントローラー
/// </summary>
public class InfoTopPanelController : PanelController {
	[SerializeField] public UIPanel pnlInfoList = null;						//!< インフォリストパネル
	[SerializeField] public UIScrollView scrollView = null;					//!< スクロールビュー
	[SerializeField] public UITable tableInfoList = null;					//!< インフォリステーブル

	/// <summary>
	/// Maps info type to the newest update time among currently open entries, with key 0 holding
	/// the newest across all types; rebuilt by CheckBadgeInfo on each appear and reused by every
	/// list rebuild.
	/// </summary>
	private Dictionary<int, DateTime> infoUpdateDateList = null;			//!< 各インフォタイプの公開最終更新時間リスト

	[SerializeField] public GameObject badgeTopic = null;					//!< トピックのバッジ
	[SerializeField] public GameObject badgeImportant = null;				//!< お知らせのバッジ
	[SerializeField] public GameObject badgeMaintenance = null;				//!< メンテナンスのバッジ
	[SerializeField] public GameObject badgeEvent = null;					//!< イベントのバッジ
	[SerializeField] public GameObject badgeBugFix = null;					//!< 不具合修正

	[SerializeField] public UILabel lblTopic = null;                        //!< トピックラベル
	[SerializeField] public UILabel lblImportant = null;					//!< お知らせラベル
	[SerializeField] public UILabel lblMaintenaice = null;					//!< メンテナンスラベル
	[SerializeField] public UILabel lblEvent = null;                        //!< イベントラベル
	[SerializeField] public UILabel lblBugFix = null;						//!< 不具合修正ラベル

	/// <summary>
	/// Disabled while a list is rebuilt and enabled again only after the rebuilt list has been laid
	/// out.
	/// </summary>
	[SerializeField] public BoxCollider[] colliders;						//!< コライダーリスト

	private List<InfoDataView> infoDataList = new List<InfoDataView>();		//!< インフォデータリスト
	/// <summary>
	/// Set by a failed info download or a failed cache update; read only when the panel appears, to
	/// show the error dialog.
	/// </summary>
	private bool isFailedGetInfo;											//!< インフォ取得に失敗
	/// <summary>
	/// Type of the list now shown, so pressing the current tab again does nothing.
	/// </summary>
	private APP_DEFINE.INFO.INFO_LIST_TYPE viewInfoListType;						//!< 現在表示しているリストタイプ


	protected override void ViewActionPrep()
	{
        UtilComponent.SetLabel(lblTopic, MST_MESSAGE.INFO.INFO_TOPIX_BTN);
        UtilComponent.SetLabel(lblImportant, MST_MESSAGE.INFO.INFO_IMPORTANT_BTN);
        UtilComponent.SetLabel(lblMaintenaice, MST_MESSAGE.INFO.INFO_MAINTENANCE_BTN);
        UtilComponent.SetLabel(lblEvent, MST_MESSAGE.INFO.INFO_EVENT_BTN);
        UtilComponent.SetLabel(lblBugFix, MST_MESSAGE.INFO.INFO_BUG_FIX_BTN);
		// ViewPreped is reached through ApiSccess's paths; an API error goes to ApiErrorViewApper
		// instead.
		ApiNewInfo();
	}

	protected override void ViewActionWillApper()
	{
		// エラー
		if (isFailedGetInfo) {
			DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.INFO.INFO_GET_FAILD);
		}
		CheckBadgeInfo();
		// isFirst forces the build even when viewInfoListType already equals TOPIC, as after an
		// earlier visit.
		CreateInfoList(APP_DEFINE.INFO.INFO_LIST_TYPE.TOPIC, 5f, true);
		ViewDidApper();
    }

	/// <summary>
	/// バッジ判定
	/// </summary>
	private void CheckBadgeInfo()
	{
		infoUpdateDateList = new Dictionary<int, DateTime>();
		foreach (KeyValuePair<int, SysInfoData> kvp in Cache.sysinfo.infoTopicData) {
			if (AppDateTime.IsWithIn(kvp.Value.openDate, kvp.Value.closeDate)) {
				SysInfoData infoData = kvp.Value;
				// The time used is openDate when AppDateTime.IsFuture holds for the parsed
				// updateDate against openDate, otherwise the parsed updateDate.
				DateTime dateTime = AppDateTime.IsFuture(DateTime.Parse(infoData.updateDate), infoData.openDate) ? infoData.openDate : DateTime.Parse(infoData.updateDate);
				// 追加
				if (infoUpdateDateList.ContainsKey(infoData.infoType)) {
					// Keeps the maximum per type: two entries of one type at times T1 and a later
					// T2 leave T2 stored, in either order.
					if (infoUpdateDateList[infoData.infoType] < dateTime) {
						infoUpdateDateList[infoData.infoType] = dateTime;
					}
				} else {
					infoUpdateDateList[infoData.infoType] = dateTime;
				}

				// InfoType All
				int allInfoType = 0;
				// 追加
				if (infoUpdateDateList.ContainsKey(allInfoType)) {
					if (infoUpdateDateList[allInfoType] < dateTime) {
						infoUpdateDateList[allInfoType] = dateTime;
					}
				} else {
					infoUpdateDateList[allInfoType] = dateTime;
				}
			}
		}

		SetInfoTypeBadge(infoUpdateDateList);
	}

	/// <summary>
	/// 新着情報 API
	/// </summary>
	private void ApiNewInfo()
	{
        IDictionary<object, object> param = new Dictionary<object, object>();
		ApiAccess access = new ApiAccess(
			"info/version/index",
			param,
			(_accessInfo, resultDataInfo) => {
				// 成功
				ApiSccess(resultDataInfo["action"]);
			},
			ApiErrorViewApper
		);
		AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// アセットver. 取得成功
	/// </summary>
	private void ApiSccess(AppData resultDataInfo)
	{
		// A version change or a missing info file each trigger a download; otherwise the cached
		// info is used as is.
		if ((int)resultDataInfo["info_version"] != Cache.kvsLocal.InfoVersion || !FileManager.Instance.IsExistInfoJson()) {
			int updateInfoVersion = (int)resultDataInfo["info_version"];
			AppDebug.Log("[Info Data] Update version : " + Cache.kvsLocal.InfoVersion + " -> " + updateInfoVersion);

			ResourceDownLoad resLoader = new ResourceDownLoad(null);
			resLoader.AddInfoJson(APP_DEFINE.FILE.RESOURCE_TYPE.INFO, APP_DEFINE.FILE.INFO_JSON, updateInfoVersion, 
				(resorceAccess, data) => { 
					// A failed cache update only sets the flag; preparation still continues to the
					// image download.
					Cache.sysinfo.UpdateSysInfoData(resorceAccess, data, () => {
						// 失敗
						isFailedGetInfo = true;
					});
					ResourcesDownLoad();
				},
				(a) => {
					// 失敗
					AppDebug.Log("[Info Data] Failed to get.");
					// On download failure the request is cancelled and the panel is still reported
					// prepared, so it opens and shows the error dialog.
					a.Cancel(true);
					isFailedGetInfo = true;
					ViewPreped();
				}
			);
			AppMgrs.access.AccessKeeperSet(resLoader, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
		} else {
			ResourcesDownLoad();
		}
	}

	/// <summary>
	/// リソースダウンロード
	/// </summary>
	private void ResourcesDownLoad()
	{
		PreDownloader.AddInfoALLImage();
		ViewPreped();
	}

	/// <summary>
	/// トピックボタン
	/// </summary>
	public void OnTopicBtn()
	{
		CreateInfoList(APP_DEFINE.INFO.INFO_LIST_TYPE.TOPIC, 5f);
	}

	/// <summary>
	/// お知らせボタン
	/// </summary>
	public void OnImportantBtn()
	{
		CreateInfoList(APP_DEFINE.INFO.INFO_LIST_TYPE.IMPORTANT);
	}

	/// <summary>
	/// メンテナンスボタン
	/// </summary>
	public void OnMaintenanceBtn()
	{
		CreateInfoList(APP_DEFINE.INFO.INFO_LIST_TYPE.MAINTENANCE);
    }

	/// <summary>
	/// イベントボタン
	/// </summary>
    public void OnEventBtn()
	{
		CreateInfoList(APP_DEFINE.INFO.INFO_LIST_TYPE.EVENT);
	}

	/// <summary>
	/// 不具合修正
	/// </summary>
    public void OnBugFix()
    {
		CreateInfoList(APP_DEFINE.INFO.INFO_LIST_TYPE.BUG_FIX);
    }

	/// <summary>
	/// インフォリステーブル生成
	/// </summary>
	/// <param name="infoListType">リストタイプ</param>
	/// <param name="paddingY">Y余白指定。headerで高さを得られないため、一時的対応としてここで指定</param>
	/// <param name="isFirst">初回か</param>
	private void CreateInfoList(APP_DEFINE.INFO.INFO_LIST_TYPE infoListType, float paddingY = 0, bool isFirst = false)
	{
		// Skips a rebuild when the requested tab is already shown, unless this is the first build
		// on appear.
		if (!isFirst && viewInfoListType == infoListType) {
			return;
		}

		foreach (BoxCollider col in colliders) {
			col.enabled = false;
		}

		// Kept invisible until WaitMoldingTime sees every new view ready, so the table is not
		// shown while it is being filled.
		pnlInfoList.alpha = 0;  // パネル非表示
        UtilComponent.DestroyChildren(tableInfoList.gameObject);
		this.infoDataList.Clear();
		IDictionary<int, SysInfoData> infoDataList = Cache.sysinfo.infoTopicData;
        bool topicFrag = true;
        tableInfoList.padding.y = paddingY;
        // TOPIC shows every entry of infoTopicData with topicFrag true; any other type shows only
        // entries of that type, with topicFrag false.
        if (infoListType != APP_DEFINE.INFO.INFO_LIST_TYPE.TOPIC) {
            infoDataList = Cache.sysinfo.GetInfoDataWithInfoType((int)infoListType);
            topicFrag = false;
        }

		foreach (KeyValuePair<int, SysInfoData> kvp in infoDataList) {
			// Only entries whose open and close dates contain the current time get a view.
			if (AppDateTime.IsWithIn(kvp.Value.openDate, kvp.Value.closeDate)) {
				SysInfoData infoData = kvp.Value;
				InfoDataView infoDataView = PrefabBehaviour.Load<InfoDataView>(PREFAB_PATH.PARTS.INFO.INFO_DATA_VIEW, tableInfoList.gameObject.transform, infoData.infoId.ToString());		// 生成
				infoDataView.ViewWillApper(null);
				infoDataView.isModal = false;
				infoDataView.Init(infoData, topicFrag, true, (data) => BannerTapCallback(data), (data) => LongTextTapCallback(data));
				this.infoDataList.Add(infoDataView);
			}
		}

		// The view time is stored after the badges are refreshed, so this refresh still judges the
		// chosen type against its previous view time.
		viewInfoListType = infoListType;
		StartCoroutine(WaitMoldingTime());
		SetInfoTypeBadge(infoUpdateDateList);
		Cache.kvsLocal.SetViewInfoTopic((int)infoListType, AppDateTime.Now);
	}

	/// <summary>
	/// テーブルの整形の時間待ち
	/// </summary>
	/// <returns>The molding time.</returns>
	private IEnumerator WaitMoldingTime()
	{
		foreach (InfoDataView infoData in infoDataList) {
			// Waits frame by frame until each created view reports isView; an empty list passes
			// straight through.
			while (!infoData.isView) {
				yield return null;
			}
		}
		pnlInfoList.alpha = 1; // パネル表示
		tableInfoList.Reposition();
		// One frame passes after Reposition before scroll positions are reset and the colliders
		// are re-enabled.
		yield return null;
		foreach (BoxCollider col in colliders) {
			scrollView.ResetPosition();
			col.enabled = true;
		}
	}

	/// <summary>
	/// InfoTypeのバッジを設定
	/// </summary>
	/// <param name="updateDateList">Info update date list.</param>
	private void SetInfoTypeBadge(Dictionary<int, DateTime> updateDateList)
	{
		bool isBadgeTopic = false;
		bool isBadgeOfficial = false;
        bool isBadgeMaintenance = false;
        bool isBadgeEvent = false;
        bool isBadgeBugFix = false;

		// A badge is lit only when IsViewInfoTopic returns true for that type's newest time; keys
		// matching no enum case light nothing.
		foreach (KeyValuePair<int, DateTime> kvp in updateDateList) {

			bool isUpadeteInfo = Cache.kvsLocal.IsViewInfoTopic(kvp.Key, kvp.Value);

			if (!isUpadeteInfo) {
				continue;
			}

			// Key 0 from CheckBadgeInfo lights the badge of the case whose enum value is 0, if
			// there is one.
			switch((APP_DEFINE.INFO.INFO_LIST_TYPE)Enum.ToObject(typeof(APP_DEFINE.INFO.INFO_LIST_TYPE), kvp.Key)) {
            case APP_DEFINE.INFO.INFO_LIST_TYPE.TOPIC:          // トピック
				isBadgeTopic = true;
				break;
            case APP_DEFINE.INFO.INFO_LIST_TYPE.IMPORTANT:      // お知らせ
				isBadgeOfficial = true;
                break;
            case APP_DEFINE.INFO.INFO_LIST_TYPE.MAINTENANCE:    // メンテナンス
				isBadgeMaintenance = true;
                break;
            case APP_DEFINE.INFO.INFO_LIST_TYPE.EVENT:          // イベント
				isBadgeEvent = true;
                break;
            case APP_DEFINE.INFO.INFO_LIST_TYPE.BUG_FIX:          // 不具合修正
				isBadgeBugFix = true;
				break;
			}
		}
        UtilComponent.SetActive(badgeTopic, isBadgeTopic);
        UtilComponent.SetActive(badgeImportant, isBadgeOfficial);
        UtilComponent.SetActive(badgeMaintenance, isBadgeMaintenance);
        UtilComponent.SetActive(badgeEvent, isBadgeEvent);
        UtilComponent.SetActive(badgeBugFix, isBadgeBugFix);
	}

	/// <summary>
	/// バナータップのコールバック
	/// </summary>
	/// <param name="infoData">Info data.</param>
	private void BannerTapCallback(SysInfoData infoData)
	{
		// 多重処理排他
		if(IsProcess(true, true, true, true)) {
			return;
		}
		// The counter raised here is lowered only by ClickEventBanner's completion callback, so
		// further taps are refused until it runs.
		ProcessIncrement();

		// 計測イベント
		TrackUserEvent.TrackSysInfoEvent(true, infoData);

		// View
		SysInfoData.ClickEventBanner(infoData, delegate {
			// 処理終了
			ProcessDecrement();
		});
	}

	/// <summary>
	/// Longテキストタップのコールバック
	/// </summary>
	/// <param name="infoData">Info data.</param>
	private void LongTextTapCallback(SysInfoData infoData)
	{
		// 多重処理排他
		if (isProcess) {
			return;
		}
		// Only isProcess is checked here, and the counter is lowered again by ClickMore's
		// completion callback.
		ProcessIncrement();

		// View
		SysInfoData.ClickMore(infoData, delegate {
			// 処理終了
			ProcessDecrement();
		});
	}
}
